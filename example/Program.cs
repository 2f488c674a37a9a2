/*
 * Plays the standard-input commands against the loaded scene. Each command either sets one of
 * Engine's input fields or runs frames. After a valid command it prints the scene name, every UI
 * Text, what OnGUI drew, and a count of live objects by name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: loads a scene (the title unless one is named), then plays the lines of standard input,
// printing after each what the scene shows.
string scene = args.Length > 0 ? args[0] : "Title";
Scenes.Load(scene);
Console.WriteLine("loaded " + scene);
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
            // A wait runs whole frames of 1/60 s, rounded, so "wait 0.5" gives 30 frames; a scene
            // loaded by a script during them is reported after that frame.
            for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
            {
                Engine.Frame(1 / 60f);
                if (Application.loadedLevelName != scene)
                {
                    Console.WriteLine("loaded " + (scene = Application.loadedLevelName));
                }
            }
            break;
        case "jump":
            // Input is only stored here: the state printed next still predates it, and the next
            // frame uses it and then clears it.
            Engine.jump = true;
            break;
        case "touch":
            Engine.touch = true;
            break;
        case "click" when words.Length == 3 && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y):
            Engine.click = new Vector2(x, y);
            break;
        default:
            Console.WriteLine("usage: wait SECONDS | jump | touch | click X Y");
            // Skips the state printout, since nothing has changed.
            continue;
    }
    Console.WriteLine("scene " + scene);
    foreach (var text in Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null))
    {
        Console.WriteLine("text " + text.text);
    }
    foreach (var (kind, rect, text) in Engine.drawn)
    {
        Console.WriteLine($"{kind} '{text}' at {rect}");
    }
    Console.WriteLine("objects " + string.Join(", ", Engine.objects.GroupBy(o => o.name).Select(g => $"{g.Key} {g.Count()}")));
}
