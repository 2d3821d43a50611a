// Plays Unity's part for the scripts: the build list, the scenes with their inspector values, the
// buttons, keys from standard input, and the screen as one status line after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static readonly EngineFuel fuel = ScriptableObject.CreateInstance<EngineFuel>();
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();
    static int loads;

    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--editor")
        {
            foreach (Planet p in Editor(int.Parse(args[1])))
            {
                Console.WriteLine($"planet radius={p.Radius:0.00} spin={p.Spin:0.00} distance={p.distanceFromStar:0.00} year={p.yearLengthSeconds:0.00} "
                    + $"color={Rgb(p.Color1)} sprite={Rgb(p.GetComponent<SpriteRenderer>().color)} scale={p.transform.localScale.x:0.00} pos={Xy(p.transform.localPosition)}");
            }
            return;
        }
        Start();
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Command(line);
            if (Application.quitting)
            {
                Console.WriteLine("quit");
                return;
            }
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        Prepare(false);
        SceneManager.LoadScene(0);
        Frames(1);
    }

    // Level1 in edit mode: one editor frame, then planetCount set as the inspector would, then two more.
    public static Planet[] Editor(int planetCount)
    {
        Prepare(true);
        StarSystem system = Level1();
        Engine.Frame();
        system.planetCount = planetCount;
        Engine.Frame();
        Engine.Frame();
        return system.GetComponentsInChildren<Planet>();
    }

    static void Prepare(bool editor)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        fuel.maxFuel = 100;
        Application.isEditor = editor;
        Application.isPlaying = !editor;
        SceneManager.buildList = new[] { "MainMenu", "Intro", "Level1" };
        SceneManager.build = Build;
    }

    // "N [name ...]" runs N frames holding those buttons or keys; "click NAME" clicks a shown button.
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            GameObject button = GameObject.Find(words[1]);
            if (button == null || !buttons.ContainsKey(button))
            {
                Console.WriteLine($"no button {words[1]}");
                return;
            }
            buttons[button]();
            Frames(1);
        }
        else if (words.Length > 0 && int.TryParse(words[0], out int count))
        {
            Frames(count, words.Skip(1).ToArray());
        }
    }

    // A scene loaded meanwhile gets one more frame, so its objects have started when the screen is shown.
    static void Frames(int count, params string[] held)
    {
        int before = loads;
        Input.held = new HashSet<string>(held);
        for (int i = 0; i < count && !Application.quitting; i++) Engine.Frame();
        if (loads == before) return;
        Input.held.Clear();
        Engine.Frame();
    }

    static void Build(string scene)
    {
        loads++;
        Console.WriteLine($"scene {scene}");
        buttons.Clear();
        if (scene == "MainMenu") MainMenu();
        else if (scene == "Intro") Intro();
        else Level1();
    }

    public static GameObject Get(string name) => Engine.Objects().First(g => g.name == name);

    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "MainMenu")
        {
            BackgroundAudioTrack[] music = Object.FindObjectsOfType<BackgroundAudioTrack>();
            return $"MainMenu music={music.Length} playing={(music.Any(m => m.GetComponent<AudioSource>().isPlaying) ? "yes" : "no")}";
        }
        if (scene == "Intro") return $"Intro slide={Get("Slideshow").GetComponent<SpriteRenderer>().sprite.name}";

        Transform player = Get("PlayerPlanet").transform, arrow = player.Find("DirectionArrow"), camera = Get("Main Camera").transform;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Star tethered = player.GetComponent<PlayerPlanetController>().TetheredStar;
        string Lit(string name) => On(player.Find(name).GetComponent<ParticleSystem>().isPlaying);
        return $"Level1 fuel={fuel.currentFuel:0.00} bar={Get("FuelBar").GetComponent<RectTransform>().sizeDelta.x:0.00} pos={Xy(player.position)} vel={Xy(body.velocity)} "
            + $"angle={player.eulerAngles.z:0.00} tethered={(tethered == null ? "none" : tethered.name)} tether={On(Get("Star").GetComponent<LineRenderer>().enabled)} "
            + $"trail={On(player.GetComponent<TrailRenderer>().enabled)} arrow={(arrow.GetComponent<SpriteRenderer>().enabled ? Xy((arrow.position - player.position).normalized) : "off")} "
            + $"thrust={Lit("ThrusterParticleSystem")} cw={Lit("ThrusterParticleSystemCw")} ccw={Lit("ThrusterParticleSystemCcw")} sound={On(player.GetComponent<AudioSource>().isPlaying)} "
            + $"camera={Xy(camera.position)} size={camera.GetComponent<Camera>().orthographicSize:0.00} planet={Xy(Get("Planet").transform.position)} star={Get("Star").transform.eulerAngles.z:0.00} "
            + $"frozen={(body.constraints == RigidbodyConstraints2D.FreezeAll ? "yes" : "no")} menu={On(Get("GameMenuCanvas").activeSelf)} time={Time.timeScale} "
            + $"dialogue={(Get("DialogueBox").GetComponent<Animator>().GetBool("IsOpen") ? "open" : "closed")} text=\"{Get("DialogueText").GetComponent<Text>().text}\"";
    }

    static string On(bool on) => on ? "on" : "off";
    static string Xy(Vector3 v) => $"{v.x:0.00},{v.y:0.00}";
    static string Rgb(Color c) => $"{c.r:0.00},{c.g:0.00},{c.b:0.00}";

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent.transform, false);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    // What a Button's onClick would call; the button is the handler's own object unless given.
    static void OnClick(Action onClick, GameObject button = null) => buttons[button ?? ((Component)onClick.Target).gameObject] = onClick;

    static void MainMenu()
    {
        GameObject music = Make("BackgroundMusic");
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<BackgroundAudioTrack>();
        OnClick(Make("NewGameButton").AddComponent<NewGameButton>().OnClick);
        OnClick(Make("ExitGameButton").AddComponent<ExitGameButton>().OnClick);
    }

    static void Intro()
    {
        GameObject slides = Make("Slideshow");
        Slideshow slideshow = slides.AddComponent<Slideshow>();
        // Blank placeholder slides.
        slideshow.Slides = new[] { "Slide1", "Slide2", "Slide3" }.Select(name => new Sprite { name = name }).ToArray();
        slides.AddComponent<SpriteRenderer>().sprite = slideshow.Slides[0];
    }

    static T Body<T>(string name, float x, float y, GameObject parent) where T : CelestialBody, new()
    {
        T body = Make(name, x, y, parent).AddComponent<T>();
        body.Radius = 1;
        body.gameObject.AddComponent<SpriteRenderer>().color = body.Color1;
        body.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
        return body;
    }

    static StarSystem Level1()
    {
        GameObject camera = Make("Main Camera");
        camera.transform.localPosition = new Vector3(0, 10, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;
        PlayerFollowCamera follow = camera.AddComponent<PlayerFollowCamera>();
        follow.restSize = 5;
        follow.combinedViewVelocityCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(10, 20));
        follow.combinedViewZoomVelocityCurve = new AnimationCurve(new Keyframe(-20, -20), new Keyframe(0, 0), new Keyframe(20, 20));

        StarSystem system = Make("StarSystem").AddComponent<StarSystem>();
        system.planetCount = 1;
        system.planetPrefab = Body<Planet>("Planet", 0, 0, null);
        Engine.roots.Remove(system.planetPrefab.gameObject); // a prefab is an asset, not a scene object
        Star star = Body<Star>("Star", 0, 0, system.gameObject);
        star.Spin = 10;
        star.Mass = 50;
        star.RadiusOfInfluence = 8;
        star.gameObject.AddComponent<LineRenderer>();
        Planet planet = Body<Planet>("Planet", 0, 4, system.gameObject);
        planet.Spin = 30;
        planet.distanceFromStar = 3;
        planet.yearLengthSeconds = 20;
        planet.star = star;

        GameObject player = Make("PlayerPlanet", 0, 10);
        player.AddComponent<Rigidbody2D>().mass = 1;
        player.AddComponent<CircleCollider2D>().radius = 0.5f;
        player.AddComponent<AudioSource>();
        player.AddComponent<TrailRenderer>();
        player.AddComponent<SpriteRenderer>();
        PlayerPlanetController controller = player.AddComponent<PlayerPlanetController>();
        controller.thrustMagnitude = 2;
        controller.rotationalThrustMagnitude = 1;
        controller.engineFuel = fuel;
        controller.CollisionBounceMagnitude = 50;
        controller.FuelConsumptionPerSecond = 10;
        player.AddComponent<DialogueTrigger>().dialogue = new Dialogue
        {
            sentences = new[] { "One whole orbit, and not a single burn.", "The star holds you now.", "On to the next system." }
        };
        Make("Rocket", 0, 0.6f, player);
        foreach (string name in new[] { "ThrusterParticleSystem", "ThrusterParticleSystemCw", "ThrusterParticleSystemCcw" })
        {
            Make(name, 0, 0, player).AddComponent<ParticleSystem>();
        }
        Make("DirectionArrow", 1, 0, player).AddComponent<SpriteRenderer>();
        follow.target = player.transform;

        GameObject nebula = Make("Nebula", 0, 6);
        nebula.AddComponent<Nebula>().RefuelRate = 20;
        CircleCollider2D cloud = nebula.AddComponent<CircleCollider2D>();
        cloud.radius = 1;
        cloud.isTrigger = true;

        GameObject canvas = Make("Canvas");
        GameObject bar = Make("FuelBar", 0, 0, canvas);
        bar.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        bar.AddComponent<FuelBar>().engineFuel = fuel;
        GameObject box = Make("DialogueBox", 0, 0, canvas);
        DialogueManager dialogue = canvas.AddComponent<DialogueManager>();
        dialogue.animator = box.AddComponent<Animator>();
        dialogue.dialogueText = Make("DialogueText", 0, 0, box).AddComponent<Text>();
        OnClick(dialogue.DisplayNextSentence, Make("Continue", 0, 0, box));

        GameMenuView view = Make("GameMenuCanvas").AddComponent<GameMenuView>();
        view.GameMenuCanvas = view.gameObject;
        Make("GameMenu").AddComponent<GameMenuController>().GameMenuView = view;
        OnClick(Make("BackToMainMenuButton", 0, 0, view.gameObject).AddComponent<BackToMainMenuButton>().OnClick);
        OnClick(Make("ExitGameButton", 0, 0, view.gameObject).AddComponent<ExitGameButton>().OnClick);
        return system;
    }
}
