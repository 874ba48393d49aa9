using System;
using System.Collections.Generic;
using UnityEngine;

// Typed commands, a line at a time: a key's name presses it for one frame, a name and a count
// holds it for that many frames, "wait N" runs N frames with no key. After each command the
// changes on the screen are printed. The run stops when the game quits or loads another scene.
Town town = Town.Build();
Dictionary<string, string> shown = new Dictionary<string, string>();
string line = "";
while (line != null && !town.quit && town.scene == "")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0)
    {
        int count = words.Length > 1 ? int.Parse(words[1]) : 1;
        if (words[0] == "wait")
        {
            town.Wait(count);
        }
        else if (Enum.TryParse(words[0], true, out KeyCode key))
        {
            town.Hold(key, count);
        }
        else
        {
            Console.WriteLine("  unknown command: " + line);
        }
    }
    foreach (KeyValuePair<string, string> item in town.Screen())
    {
        if (shown.GetValueOrDefault(item.Key, "") != item.Value)
        {
            Console.WriteLine("  " + item.Key + ": " + item.Value);
            shown[item.Key] = item.Value;
        }
    }
    line = Console.ReadLine();
    if (line != null)
    {
        Console.WriteLine("> " + line);
    }
}
if (town.quit)
{
    Console.WriteLine("  the game quits");
}
