// The start: plays Unity's part as the host. It builds and starts the MainScreen scene, then runs
// one frame for each line typed, printing what the game prints.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Engine.Load("MainScreen");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
    Host.Run(line);

public static class Host
{
    // A line's input holds for one frame; show prints what the screen shows after it.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "frame" : words[0];
        switch (command)
        {
            case "frame":
            case "show":
                break;
            case "wait":
                for (int i = 1; i < int.Parse(words[1]); i++)
                    Engine.Frame();
                break;
            case "key":
                Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                Input.mouseUp = true;
                break;
            case "touch":
                Input.SetTouch(int.Parse(words[1]), Enum.Parse<TouchPhase>(words[2]),
                    new Vector2(float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture)));
                break;
            case "button":
                Scenes.Click(words[1]);
                break;
            case "quit":
                Engine.quit = true;
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
        if (command == "show")
            Scenes.Show();
    }
}
