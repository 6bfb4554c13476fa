// The example: plays the Unity engine's part for the game's scripts. Arguments: [levelType]
// [difficulty]. It builds the scenes (Scenes.cs), then reads commands, one a line: KEY [SECONDS]
// holds a key, "mouse X Y" puts the mouse at a screen pixel, "wait SECONDS" lets time run. After
// each it prints the time and the player's position.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

GameObject player = Scenes.Start(args.Length > 0 ? args[0] : "LevelOne", args.Length > 1 ? int.Parse(args[1]) : 1);
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        if (words[0] == "mouse")
        {
            Engine.SetMouse(numbers[0], numbers[1]);
        }
        else if (words[0] == "wait")
        {
            Engine.Run(numbers[0]);
        }
        else
        {
            KeyCode key = Enum.Parse<KeyCode>(words[0]);
            Engine.Hold(key, true);
            Engine.Run(numbers.Length > 0 ? numbers[0] : Engine.Step);
            Engine.Hold(key, false);
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("Commands: KEY [SECONDS], mouse X Y, wait SECONDS");
        continue;
    }
    Vector3 at = player.transform.position;
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F2} s: player at ({1:F2}, {2:F2})", Time.time, at.x, at.y));
}
