// Small replacement for iTweenEvent, the named tween events of iTween's visual editor (not its code):
// a named event with a duration and an optional completion message, sent to its object when the
// duration has passed.
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public string tweenName;
    public float duration = 1f;
    public string completeMessage;
    public bool playing { get; private set; }

    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        foreach (var e in obj.GetComponents<iTweenEvent>())
        {
            if (e.tweenName == name)
                return e;
        }
        throw new System.ArgumentException("No iTweenEvent " + name + " on " + obj.name);
    }

    public void Play()
    {
        Stop();
        playing = true;
        Invoke("Complete", duration);
    }

    public void Stop()
    {
        playing = false;
        CancelInvoke("Complete");
    }

    void Complete()
    {
        playing = false;
        if (completeMessage != null)
            gameObject.SendMessage(completeMessage, SendMessageOptions.DontRequireReceiver);
    }
}
