/*
 * The tests drive the game through Play's helpers and check what the player sees: the cameras, the
 * menu car's rotater, and the GUI images and touch buttons. Each test starts from Menu or Level,
 * which reset the host. It then advances time with Host.Run or Host.Frame and feeds touches or
 * axes before asserting positions, angles, colours, sound and log output.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ViewTests
{
    /// <summary>
    /// Checks each axis on its own, so any single component off by more than the tolerance fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
    {
        Assert.InRange(actual.x, expected.x - within, expected.x + within);
        Assert.InRange(actual.y, expected.y - within, expected.y + within);
        Assert.InRange(actual.z, expected.z - within, expected.z + within);
    }

    /// <summary>
    /// Relies on Vector3 converting implicitly to System.Numerics.Vector3.
    /// </summary>
    static float Dist(Vector3 a, Vector3 b) => System.Numerics.Vector3.Distance(a, b);

    [Fact]
    public void CamerasFollowTheirTargets()
    {
        Level(2);
        var car = O("SUVLevelCar").transform;
        car.position = new Vector3(30, 0, 0);
        var chase = O("ChaseCamera").transform;
        // Distance to the point 3 above and 3 behind the moved car, taken before the chase camera
        // has had time to follow.
        float before = Dist(chase.position, new Vector3(30, 3, -3));
        Host.Run(5f);
        var camera = O("Main Camera").transform;
        // The main camera must sit at the fixed offset (0, 7, -7.9) from the car after five
        // seconds.
        Near(new Vector3(30, 7, -7.9f), camera.position);
        // The offset has length sqrt(49 + 62.41) ≈ 10.555, so this point lies on the car only if
        // the camera faces it.
        Near(car.position, camera.TransformPoint(0, 0, 10.555f));
        float after = Dist(chase.position, new Vector3(30, 3, -3));
        // The chase camera must close at least half the gap without reaching the point exactly.
        Assert.InRange(after, 0.1f, before / 2f);
        Near(car.position, chase.TransformPoint(0, 0, Dist(car.position, chase.position)), 0.1f);

        Menu();
        var menuCamera = C<CameraSelleza>("Main Camera");
        Near(new Vector3(42, 5.2f, 10.2f), menuCamera.transform.position);
        menuCamera.ResetCam();
        // ResetCam raises the camera by 101 (5.2 to 106.2) and turns it to a yaw of 270.
        Near(new Vector3(42, 106.2f, 10.2f), menuCamera.transform.position);
        Near(new Vector3(0, 270, 0), menuCamera.transform.eulerAngles, 0.1f);
    }

    [Fact]
    public void RotaterTurnsOnItsOwnOrByTheAxes()
    {
        Menu();
        var car = O("MenuCar");
        float y = car.transform.eulerAngles.y;
        Host.Run(1f);
        // The automatic spin is about 20 degrees per second.
        Assert.InRange(car.transform.eulerAngles.y - y, 19f, 21f);
        car.GetComponent<rotater>().manual = true;
        var turned = car.transform.eulerAngles;
        Host.Run(1f);
        Near(turned, car.transform.eulerAngles, 0.01f);
        // With manual on, a Horizontal of -1 turns the car back at the same rate without tilting
        // it.
        Host.Axis("Horizontal", -1f);
        Host.Run(1f);
        Assert.InRange(turned.y - car.transform.eulerAngles.y, 19f, 21f);
        Assert.InRange(car.transform.eulerAngles.x, turned.x - 0.5f, turned.x + 0.5f);
    }

    [Fact]
    public void ImagesPlaceAndButtonsDarkenClickAndSend()
    {
        Menu();
        var inset = O("Title").guiTexture.pixelInset;
        // Y is rounded to one decimal to absorb float error in the computed inset.
        Assert.Equal((212f, 554.4f, 600f, 120f), (inset.x, (float)System.Math.Round(inset.y, 1), inset.width, inset.height));
        Tap(50, 30);
        Host.Frame();
        var sound = C<ButtonGui>("SoundButton");
        sound.TextureDownColor = new Color(0.2f, 0.2f, 0.2f, 1f);
        // A Began touch tints the texture with TextureDownColor, and the Ended tap restores white
        // and plays the sound.
        Host.Touch(TouchPhase.Began, 50, 50);
        Assert.Equal(0.2f, sound.guiTexture.color.r);
        Tap(50, 50);
        Assert.True(sound.guiTexture.color.r == 1f && sound.audio.isPlaying && sound.audio.volume == 1f);
        Tap(10, 10);

        var cover = O("CoverScreen");
        var button = cover.AddComponent<RelativeGuiButton>();
        button.TexturePositionWidth = button.TexturePositionHeight = 80;
        button.TextureWidth = button.TextureHeight = 100;
        button.SendMessagetoGameobject = true;
        button.MessageToSend = "MaintoContinue";
        // One frame lets the new button lay itself out before it is tapped.
        Host.Frame();
        Tap(80, 80);
        // With no receiver set, MaintoContinue shows the level selector while the lock stays
        // hidden.
        Assert.True(On("LevelSelector") && !On("VLock"));
        button.MessageReciever = cover;
        button.MessageToSend = "StartLevel";
        button.ValueToSendinMessage = true;
        button.ValueToSend = 9;
        Tap(80, 80);
        // StartLevel with the value 9 shows the lock.
        Assert.True(On("VLock"));
        button.MessageToSend = null;
        Assert.Contains("No Message To Send", Log(() => Tap(80, 80)));

        var arrow = C<RelativeGUIVPressed>("PlusArrow");
        arrow.TextureDownColor = new Color(0.2f, 0.2f, 0.2f, 1f);
        // The arrow darkens the same way, and its tap plays ButtonAudioB.
        Host.Touch(TouchPhase.Began, 90, 50);
        Assert.Equal(0.2f, arrow.guiTexture.color.r);
        Tap(90, 50);
        Assert.True(arrow.guiTexture.color.r == 1f && O("ButtonAudioB").audio.isPlaying);
    }
}
