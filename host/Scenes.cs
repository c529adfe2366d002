// The game's scenes as their scene files would hold them (the files are not a part of this
// project): plain GameObjects with the components and children that the scripts look up, and the
// scripts' serialized fields wired to them. An array of objects is the children of an object
// named after the field, each child named by its index, as every child here is.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects for Engine.LoadScene, which calls Build through SceneBuilder with
/// its building flag set. AddComponent and SetActive here therefore wake no script, so every field
/// is wired before any Awake, and Awake and Start run once Build returns.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // Any other name, such as VehicleSelection, builds nothing and the scene loads empty.
        if (scene == "Mainmenu") Mainmenu();
        else if (scene == "Levels") Levels();
        else if (scene == "GamePlay") GamePlay();
    }

    /// <summary>Finds an object by the names from its root down, e.g. PlayerCars/2; null if none.</summary>
    public static GameObject Find(string path)
    {
        // Segments are matched one level at a time, each among the children of the previous match;
        // among objects that share a name, the first one made wins.
        IEnumerable<GameObject> level = Engine.Objects.Where(o => o.transform.parent == null);
        GameObject found = null;
        foreach (var name in path.Split('/'))
        {
            found = level.FirstOrDefault(o => o.name == name);
            if (found == null) return null;
            level = Children(found);
        }
        return found;
    }

    /// <summary>
    /// Children come in the order they were parented, so for children made by Row, index i is the
    /// child named i.
    /// </summary>
    public static IEnumerable<GameObject> Children(GameObject parent) =>
        Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject);

    /// <summary>The object enters a trigger tagged tag that stands at its own position and rotation.</summary>
    public static GameObject Enter(GameObject gameObject, string tag)
    {
        // The trigger is a new root object named after its tag, and it stays in the scene. Each
        // MonoBehaviour on the object gets OnTriggerEnter with the trigger's Collider; Send skips
        // scripts that have no such method.
        var trigger = New(tag);
        trigger.tag = tag;
        trigger.transform.position = gameObject.transform.position;
        trigger.transform.rotation = gameObject.transform.rotation;
        var collider = trigger.AddComponent<Collider>();
        foreach (var script in gameObject.GetComponents<MonoBehaviour>()) Engine.Send(script, "OnTriggerEnter", collider);
        return trigger;
    }

    static void Mainmenu()
    {
        var menu = New("MainMenu").AddComponent<MainMenu>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.volume = New("volume");
        // The volume object's one child, "0", starts hidden.
        New("0", menu.volume, false);
        menu.loadingPanel = New("loadingPanel", active: false);
        menu.splash = New("splash");
        menu.slide = New("slide").AddComponent<Slider>();
    }

    static void Levels()
    {
        var menu = New("LevelSelection").AddComponent<LevelSelection>();
        menu.NoCoins = 100;
        menu.coins = Label("coins");
        menu.CoinsShow = Label("CoinsShow");
        menu.CoinsTotal = Label("CoinsTotal");
        menu.highScore = Label("highScore");
        menu.totalMoney = Label("totalMoney");
        menu.unlockPanel = New("unlockPanel", active: false);
        menu.LevelPanel = New("LevelPanel", active: false);
        menu.envPanel = New("envPanel", active: false);
        menu.modePanel = New("modePanel");
        menu.loading = New("loading", active: false);
        // Ten hidden level rows, each with two children that are active themselves but stay hidden
        // while their row is.
        menu.Levels = Row("Levels", 10, false);
        foreach (var level in menu.Levels) Row(level, 2);
    }

    static void GamePlay()
    {
        var manager = New("GPlayManager").AddComponent<GPlayManager>();
        manager.coinsValue = 500;
        manager.timeToGo = 5;
        manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
        // The clip order fixes the indexes: 0 beep, 1 go, 2 spare, 3 letter; PlayOneShot prints
        // these names.
        manager.clips = new[] { "beep", "go", "spare", "letter" }.Select(clip => new AudioClip { name = clip }).ToArray();
        manager.cam = New("cam", active: false);
        manager.cam1 = New("cam1", active: false);
        manager.cam2 = New("cam2", active: false);
        // Track 2's camera stands at (490, 5, 0) and its bike start at (500, 0, 0), turned 90
        // degrees about y.
        manager.camtrack2 = New("camtrack2", x: 490, y: 5);
        manager.positiontrack2 = New("positiontrack2", x: 500);
        manager.positiontrack2.transform.rotation = Quaternion.Euler(0, 90, 0);
        manager.skip = New("skip");
        manager.controlls = New("controlls");
        manager.girl = Row("girl", 2);
        manager.sounds = Row("sounds", 3, false);
        manager.words = Row("words", 5);
        // Each of the five words gets nine hidden children.
        foreach (var word in manager.words) Row(word, 9, false);
        manager.positionO1 = Row("positionO1", 4);
        manager.positionO2 = Row("positionO2", 4);
        for (int i = 0; i < 4; i++)
        {
            // Starts are 3 apart: for i = 2, track 1 gets (9, 0, 0) and track 2 gets (500, 0, 9).
            manager.positionO1[i].transform.position = new Vector3(3 * i + 3, 0, 0);
            manager.positionO2[i].transform.position = new Vector3(500, 0, 3 * i + 3);
        }
        manager.timer = Label("timer");
        manager.ToGo = Label("ToGo");
        manager.Go = Label("Go");
        manager.tScore2 = Label("tScore2");
        manager.coinsNeed = Label("coinsNeed");
        manager.CareerPanel = New("CareerPanel", active: false);
        manager.lockPanel = New("lockPanel", active: false);
        manager.backPanel = New("backPanel", active: false);
        manager.pausePanel = New("pausePanel", active: false);
        manager.failedPanel = New("failedPanel", active: false);

        manager.PlayerCars = New("PlayerCars");
        // One set of values is wired into every bike's and every rival's script, so all of them
        // share one ScoreManager and the same panels and labels; both "bikes" and "PlayerCars"
        // point at the PlayerCars root.
        var race = new Dictionary<string, object>
        {
            ["bikes"] = manager.PlayerCars,
            ["PlayerCars"] = manager.PlayerCars,
            ["words"] = manager.words,
            ["sm"] = New("ScoreManager").AddComponent<ScoreManager>(),
            ["directionObj"] = New("directionObj", z: -10).transform,
            ["dirObj2"] = New("dirObj2", x: 490).transform,
            ["levelComplete"] = New("levelComplete", active: false),
            ["rewardPanel"] = New("rewardPanel", active: false),
            ["positionPanel"] = New("positionPanel", active: false),
            ["pos"] = Label("pos"),
            ["rewardText"] = Label("rewardText"),
            ["reward2Text"] = Label("reward2Text"),
            ["posReward"] = Label("posReward"),
            ["wrongWay"] = Label("wrongWay"),
        };
        // Six hidden bikes tagged Player, each with five parts; part 3 holds eight children and
        // part 4 starts hidden.
        foreach (var bike in Row(manager.PlayerCars, 6, false))
        {
            bike.tag = "Player";
            var parts = Row(bike, 5);
            Row(parts[3], 8);
            parts[4].SetActive(false);
            Wire(bike.AddComponent<playerController>(), race);
        }
        manager.carsCam = New("carsCam").AddComponent<camSwitcher>();
        // The camera starts on bike 0.
        manager.carsCam.cameraTarget = manager.PlayerCars.transform.GetChild(0);
        manager.opponents = New("opponents");
        manager.opponents2 = New("opponents2");
        // Four hidden rivals for each track, tagged opponent, all starting at mover speed 20.
        foreach (var rival in Row(manager.opponents, 4, false).Concat(Row(manager.opponents2, 4, false)))
        {
            rival.tag = "opponent";
            rival.AddComponent<SWS.splineMove>().speed = 20;
            Wire(rival.AddComponent<opponentController>(), race);
        }
    }

    static GameObject New(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y, z);
        // During a build, Awaken returns at once, so no script here wakes; outside a build, as in
        // Enter, the object is woken straight away.
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject[] Row(string name, int count, bool active = true) => Row(New(name), count, active);

    /// <summary>
    /// Children are named "0" to count - 1 and all share one activity.
    /// </summary>
    static GameObject[] Row(GameObject parent, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => New(i.ToString(), parent, active)).ToArray();

    /// <summary>
    /// A root object whose Text starts empty.
    /// </summary>
    static Text Label(string name) => New(name).AddComponent<Text>();

    /// <summary>Sets the script's serialized fields by name, as a scene file does.</summary>
    static void Wire(MonoBehaviour script, Dictionary<string, object> fields)
    {
        // Every key must name a public field of the script's type; otherwise GetField returns null
        // and SetValue throws.
        foreach (var field in fields) script.GetType().GetField(field.Key).SetValue(script, field.Value);
    }
}
