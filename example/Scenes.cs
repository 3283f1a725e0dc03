// The two scenes, laid out in code as Unity's scene files would hold them: just the objects, names,
// tags, components, children and serialized values that the scripts look up or are given, and the
// buttons wired to their handlers (by method name, as a scene's persistent listeners are). Art is a
// blank placeholder: sprites and textures are empty, named assets.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Menu and Field each build one scene. They create its objects with the helpers at the bottom,
/// bind each button to a handler of the scene's script, and then copy the references into the
/// scripts' fields by name with Set. A new object is active unless a helper turns it off, and
/// AddComponent wakes a script only on an object active in its hierarchy. So the order of creating,
/// adding and deactivating decides which scripts wake while the scene is built.
/// </summary>
public static class Scenes
{
    // Scene 0: the menu.
    public static void Menu()
    {
        // The manager is created first because every button below binds to it when that button is
        // made.
        MainMenuManager m = Add<MainMenuManager>(Obj("MainMenu"));
        GameObject canvas = Obj("Menu Canvas");
        GameObject main = Obj("Main", canvas);
        Btn("Start", main, On(m, "onStart"));
        Btn("Settings", main, On(m, "SettingsBtn"));
        GameObject sound = Btn("Sound", main, On(m, "onSound"));
        Add<Image>(sound);
        // Handlers that take an argument get a lambda holding the scene's value, since On binds
        // only methods without parameters.
        Btn("Rate", main, () => m.OpenLink(1));
        Btn("More Games", main, () => m.onMoreGames("https://play.google.com/store/apps/developer?id=Example+Studios"));
        Btn("Facebook", main, () => m.OpenLink(3));
        Btn("Google+", main, () => m.OpenLink(4));
        Btn("Twitter", main, () => m.OpenLink(5));
        // Of the canvas panels only Main is left active; Settings, Quit, Vehicles, Levels and
        // Loading start hidden.
        GameObject settings = Obj("Settings", canvas, false);
        Btn("OK", settings, On(m, "SettingsOK"));
        GameObject quit = Obj("Quit", canvas, false);
        Btn("Yes", quit, On(m, "OnYes"));
        Btn("No", quit, On(m, "OnNo"));

        GameObject vehicles = Obj("Vehicles", canvas, false);
        GameObject next = Btn("Next", vehicles, On(m, "OnNextHeliCopter"));
        GameObject previous = Btn("Previous", vehicles, On(m, "OnPreviousHelicopter"));
        GameObject locked = Obj("Locked", vehicles);
        Text price = Add<Text>(Obj("Price", vehicles)), cash = Add<Text>(Obj("Cash", vehicles));
        GameObject purchase = Btn("Purchase", vehicles, On(m, "OnPurchase"));
        GameObject play = Btn("Play", vehicles, On(m, "OnBattle"));
        Btn("Vehicles Back", vehicles, On(m, "OnHeliSelectionBack"));

        GameObject levels = Obj("Levels", canvas, false);
        Image background = Add<Image>(levels);
        GameObject grid = Obj("Level Grid", levels);
        // Ten level buttons, Level 1 to Level 10, all inactive at load.
        for (int i = 1; i <= 10; i++)
        {
            // A copy per pass is needed because a lambda over i would capture the one shared loop
            // variable, and every button would call OnLevelSelection(11) once the loop had ended.
            int level = i;
            Btn("Level " + level, grid, () => m.OnLevelSelection(level)).SetActive(false);
        }
        GameObject levelsNext = Btn("Levels Next", levels, On(m, "OnNextLevelSelection"));
        GameObject levelsPrevious = Btn("Levels Previous", levels, On(m, "OnPreviousLevelSelection"));
        Btn("Levels Back", levels, On(m, "onLevelSelectionBack"));

        GameObject loading = Obj("Loading", canvas, false);
        CircularProgressBar spinner = Add<CircularProgressBar>(Obj("Spinner", loading));
        // The fill image sits on the spinner's own object.
        spinner.circularSilder = Add<Image>(spinner.gameObject);
        spinner.time = 2f;

        GameObject garage = Obj("Garage");
        Obj("Tractor A", garage, false);
        // The two garage tractors stand 4 units apart on x: A at the origin, B at x = 4.
        Obj("Tractor B", garage, false).transform.position = new Vector3(4f, 0f, 0f);
        GameObject camera = Obj("Showroom Camera", null, false);
        camera.transform.position = new Vector3(0f, 2f, -6f);
        // The camera is inactive, so CamRotate is added without being woken; _Limos is given the
        // whole garage object.
        Add<CamRotate>(camera)._Limos = garage;

        m.Settings = settings;
        m.maincamera = camera;
        m.maincanvass = Obj("Showroom Canvas");
        // The mixer snapshots, the click sound and the sprites are bare assets made here, with
        // only their names set.
        Set(m, "_heliSelection", new AudioMixerSnapshot { name = "Vehicle Selection" });
        Set(m, "_otherSounds", new AudioMixerSnapshot { name = "Other Sounds" });
        Set(m, "_onClickSound", new AudioClip { name = "Click" });
        // The order matters: index 0 is the muted sprite and index 1 the sound-on sprite.
        Set(m, "_soundSprites", new[] { new Sprite { name = "Sound Muted" }, new Sprite { name = "Sound On" } });
        Set(m, "_soundButton", sound.GetComponent<Image>());
        Set(m, "_mainScene", main);
        Set(m, "_levelSelectionScene", levels);
        Set(m, "_heliSelectionScene", vehicles);
        Set(m, "_nextButton", next);
        Set(m, "_previousButton", previous);
        Set(m, "_lockedIcon", locked);
        Set(m, "_helicopterPriceText", price);
        Set(m, "_currentCashText", cash);
        // One price per garage child, in child order: Tractor A costs 0 and Tractor B costs 1000.
        Set(m, "_helicopterPrices", new[] { 0, 1000 });
        Set(m, "_helicopterContainer", garage.transform);
        Set(m, "_purchaseButton", purchase);
        Set(m, "_levelSelectionBackground", background);
        // Four sprites named Levels Background 1 to 4; the level panel's Image starts on the
        // first.
        Sprite[] backgrounds = Enumerable.Range(1, 4).Select(i => new Sprite { name = "Levels Background " + i }).ToArray();
        background.sprite = backgrounds[0];
        Set(m, "_levelsBackgroundSprite", backgrounds);
        Set(m, "_levelSelectionContainer", grid);
        Set(m, "_levelSelectionNext", levelsNext);
        // _levelSelectionBack is given the Levels Previous button, not the Levels Back one.
        Set(m, "_levelSelectionBack", levelsPrevious);
        // This field takes the Play button's Button component, not its GameObject as the other
        // button fields do.
        Set(m, "_battle", play.GetComponent<Button>());
        Set(m, "_loading", loading);
        Set(m, "_quitGame", quit);
    }

