// The host's part: runs the scene on typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using Screen = UnityEngine.UIElements.Screen;

var quit = false;
Application.quitting += () => quit = true;
Scene.Load();
var shown = Show();

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var command = words.FirstOrDefault();
    if (command == "quit") break;
    if (command is "click" or "rclick" && words.Length == 2 && int.TryParse(words[1], out var n) && n >= 1 && n <= shown.Count)
        Screen.Click(shown[n - 1], command == "click" ? 0 : 1);
    else if (command == "key" && words.Length == 2 && Enum.TryParse<KeyCode>(words[1], true, out var key))
        Input.Press(key);
    else if (command != "show")
    {
        Console.WriteLine("Commands: click N, rclick N, key R, show, quit");
        continue;
    }

    Runtime.RunUntilIdle();
    shown = Show();
}

static List<VisualElement> Show()
{
    var root = HUDController.Instance.hudDoc.rootVisualElement;
    Console.WriteLine(Screen.Render(root));
    Console.WriteLine("> ");
    return Screen.Shown(root).Select(x => x.element).ToList();
}
