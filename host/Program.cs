// The host that Unity would be (Unity cannot run here): it builds each scene through Scenes, starts
// on "Mainmenu" and plays typed commands, one a line, as README.md lists them. PlayerPrefs live in
// the file that the first argument names.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Runs the game without Unity: it sets an invariant culture so that typed and printed numbers use
// a dot on any machine, loads the prefs, hands Scenes.Build to the engine, then reads commands
// until input ends, "quit" is typed or the game quits. The commands move, enter and show, when
// given a second word, first look that object up by path and skip the line if it is absent. Click
// calls a button method found by reflection, Show prints one object's children or the whole scene,
// and the prefs are saved once the loop stops.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
PlayerPrefs.Load(args.Length > 0 ? args[0] : "playerprefs.txt");
Engine.SceneBuilder = Scenes.Build;
Engine.LoadScene("Mainmenu");
string line;
while (!Engine.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    // A bare "show" has no object, so Show gets null and prints the whole scene.
    bool onObject = word.Length > 1 && word[0] is "move" or "enter" or "show";
    var found = onObject ? Scenes.Find(word[1]) : null;
    if (onObject && found == null)
    {
        Console.WriteLine("no object: " + word[1]);
        continue;
    }
    try
    {
        switch (word[0])
        {
            case "click": Click(word); break;
            // Seconds become 0.02 s frames, so "wait 1" runs 50 of them.
            case "wait": Engine.Run(float.Parse(word[1])); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(word[1])); break;
            case "move": found.transform.position = new Vector3(float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4])); break;
            case "enter": Scenes.Enter(found, word[2]); break;
            case "scene": Engine.LoadScene(word[1]); break;
            case "show": Show(found); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }
    catch (Exception e) when (e is IndexOutOfRangeException or FormatException or ArgumentException)
    {
        // Missing words, bad numbers and unknown key names land here; any other exception is not
        // caught and stops the host.
        Console.WriteLine("bad command: " + line);
    }
}
PlayerPrefs.Save();

// A UI button press: the public method, with its int where it takes one, on the scene's script that has it.
static void Click(string[] word)
{
    foreach (var script in Engine.Scripts)
    {
        // DeclaredOnly keeps inherited methods such as Invoke from matching. The first active
        // script that declares the name wins, and every parameter gets the same int, parsed from
        // the third word.
        var method = script.GetType().GetMethod(word[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null) continue;
        Engine.Send(script, word[1], method.GetParameters().Select(p => (object)int.Parse(word[2])).ToArray());
        return;
    }
    Console.WriteLine("no button: " + word[1]);
}

static void Show(GameObject found)
{
    if (found != null)
    {
        foreach (var child in Scenes.Children(found))
            Console.WriteLine($"{child.name} {(child.activeSelf ? "on" : "off")} {child.transform.position}"
                + (child.GetComponent<SWS.splineMove>() is { } move ? " speed " + move.speed : ""));
        return;
    }
    Console.WriteLine($"scene {Engine.scene}  timeScale {Time.timeScale}  volume {AudioListener.volume}");
    Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    foreach (var gameObject in Engine.Objects)
    {
        if (gameObject.GetComponent<Text>() is { } text) Console.WriteLine($"text {gameObject.name}: {text.text}");
        if (gameObject.GetComponent<Slider>() is { } slider) Console.WriteLine($"slider {gameObject.name}: {slider.value}");
    }
    Console.WriteLine("objects: " + string.Join(" ", Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf).Select(o => o.name)));
}