    // Scene 1: the field level, built for the saved "Level" (2 is rice, else wheat).
    public static void Field()
    {
        // A missing key reads as 0, so a fresh save builds the wheat level. Only Level 2 gives
        // rice; 1, 3 or any other value gives wheat.
        bool rice = PlayerPrefs.GetInt("Level") == 2;
        GameObject gm = Obj("GameManager");
        // The cast gives both branches of ?: one type; the same pattern picks the handler and
        // rolling scripts below.
        MonoBehaviour manager = rice ? Add<RiceManager>(gm) : (MonoBehaviour)Add<GameManager>(gm);
        // Gamemanag is added in both levels, next to whichever manager was picked.
        Gamemanag gamemanag = Add<Gamemanag>(gm);
        GameObject player = Touchable("Player", "Player");
        Animation anim = Add<Animation>(player);
        MonoBehaviour handler = rice ? Add<RiceObjectHandle>(player) : (MonoBehaviour)Add<Objects_Handle>(player);

        // Car makes an inactive object with a car controller and a Rigidbody; Tractor_2 is only an
        // empty inactive object.
        GameObject tractor1 = Car("Tractor_1"), tractor2 = Obj("Tractor_2", null, false), sprayVan = Car("Spray Van"), harvester = Car("Harvester");
        tractor1.transform.position = new Vector3(20f, 1f, 20f);
        // Wheel is parented first, so the world position set next is stored relative to the
        // tractor. (21, 0.4, 21) minus (20, 1, 20) gives a local offset of (1, -0.6, 1), and the
        // wheel follows when the tractor moves.
        GameObject wheel = Obj("Wheel", tractor1);
        wheel.transform.position = new Vector3(21f, 0.4f, 21f);
        Add<SkidTrail>(wheel).offset = new Vector3(0f, 0.02f, 0f);
        GameObject[] sprays = { Obj("Spray L", sprayVan, false), Obj("Spray R", sprayVan, false) };
        // Objects carrying the garage tractors' names, made here as inactive roots; Gamemanag
        // receives them as _activateHelicopter.
        GameObject[] bought = { Obj("Tractor A", null, false), Obj("Tractor B", null, false) };

        GameObject third = Obj("ThirdPersonController"), cowDriver = Obj("Cow Driver", null, false), seedingMan = Obj("Seeding Man", null, false);
        GameObject[] trails = { Obj("Plough Trail L", cowDriver, false), Obj("Plough Trail R", cowDriver, false) };
        // The plough trails start with their renderers disabled.
        foreach (GameObject t in trails) Add<TrailRenderer>(t).enabled = false;
        // Nine rims in this order: the two plough wheels, Seeder Wheel 1 to 6, then Seed Spill at
        // index 8.
        GameObject[] rims = new[] { Obj("Plough Wheel L", cowDriver), Obj("Plough Wheel R", cowDriver) }
            .Concat(Enumerable.Range(1, 6).Select(i => Obj("Seeder Wheel " + i, seedingMan)))
            .Concat(new[] { Obj("Seed Spill", seedingMan, false) }).ToArray();
        // Take(8) stops before Seed Spill, so only the eight wheels get a disabled Animator.
        foreach (GameObject r in rims.Take(8)) Add<Animator>(r).enabled = false;
        // Only Camera 1 starts active, and only it has MouseLook.
        GameObject camera1 = Obj("Camera 1"), camera2 = Obj("Camera 2", null, false), camera3 = Obj("Camera 3", null, false);
        Add<MouseLook>(camera1);

        GameObject rcc = Obj("RCCCanvas");
        // The RCC canvas object is active but its Canvas component is disabled, so the pedals
        // exist while the canvas is off.
        Add<Canvas>(rcc).enabled = false;
        ControlSetting controls = Add<ControlSetting>(rcc);
        // Each pedal calls the first handler on pointer down and the second on pointer up.
        Pedal("Race", rcc, controls.Race_D, controls.Race_U);
        Pedal("Reverse", rcc, controls.Reverse_D, controls.Reverse_U);
        Pedal("Brake", rcc, controls.HB_D, controls.HB_U);
        Btn("Cam", rcc, controls.cam);
        GameObject stick = Obj("MobileSingleStickControl");
        Add<Canvas>(stick);

        // The cows take the tag Liner and the sack the tag Seeder; Touchable also gives each a
        // BoxCollider and a minimap item.
        GameObject cows = Touchable("CowPulling (1)", "Liner"), sack = Touchable("SackRice", "Seeder");
        GameObject rollMaker = Touchable("Roll Maker", "RollMaker"), troly = Touchable("Troly", "Troly");
        Add<ConfigurableJoint>(rollMaker);
        Add<ConfigurableJoint>(troly);
        Obj("Roll", troly, false);
        // Touchable builds it active and it is then switched off, so the rolling script added next
        // goes onto an inactive object and AddComponent does not wake it now.
        GameObject final = Touchable("HarvesterFInal", "Untagged");
        final.SetActive(false);
        MonoBehaviour rolling = rice ? Add<MakeRollingRice>(final) : (MonoBehaviour)Add<MakeRolling>(final);
        // Bale and Straw are inactive children of the final harvester; the handler later gets the
        // same Bale through Find.
        Set(rolling, "Rolls", Obj("Bale", final, false));
        Set(rolling, "wheat", Obj("Straw", final, false));

        GameObject fields = Obj("Fields");
        // Four areas in task order, with the trigger tags Field_1, Field_2, Field_3 and Cut; the
        // harvest area holds twelve pieces, Cut 1 to Cut 12.
        GameObject[] fieldAreas =
        {
            Area("Plough Field", fields, "Field_1", "Plough Patch 1", "Plough Patch 2", "Plough Patch 3"),
            Area("Seed Field", fields, "Field_2", "Seed Patch"),
            Area("Spray Field", fields, "Field_3", "Spray Patch"),
            Area("Harvest Field", fields, "Cut", Enumerable.Range(1, 12).Select(i => "Cut " + i).ToArray()),
        };
        Touchable("Market", "Market", fields).SetActive(false);
        GameObject ground = Obj("Ground");
        // A 1000 by 1000 slab one unit thick, centred half a unit down, so its top face is at y =
        // 0 from -500 to 500 on x and z. A downward raycast from above lands at y = 0.
        BoxCollider floor = Add<BoxCollider>(ground);
        floor.center = new Vector3(0f, -0.5f, 0f);
        floor.size = new Vector3(1000f, 1f, 1000f);
        Renderer soil = Add<Renderer>(ground);
        Add<RCC_Skidmarks>(Obj("Skidmarks"));

        GameObject[] particles = { Obj("Arrow Cow"), Obj("Arrow Sack", null, false), Obj("Arrow Roll Maker", null, false), Obj("Arrow Troly", null, false) };
        GameObject[] minimaps = { Obj("Map Player"), Obj("Map Cow Driver", null, false), Obj("Map Seeding Man", null, false) };
        // Five minimap items in this order; Gamemanag gets the first four (Tractor A, Tractor B,
        // Spray Van, Harvester), leaving out Tractor_1.
        GameObject[] miniMap = new[] { "Tractor A", "Tractor B", "Spray Van", "Harvester", "Tractor_1" }.Select(n => Obj("Map " + n, null, false)).ToArray();

        GameObject ui = Obj("Canvas");
        // Six objective panels; only Objective 0 is active at load, and each has a Go button bound
        // to DisableObject.
        GameObject[] objectives = Enumerable.Range(0, 6).Select(i => Obj("Objective " + i, ui, i == 0)).ToArray();
        foreach (GameObject o in objectives) Btn("Go", o, On(manager, "DisableObject"));
        GameObject pause = Btn("Pause", ui, On(manager, "IsPause"));
        // The pause button is bound while active and then hidden.
        pause.SetActive(false);
        GameObject pausePanel = Obj("Pause Panel", ui, false);
        Btn("Resume", pausePanel, On(manager, "IsResume"));
        Btn("Home", pausePanel, On(manager, "Home"));
        Btn("Restart", pausePanel, On(manager, "Restart"));
        GameObject sound = Obj("Sound", pausePanel);
        SoundController soundController = Add<SoundController>(sound);
        Obj("On", sound, false);
        Obj("Off", sound, false);
        Btn("Sound On", sound, soundController.OnButton);
        Btn("Sound Off", sound, soundController.OffButton);
        GameObject fail = Obj("Fail", ui, false);
        Btn("Retry", fail, On(manager, "Restart"));
        GameObject taskDone = Obj("Task Done", ui, false);
        Btn("Next", taskDone, On(manager, "TaskComp"));
        GameObject win = Obj("Win", ui, false);
        Btn("Home", win, On(manager, "Home"));
        // The rice manager's Again button calls CompleteRestart and the wheat manager's calls
        // Restart; On must find that name on the chosen manager's type.
        Btn("Again", win, On(manager, rice ? "CompleteRestart" : "Restart"));
        GameObject gameOver = Obj("Game Over", ui, false);
        GameObject timeBar = Obj("Time Bar", ui);
        Text time = Add<Text>(Obj("Time", timeBar)), cash = Add<Text>(Obj("Cash", ui));
        GameObject progress = Obj("Progress Bar", ui);
        // The progress bar starts at a fifth of its full width on x.
        progress.transform.localScale = new Vector3(0.2f, 1f, 1f);
        Add<GameoverAnimals>(Touchable("Stray Cow", "Untagged")).GameOver = gameOver;

        // Vehicles go in this order: Tractor_1, Tractor_2, Spray Van, Harvester. Btns then gets an
        // empty array, not null.
        Set(manager, "Vehicles", new[] { tractor1, tractor2, sprayVan, harvester });
        Set(manager, "Btns", new GameObject[0]);
        Set(manager, "RollingVehicles", new[] { final });
        Set(manager, "MiniMap", miniMap);
        Set(manager, "Objectives", objectives);
        Set(manager, "PausePanel", pausePanel);
        Set(manager, "fail", fail);
        Set(manager, "Fields", fields);
        Set(manager, "PauseBtn", pause);
        Set(manager, "Rcccanvas", rcc);
        Set(manager, "MobileStick", stick);
        Set(manager, "TimeText", time);
        Set(manager, "time_1", 240f);
        // The field name and the value change together: the rice manager gets the cows object in
        // cows, and the wheat manager gets the Player's Animation in anim. The cast to object lets
        // both values share one ?: type.
        Set(manager, rice ? "cows" : "anim", rice ? (object)cows : anim);
        gamemanag._activateHelicopter = bought;
        gamemanag.MiniMap = miniMap.Take(4).ToArray();

        Set(handler, "FieldSkid", trails);
        Set(handler, "Fields", fieldAreas);
        Set(handler, "Particles", particles);
        Set(handler, "Rims", rims);
        Set(handler, "SprayParticles", sprays);
        Set(handler, "Objectives", objectives);
        Set(handler, "minimaps", minimaps);
        Set(handler, "ProgressBar", progress);
        Set(handler, "TaskDone", taskDone);
        // Find looks only at the final harvester's direct children, so this is the Bale object
        // made above.
        Set(handler, "Rolls", final.transform.Find("Bale").gameObject);
        Set(handler, "WinPanel", win);
        Set(handler, "Pausebtn", pause);
        Set(handler, "timebar", timeBar);
        Set(handler, "cows", cows);
        Set(handler, "thirdperson", third);
        Set(handler, "thirdperson2", cowDriver);
        Set(handler, "camera1", camera1);
        Set(handler, "camera2", camera2);
        Set(handler, "camera3", camera3);
        Set(handler, "seedingMan", seedingMan);
        // The two handler types name these fields differently, so the name is chosen along with
        // the type.
        Set(handler, rice ? "joystick" : "Joystick", stick);
        Set(handler, rice ? "Sackrice" : "RiceSack", sack);
        // Three textures in this order: ploughed, seeded, ripe.
        Set(handler, "textures", new[] { "Ploughed Soil", "Seeded Soil", "Ripe Crop" }.Select(n => new Texture { name = n }).ToArray());
        Set(handler, "rend1", soil);
        Set(handler, "_coinsToAdd", new[] { 200, 300 });
        Set(handler, "_Text", cash);
        // Only the rice handler receives the Harvester, Rollmaker and Troly fields.
        if (rice)
        {
            Set(handler, "Harvester", final);
            Set(handler, "Rollmaker", rollMaker);
            Set(handler, "Troly", troly);
        }
    }

