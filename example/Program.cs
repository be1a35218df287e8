// The example host. It does Unity's part for the game's scripts, on the engine stand-in: it
// builds each scene in code, setting the fields that the scene file would set, and reads one
// command a line from standard input (listed in README.md) to run frames and to deliver input,
// button presses and the activity's native callbacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The scene builders. The engine calls Build with the name of the scene to load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Engine.LoadScene calls this while it collects added components, and wakes them only after it
    /// returns, so every field set below is in place before any Awake runs. SelectLevel loads as an
    /// empty scene with no message; any other unknown name logs an error and builds nothing.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "MainMenu")
        {
            MainMenu();
        }
        else if (name == "Loading")
        {
            Loading();
        }
        else if (name == "GamePlay")
        {
            GamePlay();
        }
        else if (name != "SelectLevel")
        {
            // SelectLevel is empty: the project holds no script for it.
            Debug.LogError("Scene '" + name + "' is not in the build");
        }
    }

    public static void MainMenu()
    {
        MainScript menu = new GameObject("MainMenu").AddComponent<MainScript>();
        menu.MainWin = new GameObject("MainWin");
        // Objects made by Inactive are skipped by LoadScene's wake-up pass; their components get
        // Awake and OnEnable only when a script later calls SetActive(true).
        menu.ExitWin = Inactive("ExitWin");
        menu.SettingPanel = Inactive("SettingPanel");
        menu.AboutUsPanel = Inactive("AboutUsPanel");
        menu._btnAboutUs = new GameObject("AboutUsButton");
        menu.FiveStar = new GameObject("FiveStar");
        menu.soundSprite = new GameObject("SoundButton").AddComponent<UIButton>();
        menu.PlaySprite = new GameObject("PlayButton").AddComponent<UIButton>();
        new GameObject("Language").AddComponent<LanguageManager>();
        // AbousAsPanel sits on the inactive AboutUsPanel, so it wakes only when the panel is
        // shown. The FiveStar button it holds is added to the same object as menu.FiveStar.
        AbousAsPanel about = menu.AboutUsPanel.AddComponent<AbousAsPanel>();
        about.aboutAsPanel = menu.AboutUsPanel;
        about.textVersion = new GameObject("VersionLabel").AddComponent<UILabel>();
        about.FiveStar = menu.FiveStar.AddComponent<UIButton>();
        new GameObject("Banner").AddComponent<GameBanner>();
    }

    public static void Loading()
    {
        new GameObject("Loading").AddComponent<LoadingScript>();
    }

    /// <summary>
    /// The player starts level N at (10 N, 0, 0) facing +z; the camera stands behind the first
    /// start.
    /// </summary>
    public static void GamePlay()
    {
        GameObject player = new GameObject("Player");
        player.AddComponent<Rigidbody>();
        Animation animation = player.AddComponent<Animation>();
        // These are parallel arrays: index i pairs a clip name with its length, for example "Jump"
        // with 0.5 seconds. A new clip needs a length at the same index.
        string[] clips = { "PlayerWalk", "LeftRound", "RightRound", "Jump", "Eat" };
        float[] lengths = { 1f, 1f, 1f, 0.5f, 0.6f };
        for (int i = 0; i < clips.Length; i++)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = clips[i];
            clip.length = lengths[i];
            // Each clip is registered under its own name, so playerAnimation["Jump"] and
            // GetClip("Jump") both find it.
            animation.AddClip(clip, clips[i]);
        }
        AudioSource audio = player.AddComponent<AudioSource>();
        // AudioSource.Play and Stop print this clip's name, so the clip must be set before a
        // script plays it.
        audio.clip = Clip("music");

        PlayerController pc = player.AddComponent<PlayerController>();
        pc.playerAnimation = animation;
        pc.gameAudioSource = audio;
        pc.playerVoice = Clip("playerVoice");
        pc.breakSound = Clip("breakSound");
        // The stick's GetAxis reads Input's axes, which the "axis" command sets.
        pc.myTouchController = new GameObject("TouchStick").AddComponent<TouchController>();

        GameObject camera = new GameObject("Camera");
        // Camera.main finds the camera through this tag, and only while the object is active.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // With no rotation the camera looks along +z, from 10 units behind and 5 above Start1 at
        // the origin.
        camera.transform.position = new Vector3(0, 5, -10);

        // Both arrays have 20 entries; index i belongs to Level(i+1) and Start(i+1).
        pc.levelSets = new GameObject[20];
        pc.playerStartPositions = new Transform[20];
        for (int i = 0; i < 20; i++)
        {
            pc.levelSets[i] = Inactive("Level" + (i + 1));
            pc.playerStartPositions[i] = new GameObject("Start" + (i + 1)).transform;
            // Starts are 10 units apart on x: i = 2 puts Start3 at (20, 0, 0).
            pc.playerStartPositions[i].position = new Vector3(10 * i, 0, 0);
        }

        pc.scorePos1 = new GameObject("ScorePos1").transform;
        pc.scorePos1.position = new Vector3(-500, 300, 0);
        pc.scorePos2 = new GameObject("ScorePos2").transform;
        pc.scorePos2.position = new Vector3(-500, 250, 0);
        pc.swimmanScore = Label("SwimmanScore");
        pc.boatmanScore = Label("BoatmanScore");
        pc.yachtmanScore = Label("YachtmanScore");
        pc.beachmanScore = Label("BeachmanScore");
        pc.housemanScore = Label("HousemanScore");
        // Each ...ScorePos field is the label's own object, so moving or activating one also moves
        // or activates the other.
        pc.swimmanScorePos = pc.swimmanScore.gameObject;
        pc.boatmanScorePos = pc.boatmanScore.gameObject;
        pc.yachtmanScorePos = pc.yachtmanScore.gameObject;
        pc.beachmanScorePos = pc.beachmanScore.gameObject;
        pc.housemanScorePos = pc.housemanScore.gameObject;

        pc.uiControlls = new GameObject("Controls");
        pc.pauseWin = Inactive("PauseWin");
        pc.exitWin = Inactive("ExitWin");
        pc.FailedWin = Inactive("FailedWin");
        pc.CongratWin = Inactive("CongratWin");
        pc.LevelLabel = Label("LevelLabel");
        pc.waterParticle = new GameObject("WaterParticle");
        pc.timeSlider = new GameObject("TimeSlider").AddComponent<UISlider>();
        pc.fadePlane = new GameObject("FadePlane");
        // The Renderer gives the fade plane a material colour, opaque white at first, which "show"
        // prints.
        pc.fadePlane.AddComponent<Renderer>();
        pc.TargetTexture = new Texture2D(64, 64);
        // The name is what "show" prints when this texture appears in GUI.drawn.
        pc.TargetTexture.name = "TargetTexture";
    }

    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        // During a build this only clears the active flag. No component has been added yet, so
        // nothing needs undoing.
        go.SetActive(false);
        return go;
    }

    private static UILabel Label(string name)
    {
        return Inactive(name).AddComponent<UILabel>();
    }

    private static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }
}

