// The console host: it plays the part of Unity's scene and window. It builds the game's objects and fills the
// scripts' fields as the scene would, runs the frames, reads typed commands and prints what the game shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed for any command the switch does not take, including a known word whose argument
    /// fails its guard, such as "run x" or "press Q".
    /// </summary>
    const string Usage = "commands: run N | press KEY | release KEY | axis NAME VALUE | click NAME | slider VALUE | show";
    /// <summary>
    /// Kept from Build so the slider command can set the value that the menu and UI scripts read.
    /// </summary>
    static Slider slider;

    public static void Main() => Run(Console.In);

    /// <summary>
    /// Takes any reader so tests can feed a StringReader. It resets the shared scene, input and
    /// quit flag first. The loop ends at end of input or once Application.Quit has set isQuitting,
    /// so no command after that is read.
    /// </summary>
    public static void Run(TextReader input)
    {
        // Parsing "0.1" in commands and printing the camera size and slider value follow the
        // current culture, so this gives the same dot on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Clear();
        Build();
        // One frame runs before any command, so the Awake and Start of active objects have run
        // when the first line is read.
        Scene.Frame();
        string line;
        while (!Application.isQuitting && (line = input.ReadLine()) != null)
        {
            Do(line.Trim());
        }
    }

    static void Do(string line)
    {
        // words[0] is the command and rest is everything after it. For "axis Mouse ScrollWheel
        // 0.1", rest is "Mouse ScrollWheel 0.1" and last is 17, the space before the value, so an
        // axis name may hold spaces. An empty line gives words[0] "" and falls to the usage line.
        string[] words = line.Split(' ');
        string rest = line.Substring(words[0].Length).Trim();
        int last = rest.LastIndexOf(' ');
        switch (words[0])
        {
            // Frames run back to back and each sleeps out its 0.02 s, so "run 50" takes about a
            // second. A count of zero or less runs none.
            case "run" when int.TryParse(rest, out int frames):
                for (int i = 0; i < frames; i++)
                {
                    Scene.Frame();
                }
                break;
            // A key parses when its name matches a KeyCode member exactly, such as LeftShift;
            // scripts see the press only on the next frame.
            case "press" when Enum.TryParse(rest, out KeyCode pressed):
                Input.Press(pressed);
                break;
            case "release" when Enum.TryParse(rest, out KeyCode released):
                Input.Release(released);
                break;
            // The value is parsed from the text after the last space; last > 0 needs a name before
            // it.
            case "axis" when last > 0 && float.TryParse(rest.Substring(last), out float value):
                Input.SetAxis(rest.Substring(0, last), value);
                break;
            // Find sees only objects active in the hierarchy, so a button that is off, or under a
            // parent that is off, prints as hidden. So does a name whose object has no Button.
            case "click" when rest != "":
                var button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine(rest + " is hidden");
                }
                else
                {
                    // The listeners run at once, outside any frame.
                    button.onClick.Invoke();
                }
                break;
            case "slider" when float.TryParse(rest, out float dragged):
                // The value is not range-checked; it stays as typed until a script reads it.
                slider.value = dragged;
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    // A line an object: its name, on or off, its position, and what its components hold that the scripts change.
    static void Show()
    {
        foreach (var gameObject in Scene.objects)
        {
            var transform = gameObject.transform;
            string text = $"{gameObject.name} {(gameObject.activeInHierarchy ? "on" : "off")} {transform.position}";
            // The z angle is printed only when it is not zero.
            if (transform.localRotation.eulerAngles.z != 0)
            {
                text += " rot=" + transform.localRotation.eulerAngles.z;
            }
            foreach (var component in gameObject.components)
            {
                // Components add their text in the order they were added. A MeshFilter with no
                // mesh, and any component not listed, add nothing; for example the camera holder
                // first prints " size=5".
                text += component switch
                {
                    Animator animator => string.Concat(animator.bools.Select(b => $" {b.Key}={b.Value}")),
                    Camera camera => " size=" + camera.orthographicSize,
                    Image image => " sprite=" + image.sprite.name,
                    Slider bar => " value=" + bar.value,
                    MeshFilter filter when filter.mesh != null => " mesh=" + string.Join(" ", filter.mesh.vertices),
                    NetworkManager network => " mode=" + (network.IsHost ? "host" : network.IsServer ? "server" : network.IsClient ? "client" : "off"),
                    _ => "",
                };
            }
            Console.WriteLine(text);
        }
    }

    // The scene: what Unity would load from the game's scene file.
    static void Build()
    {
        // Starts off as NetworkManager's PlayerPrefab; StartHost and StartClient switch it on.
        var player = Make("Player", active: false);
        var body = Make("Body", player);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        // The sprite is a child of the body so it moves with it; PlayerMovement gets it through a
        // private field.
        Fill(body.AddComponent<PlayerMovement>(), "sSprite", Make("Sprite", body));
        var cameraHolder = Make("CameraHolder", player, active: false);
        // Eleven units back along z, as Vector3.back is (0, 0, -1), so the show line ends in
        // -11.00.
        cameraHolder.transform.localPosition = Vector3.back * 11;
        cameraHolder.AddComponent<Camera>();
        var cameraScript = cameraHolder.AddComponent<CameraScript>();
        Fill(cameraScript, "playerTransformLocation", body.transform);
        Fill(cameraScript, "cameraTransformLocation", cameraHolder.transform);
        cameraScript.cameraHolder = cameraHolder;

        var network = Make("NetworkManager");
        network.AddComponent<NetworkManager>().PlayerPrefab = player;
        network.AddComponent<NetworkTransport>();
        Make("NetworkConnect").AddComponent<NetworkConnectBehaviourScript>();

        var menu = Make("Menu");
        var ui = menu.AddComponent<NetworkManagerUI>();
        var menuScript = menu.AddComponent<MenuBehaviourScript>();
        // Each tuple is the object name, then the NetworkManagerUI field for its Button, then the
        // field for its GameObject; only Help starts off.
        foreach (var (name, button, shown) in new[] { ("Quit", "quitButton", "quitB"), ("Disconnect", "disconnectButton", "dissconnectB"),
            ("Server", "serverButton", "serverB"), ("Multiplayer", "multiplayerButton", "multiplayerB"), ("Host", "hostButton", "hostB"),
            ("Client", "clientButton", "clientB"), ("Help", "helpButton1", "helpB1") })
        {
            var buttonObject = Make(name, active: name != "Help");
            Fill(ui, button, buttonObject.AddComponent<Button>());
            Fill(ui, shown, buttonObject);
        }
        Fill(ui, "Tip1", Make("Tip", active: false));
        slider = Make("Slider").AddComponent<Slider>();
        slider.value = 1.5f;
        ui.playerSpeedSlider = slider.gameObject;
        var menuCamera = Make("MenuCamera");
        menuCamera.AddComponent<Camera>();
        Fill(ui, "menuCamera", menuCamera);
        var background = Make("BackgroundVisual", active: false);
        var image = background.AddComponent<Image>();
        var visual = background.AddComponent<BackgroundVisual>();
        // Six sprites, frame1 to frame6, each set in the BackgroundVisual field of the same name;
        // the image starts on frame1.
        var frames = Enumerable.Range(1, 6).Select(i => new Sprite { name = "frame" + i }).ToArray();
        foreach (var frame in frames)
        {
            Fill(visual, frame.name, frame);
        }
        image.sprite = frames[0];
        Fill(visual, "spriteRenderer", image);
        Fill(visual, "menuBehaviourScript", menuScript);
        Fill(visual, "NetworkManagerUI", ui);
        Fill(ui, "menuBehaviourScript", menuScript);
        Fill(ui, "backgroundVisualScript", visual);
        Fill(ui, "backgroundVisual", background);
        // Four tiles 1500 apart: i = 1 gives x -780, then 720, 2220 and 3720, all at y -10550. The
        // menu script gets each tile's body and its object.
        for (int i = 1; i <= 4; i++)
        {
            var tile = Make("Background" + i, x: 1500 * i - 2280, y: -10550);
            Fill(menuScript, "backGround" + i, tile.AddComponent<Rigidbody2D>());
            Fill(menuScript, "backGround" + i + "B", tile);
        }
        Fill(menuScript, "playerSpeedSlider", slider.gameObject);
        Fill(menuScript, "NetworkManagerUI", ui);

        // The doors stand at (0, 4) and (-4, 4); each is a 2 by 2 trigger with two animated
        // leaves.
        var airlock = Make("Airlock").AddComponent<AirLockScript>();
        airlock.DoorA = Door("DoorA", 0, 4);
        airlock.DoorB = Door("DoorB", -4, 4);
        airlock.CycleAirLock = Make("CycleAirLock");

        // A 2 by 2 trigger at (-6, 0) whose animator bools are what show prints for it.
        var vent = Trigger("Vent", -6, 0);
        vent.AddComponent<Animator>();
        Fill(vent.AddComponent<VentTrigger>(), "Vent", vent.AddComponent<VentBehaviourScript>());

        var fieldOfView = Make("FieldOfView");
        fieldOfView.AddComponent<MeshFilter>();
        fieldOfView.AddComponent<FieldOfView>();
        // A solid 4 by 4 box spanning x 6 to 10 and y -10 to -6. Rays stop at it, and as it is no
        // trigger it raises no trigger messages.
        Make("Wall", x: 8, y: -8).AddComponent<Collider2D>().size = new Vector2(4, 4);
        Trigger("Detector", 6, 6).AddComponent<DetectionScript>();
    }

    /// <summary>
    /// The two leaves are children of the trigger and go into the DoorTrigger's fields door and
    /// door2.
    /// </summary>
    static DoorTrigger Door(string name, float x, float y)
    {
        var door = Trigger(name, x, y).AddComponent<DoorTrigger>();
        for (int leaf = 1; leaf <= 2; leaf++)
        {
            var leafObject = Make(name + leaf, door.gameObject);
            leafObject.AddComponent<Animator>();
            Fill(door, leaf == 1 ? "door" : "door2", leafObject.AddComponent<DoorAnimated>());
        }
        return door;
    }

    /// <summary>
    /// It has no Rigidbody2D, so a pair is reported only when the other box has one, such as
    /// Body's.
    /// </summary>
    static GameObject Trigger(string name, float x, float y)
    {
        var trigger = Make(name, x: x, y: y);
        var box = trigger.AddComponent<Collider2D>();
        box.size = new Vector2(2, 2);
        box.isTrigger = true;
        return trigger;
    }

    /// <summary>
    /// The position is local to parent, which is null for a root object. The GameObject constructor
    /// has already put the object in Scene.objects, so Show lists objects in the order they were
    /// made.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y);
        made.SetActive(active);
        return made;
    }

    // Fills a field, private ones too, as Unity's scene loader fills [SerializeField] fields.
    static void Fill(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}