    /// <summary>
    /// A new GameObject sits at the origin, and parenting keeps that world position, so under a
    /// moved parent the local offset is the negated parent position until a position is set.
    /// Deactivating right after creation means components added later are not woken by
    /// AddComponent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

    // An object that the player can touch: a tag and a BoxCollider, and a minimap item where one is shown.
    static GameObject Touchable(string name, string tag, GameObject parent = null)
    {
        GameObject g = Obj(name, parent);
        g.tag = tag;
        Add<BoxCollider>(g);
        // Every tag but Player gets a minimap item, Untagged included.
        if (tag != "Player") Add<bl_MiniMapItem>(g);
        return g;
    }

    static GameObject Car(string name)
    {
        // The car is inactive from the start, so the car's scripts are not woken when they are
        // added.
        GameObject g = Obj(name, null, false);
        Add<RCC_CarControllerV3>(g);
        Add<Rigidbody>(g);
        return g;
    }

    // A field, inactive at load, with its trigger pieces.
    static GameObject Area(string name, GameObject parent, string tag, params string[] pieces)
    {
        GameObject area = Obj(name, parent);
        Add<bl_MiniMapItem>(area);
        foreach (string piece in pieces) Touchable(piece, tag, area);
        // The area is still active while its pieces are made and is turned off only at the end, so
        // the minimap items on the area and its pieces are added to active objects.
        area.SetActive(false);
        return area;
    }

