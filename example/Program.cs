// The start: a console program that does Unity's part and no more. It builds scene 0 and plays on
// from there, reading the player's input from standard input, one command a line:
//   touch PHASE X Y     one frame with one touch (Began, Moved, Stationary, Ended) at X%, Y% of the screen
//   key down|up KEY     one frame in which the key (W, S, Space, L, P) goes down or up
//   wait SECONDS        runs the game for that long
//   hit OBJECT OTHER    physics: OBJECT's OnTriggerEnter and OnCollisionEnter with OTHER
// After each command it prints what changed: the scene loaded, the objects switched on or off, the
// texts shown and the car's position along x and its speed.
// An optional argument names a file that keeps the saved values between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

var seen = new Dictionary<GameObject, bool>();
var texts = new Dictionary<GUIText, string>();
string motion = null;
Scenes.Loaded = level =>
{
    Console.WriteLine("  scene " + level + " loaded");
    seen = Host.Objects.ToDictionary(o => o, o => o.activeSelf);
    texts = Host.Objects.Select(o => o.GetComponent<GUIText>()).Where(t => t).ToDictionary(t => t, t => t.text);
};
Scenes.Start(args.Length > 0 ? args[0] : null);
Host.Run(1f);
Report();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#"))
        continue;
    Console.WriteLine("> " + line);
    switch (words[0])
    {
        case "touch":
            Host.Touch(Enum.Parse<TouchPhase>(words[1]), float.Parse(words[2]), float.Parse(words[3]));
            break;
        case "key":
            Host.Key(Enum.Parse<KeyCode>(words[2]), words[1] == "down");
            break;
        case "wait":
            Host.Run(float.Parse(words[1]));
            break;
        case "hit":
            Host.Hit(Named(words[1]), Named(words[2]));
            break;
        default:
            Console.WriteLine("  unknown command");
            break;
    }
    Report();
}

GameObject Named(string name) => Host.Objects.First(o => o.name == name);

void Report()
{
    foreach (var o in seen.Keys.ToList())
    {
        if (o && o.activeSelf != seen[o])
        {
            Console.WriteLine((o.activeSelf ? "  on  " : "  off ") + o.name);
            seen[o] = o.activeSelf;
        }
    }
    foreach (var t in texts.Keys.ToList())
    {
        if (t && t.text != texts[t])
        {
            Console.WriteLine("  text " + t.gameObject.name + " " + t.text);
            texts[t] = t.text;
        }
    }
    var car = Host.Objects.Select(o => o.GetComponent<Vehicle2D>()).FirstOrDefault(v => v);
    string now = car ? $"x {car.transform.position.x:0.0} speed {car.speed:0.0}" : null;
    if (car && now != motion)
        Console.WriteLine("  " + car.gameObject.name + " " + now);
    motion = now;
}
