// The start. It does the host's part for the game's scripts on the stand-in engine (stubs/): it
// builds the menu (scene 0) and the game (scene 1) in code, reads commands from standard input,
// feeds their input and contacts, runs the frames and prints a status line after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Example
{
    /// <summary>
    /// Command words for keys. A line made only of these words presses all of them together, so
    /// "space down" holds Space and DownArrow in the same frame.
    /// </summary>
    static Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode>
    {
        { "space", KeyCode.Space }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "a", KeyCode.A },
        { "d", KeyCode.D }, { "r", KeyCode.R }, { "s", KeyCode.S }, { "escape", KeyCode.Escape }
    };
    /// <summary>
    /// Frames run so far. Each Step adds one and Status prints the count, so it rises by more than
    /// one for commands that run several frames.
    /// </summary>
    static int frame;
    /// <summary>
    /// Game sets this when the game scene has just been built. The next Step clears it, runs one
    /// more frame and lands the player.
    /// </summary>
    static bool landing;
    static GameObject player, starter, platform, backdrop, layer, cam, bird, item, scoreText;
    static LevelManagement level;
    static HighscoreManager scores;
    static Highscore highscore;
    static AudioSource jumpSound;

    /// <summary>
    /// Reads commands until input ends. A known command prints a status line. An unknown one prints
    /// only an error on standard error. A quit request ends the loop with "quit" and exit code 0 in
    /// place of a status.
    /// </summary>
    public static int Main()
    {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line))
            {
                Console.Error.WriteLine("unknown command: " + line);
                continue;
            }
            if (Host.Quit)
            {
                Console.WriteLine("quit");
                return 0;
            }
            Console.WriteLine(Status());
        }
        return 0;
    }

    /// <summary>Registers the two scenes and loads the menu.</summary>
    public static void Begin()
    {
        // Scene 0 builds the menu and scene 1 builds the game. Host runs these builders at the end
        // of any frame in which a load was asked for.
        Host.Scenes[0] = Menu;
        Host.Scenes[1] = Game;
        Host.Quit = false;
        // LoadScene only records the index. The Step below therefore runs one frame with no
        // objects, the menu is built at its end, and its Start runs on the next frame.
        SceneManager.LoadScene(0);
        Step();
    }

    /// <summary>Runs one command; false, and no frame, for one it does not know.</summary>
    public static bool Run(string line)
    {
        // Split drops empty entries, so a line of only spaces counts as an empty command and runs
        // one frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Find skips inactive and destroyed objects, so this is null in the game scene and play
        // and quit are refused there.
        Play menu = GameObject.Find("Menu")?.GetComponent<Play>();
        if (words.Length == 0)
        {
            Step();
        }
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out int frames) && frames >= 0)
        {
            // "wait 0" runs no frame but is still a known command and prints a status. A negative
            // or non-numeric count falls through and is rejected as unknown.
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }
        else if (words.All(keyNames.ContainsKey))
        {
            // The keys are held for one frame, so GetKeyDown and GetKey report them. They are then
            // released for a second frame, so a key command always costs two frames and the next
            // command sees nothing held.
            Input.keys.UnionWith(words.Select(w => keyNames[w]));
            Step();
            Input.keys.Clear();
            Step();
        }
        else if (menu && (line == "play" || line == "quit"))
        {
            if (line == "play")
            {
                // Calls the menu script's handler directly, then runs one frame; any scene load
                // requested takes place at that frame's end.
                menu.playgame();
            }
            else
            {
                menu.Quit();
            }
            Step();
        }
        else if (line == "click" || line == "drag up" || line == "drag down")
        {
            // Presses at the screen centre (400, 300) for one frame.
            Input.mousePosition = new Vector3(400, 300, 0);
            Input.mouse = true;
            Step();
            // The release, while the pointer goes on; then frames until the script's check at 0.1 s.
            Input.mousePosition = new Vector3(400, line == "click" ? 300 : line == "drag up" ? 400 : 200, 0);
            Input.mouse = false;
            // Seven frames last 7/60 ≈ 0.117 s, so a 0.1 s wait that began at the release has
            // passed, even allowing for float rounding in Time.time.
            for (int i = 0; i < 7; i++)
            {
                Step();
            }
        }
        else if (line == "tap")
        {
            // A tap has no movement: one Began frame, then one Ended frame.
            Finger(new Vector2(400, 300), 0);
        }
        else if (line == "swipe up" || line == "swipe down")
        {
            // Starting from y 150, the finger moves 20 pixels a frame for five frames, ending at y
            // 250 for up or y 50 for down.
            Finger(new Vector2(400, 150), line == "swipe up" ? 100 : -100);
        }
        else if (!player || !Contact(line))
        {
            // After a return to the menu, player keeps its old value, but the scene change marks
            // it destroyed, so its bool is false and contacts are refused. Before any game scene
            // it is null.
            return false;
        }
        return true;
    }

    /// <summary>One finger: it begins, moves dy pixels over five frames, ends, and is lifted.</summary>
    static void Finger(Vector2 from, float dy)
    {
        // Each touch array holds one finger, so touchCount is 1 on each of these frames.
        Input.touches = new[] { new Touch { position = from, phase = TouchPhase.Began } };
        Step();
        // With dy 0 the loop does not run, which gives the two-frame tap.
        for (int i = 1; dy != 0 && i <= 5; i++)
        {
            Input.touches = new[] { new Touch { position = from + new Vector2(0, dy * i / 5), phase = TouchPhase.Moved } };
            Step();
        }
        Input.touches = new[] { new Touch { position = from + new Vector2(0, dy), phase = TouchPhase.Ended } };
        Step();
        // The touches are cleared without running a frame, so the next command's first frame sees
        // no touch.
        Input.touches = new Touch[0];
    }

    /// <summary>The contacts that the physics would report to the player, then a frame.</summary>
    static bool Contact(string line)
    {
        // This is read before the branch, so every contact command, "hit" included, needs at least
        // one piece in the list or the indexing throws.
        GameObject piece = level.obstaclesInScene[0];
        if (line == "land")
        {
            Land();
        }
        else if (line == "leave")
        {
            // The message goes to every component of the player; only components with a method of
            // that name receive the call.
            player.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = piece });
        }
        else if (line == "beer" || line == "bread")
        {
            // A new scene object tagged with its own name, "Beer" or "Bread". It stays in the
            // scene after the message.
            GameObject food = new GameObject(line == "beer" ? "Beer" : "Bread");
            food.tag = food.name;
            BoxCollider2D trigger = food.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            // The collider itself is passed as the argument, as a trigger callback receives the
            // other collider.
            player.SendMessage("OnTriggerEnter2D", trigger);
        }
        else if (line == "pass")
        {
            // Uses the trigger of the last piece in the list, not the first piece that landing
            // uses.
            player.SendMessage("OnTriggerEnter2D", level.obstaclesInScene.Last().GetComponent<BoxCollider2D>());
        }
        else if (line == "hit")
        {
            // Only the position changes, half a unit to the left. No contact message is sent; the
            // frame below runs with the player shifted.
            player.transform.position = player.transform.position - new Vector3(0.5f, 0, 0);
        }
        else
        {
            return false;
        }
        // One frame after each contact lets the scripts react before Status is read.
        Step();
        return true;
    }

    /// <summary>
    /// Vertical velocity is zeroed first, stopping the fall, then the collision with the first
    /// piece is reported.
    /// </summary>
    static void Land()
    {
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(rb.velocity.x, 0);
        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = level.obstaclesInScene[0] });
    }

    /// <summary>
    /// Every frame passes through here, so frame counting, the fade and the landing after a scene
    /// build all stay in step with the engine.
    /// </summary>
    static void Step()
    {
        Host.Frame();
        frame++;
        // The host plays the fade animation that HighscoreManager waits on.
        if (scores && scores.FadeAnim.GetBool("Fade"))
        {
            // While the Fade flag is set, alpha rises by 0.25 a frame up to 1. From 0 it reads
            // 0.25, 0.5, 0.75 and then 1 over four frames.
            scores.Black.color = new Color(0, 0, 0, Math.Min(1, scores.Black.color.a + 0.25f));
        }
        if (landing)
        {
            // A new game scene has been built: one frame runs its Starts, then the player stands on
            // the first piece.
            landing = false;
            // landing is cleared first so this nested Step does not land again. Building the game
            // scene therefore takes two frames in all before the next command.
            Step();
            Land();
        }
    }

    public static string Status()
    {
        // frame and scene are always printed; every other field is printed only while a live
        // player exists.
        List<string> status = new List<string> { "frame=" + frame, "scene=" + SceneManager.GetActiveScene().buildIndex };
        if (player)
        {
            PlayerMovement pm = player.GetComponent<PlayerMovement>();
            Blur blur = cam.GetComponent<Blur>();
            status.Add("started=" + YesNo(starter.GetComponent<Starter>().Starta));
            status.Add("menu=" + Shown(scores.clickText.activeSelf));
            status.Add("icons=" + Shown(highscore.MenuIcons[0].activeSelf));
            status.Add("panel=" + Shown(scores.Mainscore.activeSelf));
            status.Add("score=" + scoreText.GetComponent<TextMeshProUGUI>().text);
            status.Add("passed=" + pm.Score);
            status.Add("best=" + scores.bestscore.text);
            status.Add("speed=" + Number(level.GetComponent<MainBoxManager>().Boxspeed));
            status.Add("grounded=" + YesNo(pm.grounded));
            status.Add("vy=" + Number(pm.rb.velocity.y));
            status.Add("gravity=" + Number(pm.rb.gravityScale));
            // Lists whichever of the three animator flags are set, in this order and joined by
            // commas; "-" means none is set.
            string anim = string.Join(",", new[] { "Check", "Backflip", "Dead" }.Where(pm.Anim.GetBool));
            status.Add("anim=" + (anim == "" ? "-" : anim));
            status.Add("sound=" + (jumpSound.isPlaying ? "playing" : "silent"));
            // The iteration count is printed only while blur is enabled, and Game starts it
            // disabled.
            status.Add("blur=" + (blur.enabled ? blur.iterations.ToString() : "off"));
            status.Add("fisheye=" + Number(cam.GetComponent<Fisheye>().strengthY));
            status.Add("twirl=" + Number(cam.GetComponent<Twirl>().angle));
            status.Add("dead=" + YesNo(pm.death));
            status.Add("banner=" + Shown(BannerView.Showing));
            status.Add("pieces=" + level.obstaclesInScene.Count);
            status.Add("platform=" + Number(platform.transform.position.y));
            status.Add("backdrop=" + Number(backdrop.transform.position.y));
            status.Add("bg=" + Number(layer.transform.position.x));
            status.Add("zoom=" + Number(cam.GetComponent<Camera>().orthographicSize));
            status.Add("camx=" + Number(cam.transform.position.x));
            // 1 while the bird object exists, 0 once it has been destroyed.
            status.Add("birds=" + (bird ? 1 : 0));
            status.Add("item=" + Number(item.transform.position.y));
        }
        return string.Join(" ", status);
    }

    static string YesNo(bool value)
    {
        return value ? "yes" : "no";
    }

    static string Shown(bool value)
    {
        return value ? "shown" : "hidden";
    }

    static string Number(float value)
    {
        // Two decimals with a point, whatever the culture: 12 gives "12.00" and -0.5 gives
        // "-0.50".
        return value.ToString("F2", CultureInfo.InvariantCulture);
    }

    static void Menu()
    {
        // The whole menu scene is one object whose Play script handles play and quit.
        new GameObject("Menu").AddComponent<Play>();
    }

    static GameObject Thing(string name, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, 0);
        return thing;
    }

    /// <summary>A level piece: it moves left with the world and carries a score trigger.</summary>
    static GameObject Piece(string name, string tag, float x, bool prefab)
    {
        // A prefab piece lies outside the scene. It gets no Awake, is not in Find or the frame
        // loop, and only its clones run. A scene piece is placed at x on y 0.
        GameObject piece = prefab ? Host.Prefab(name) : Thing(name, x, 0);
        piece.tag = tag;
        piece.AddComponent<Rigidbody2D>();
        // This trigger collider is what "pass" sends to the player.
        piece.AddComponent<BoxCollider2D>().isTrigger = true;
        piece.AddComponent<BoxManager>();
        return piece;
    }

    static List<GameObject> Prefabs(string name, string tag)
    {
        // A one-element list, for level fields that take a list of variants.
        return new List<GameObject> { Piece(name, tag, 0, true) };
    }

    /// <summary>The game scene, with the inspector values set in code.</summary>
    static void Game()
    {
        // Game runs inside Host.Frame after the old scene is cleared. AddComponent on a scene
        // object calls Awake at once, so Awake sees fields still at their defaults. The values set
        // below are all in place before Start, which runs on the next frame.
        GameObject manager = Thing("Levelmanager", 18, 0);
        level = manager.AddComponent<LevelManagement>();
        MainBoxManager boxes = manager.AddComponent<MainBoxManager>();
        boxes.Boxspeed = 5;
        boxes.maxspeed = 15;
        // Three scene pieces spaced 6 units apart, at x 0, 6 and 12. The first is the one the
        // player lands on.
        level.obstaclesInScene = new List<GameObject> { Piece("Piece", "Platform", 0, false), Piece("Piece", "Platform", 6, false), Piece("Piece", "Platform", 12, false) };
        level.Palaset = new List<GameObject> { Piece("Flat A", "Platform", 0, true), Piece("Flat B", "Platform", 0, true) };
        level.GapStart = Prefabs("GapStart", "GapStart");
        level.GapEnd = Prefabs("GapEnd", "GapEnd");
        level.Crane = Prefabs("Crane", "Crane");
        level.Up = Prefabs("Up", "Up");
        level.UpStart = Prefabs("UpStart", "Platform");
        level.UpStartHelp = Prefabs("UpStartHelp", "Platform");
        level.NoObstacles = new List<GameObject>();
        level.tyhjä = Piece("Empty", "Untagged", 0, true);
        // The same object as the first entry of Palaset, not a copy.
        level.normpalanen = level.Palaset[0];

        player = Thing("Player", 0, 1);
        // Gravity scale 3 is only stored for the scripts; the host's frame just adds velocity to
        // position.
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        PlayerMovement pm = player.AddComponent<PlayerMovement>();
        pm.jump = 12;

        starter = Thing("Starter", 0, 0);
        starter.AddComponent<Starter>();
        starter.AddComponent<BoxCollider2D>().isTrigger = true;
        starter.AddComponent<Rigidbody2D>();
        starter.AddComponent<BoxManager>();
        level.Starter = starter;

        platform = Thing("platform", 0, -1);
        platform.AddComponent<HightDifference>();
        backdrop = Thing("BackgroundManager", 0, 0);
        backdrop.AddComponent<BackgroudManageri>();
        for (int i = 0; i < 2; i++)
        {
            GameObject background = Thing("Background", 38 * i, 0);
            background.AddComponent<Rigidbody2D>();
            Background scroll = background.AddComponent<Background>();
            scroll.scrollspeed = 4;
            scroll.speedo = 0.5f;
            scroll.YPÄÄLLE = true;
            // layer keeps the first background, at x 0, which Status prints as bg. The second
            // starts 38 units to its right.
            layer = i == 0 ? background : layer;
        }

        GameObject sound = new GameObject("AudioManager");
        jumpSound = sound.AddComponent<AudioSource>();
        // A 0.5 s clip. A source that plays it with PlayOneShot reports isPlaying for 30 frames.
        // Status reads jumpSound, the source on this object.
        sound.AddComponent<Audio>().JumpSound = new AudioClip(0.5f);

        GameObject ui = new GameObject("Highscore");
        scores = ui.AddComponent<HighscoreManager>();
        scoreText = new GameObject("Score");
        scores.Score = scoreText.AddComponent<TextMeshProUGUI>();
        level.Score = scoreText;
        scores.bestscore = new GameObject("Best").AddComponent<TextMeshProUGUI>();
        scores.Mainscore = new GameObject("Mainscore");
        // Hidden at the start; Status prints its state as panel.
        scores.Mainscore.SetActive(false);
        scores.Menuicon = new GameObject("Menuicon");
        scores.Exit = new GameObject("Exit");
        scores.Settings = new GameObject("Settings");
        scores.clickText = new GameObject("Click to start");
        scores.FadeAnim = new GameObject("Fade").AddComponent<Animator>();
        scores.Black = new GameObject("Black").AddComponent<Image>();
        highscore = ui.AddComponent<Highscore>();
        highscore.Score = new GameObject("Score 2").AddComponent<TextMeshProUGUI>();
        highscore.bestscore = new GameObject("Best 2").AddComponent<TextMeshProUGUI>();
        highscore.Mainscore = new GameObject("Mainscore 2");
        highscore.Mainscore.SetActive(false);
        // The same object as scores.Menuicon, so icons in Status reflects that icon.
        highscore.MenuIcons = new List<GameObject> { scores.Menuicon };

        cam = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(3, 1, -10);
        cam.AddComponent<Camera>().orthographicSize = 5;
        CameraMovement follow = cam.AddComponent<CameraMovement>();
        follow.target = player.transform;
        follow.offsetx = 0;
        follow.offsety = -1;
        follow.goal = 8;
        follow.speed = 0.01f;
        follow.speed2 = 0.01f;
        cam.AddComponent<DrunkManager>();
        // Blur starts off, so Status prints "off" until something enables it.
        cam.AddComponent<Blur>().enabled = false;
        cam.AddComponent<Fisheye>();
        cam.AddComponent<Twirl>();
        pm.PaaKamera = cam;

        new GameObject("Ads").AddComponent<GoogleAdmod>();
        GameObject touch = new GameObject("Touch");
        touch.AddComponent<TouchManager>();
        touch.AddComponent<TouchManagerV2>();

        bird = Thing("Bird", 12, 2);
        bird.AddComponent<Rigidbody2D>();
        bird.AddComponent<BoxManager>();
        bird.AddComponent<Animator>();
        bird.AddComponent<SpriteRenderer>();
        BirdManager flight = bird.AddComponent<BirdManager>();
        flight.distance = 4;
        flight.speed = 0.3f;
        item = Thing("Item", 20, 2);
        ItemFloat floating = item.AddComponent<ItemFloat>();
        floating.amplitude = 1;
        floating.speed = 2;
        // Tells the next Step to run one more frame for the Starts and then land the player on the
        // first piece.
        landing = true;
    }
}