    static GameObject Btn(string name, GameObject parent, UnityAction click)
    {
        GameObject g = Obj(name, parent);
        Add<Button>(g).onClick.AddListener(click);
        return g;
    }

    static void Pedal(string name, GameObject parent, UnityAction down, UnityAction up)
    {
        // One EventTrigger per pedal, holding two entries: PointerDown first, then PointerUp.
        EventTrigger trigger = Add<EventTrigger>(Obj(name, parent));
        foreach (var (type, call) in new[] { (EventTriggerType.PointerDown, down), (EventTriggerType.PointerUp, up) })
        {
            var entry = new EventTrigger.Entry { eventID = type };
            entry.callback.AddListener(call);
            trigger.triggers.Add(entry);
        }
    }

    // A handler named in the scene, as a button's persistent listener names it.
    static UnityAction On(MonoBehaviour target, string method)
    {
        // The name must match a void instance method without parameters on the target's type, or
        // CreateDelegate throws ArgumentException. A misspelt handler therefore fails while the
        // scene is built, not on click.
        return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);
    }

    // A serialized value, private fields too.
    static void Set(object target, string field, object value)
    {
        // GetField returns null for a name it cannot find, including a private field declared in a
        // base class, and SetValue on that null then throws NullReferenceException. A value of the
        // wrong type makes SetValue throw ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