/// <summary>
/// Starts at the main menu and runs the commands of standard input until quit, Application.Quit
/// or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // This is set before the first scene loads, so any script reading Application.version in
        // Awake already sees it.
        Application.version = "1.0.3";
        // LoadScene calls sceneBuilder, so it must be registered first.
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadScene("MainMenu");
        string line;
        // Application.quitRequested is checked before each read. A command whose frames call
        // Application.Quit therefore ends the loop before the next line is read.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    /// <summary>
    /// Runs one command. A line that can't be run prints why, and nothing else happens.
    /// </summary>
    public static void Run(string line)
    {
        // Runs of spaces and tabs count as one separator: "  frames   3 " gives ["frames", "3"].
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "load":
                    // This only queues the scene; it loads at the end of the next frame, so
                    // "frames 1" must follow.
                    Application.LoadLevel(words[1]);
                    break;
                case "frames":
                    // A count of zero or less runs no frame. A missing count raises
                    // IndexOutOfRangeException, which the catch below reports.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.RunFrame();
                    }
                    break;
                case "axis":
                    Input.SetAxis(words[1], Number(words[2]));
                    break;
                case "key":
                    // An unknown key name makes Enum.Parse throw ArgumentException. A pressed key
                    // lasts one frame, because RunFrame clears the pressed list.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "put":
                    Put(words[1], new Vector3(Number(words[2]), Number(words[3]), Number(words[4])));
                    break;
                case "contact":
                    Contact(words[1], words[2]);
                    break;
                case "show":
                    Show();
                    break;
                // Any other first word is an object name, followed by a method name and optional
                // text.
                default:
                    Message(words);
                    break;
            }
        }
        catch (Exception e)
        {
            // Only the exceptions that malformed commands raise are reported; any other exception
            // is rethrown and ends the program.
            if (!(e is IndexOutOfRangeException || e is FormatException || e is ArgumentException))
            {
                throw;
            }
            Console.WriteLine("can't run \"" + line.Trim() + "\": " + e.Message);
        }
    }

    private static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same under every system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static GameObject Find(string name)
    {
        // The search takes the first object by exact name in creation order. It includes inactive
        // objects and ones kept across loads, such as LorroFenSdkCallback.
        foreach (GameObject go in Engine.objects)
        {
            if (go.name == name)
            {
                return go;
            }
        }
        return null;
    }

    private static GameObject Put(string tag, Vector3 position)
    {
        GameObject go = new GameObject(tag);
        go.tag = tag;
        // The Collider lets Physics.Raycast hit the object and gives "contact trigger" something
        // to pass. Outside a build, AddComponent wakes it at once.
        go.AddComponent<Collider>();
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// The player touches an object of that tag, the first in the scene or a new one at its
    /// position.
    /// </summary>
    private static void Contact(string kind, string tag)
    {
        GameObject player = Find("Player");
        if (player == null)
        {
            Console.WriteLine("no player in this scene");
            return;
        }
        // Only active objects are found, so an inactive object with this tag leads to a new one
        // being made.
        GameObject[] tagged = GameObject.FindGameObjectsWithTag(tag);
        GameObject other = tagged.Length > 0 ? tagged[0] : Put(tag, player.transform.position);
        Collision collision = new Collision();
        collision.gameObject = other;
        if (kind == "enter")
        {
            // SendMessage delivers nothing to an inactive player, and logs an error if no
            // component takes the method.
            player.SendMessage("OnCollisionEnter", collision);
        }
        else if (kind == "exit")
        {
            player.SendMessage("OnCollisionExit", collision);
        }
        else if (kind == "trigger")
        {
            // An existing tagged object with no Collider makes this argument null.
            player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        }
        else
        {
            Console.WriteLine("unknown contact: " + kind);
        }
    }

    /// <summary>
    /// A button press or a native callback: the method is sent to the named object, with the
    /// rest of the line as its text.
    /// </summary>
    private static void Message(string[] words)
    {
        GameObject target = Find(words[0]);
        // At least a method name must follow the object: "Player" alone is rejected.
        if (target == null || words.Length < 2)
        {
            Console.WriteLine("unknown object or command: " + words[0]);
        }
        else if (!target.activeSelf)
        {
            Console.WriteLine(words[0] + " is inactive");
        }
        else
        {
            // The words after the method are rejoined with single spaces: "Target Method a  b"
            // sends "a b". With no text, null is sent, and Engine.Send then prefers an overload
            // with no parameters.
            target.SendMessage(words[1], words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : null);
        }
    }

    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject go in Engine.objects)
        {
            List<string> parts = new List<string>();
            // The Transform is left out because the object's position is printed on its own.
            foreach (Component component in go.GetComponents<Component>())
            {
                if (!(component is Transform))
                {
                    parts.Add(component.ToString());
                }
            }
            Console.WriteLine("  " + go.name + (go.activeSelf ? " on " : " off ") + go.transform.position
                + (parts.Count > 0 ? ": " + string.Join("; ", parts.ToArray()) : ""));
        }
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "timeScale {0}, volume {1}, language {2}",
            Time.timeScale, AudioListener.volume, I2.Loc.LocalizationManager.CurrentLanguage));
        // GUI.drawn holds only what OnGUI drew in the last frame run, since RunFrame clears it
        // before broadcasting OnGUI.
        foreach (KeyValuePair<Rect, Texture2D> drawn in GUI.drawn)
        {
            Console.WriteLine("drawn " + drawn.Value.name + " at " + drawn.Key);
        }
    }
}
