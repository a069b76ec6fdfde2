// The host's scene code: builds "MainMenu" and "City_Scene" as their scene files would hold them,
// with every field that the scripts read wired and what the game turns on left inactive.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These ids are non-empty, so the ad classes used here, which load only for a non-empty id,
    /// report both ads as loaded.
    /// </summary>
    public const string InterstitialAdID = "interstitial-ad-unit";
    public const string RewardedAdID = "rewarded-ad-unit";

    /// <summary>
    /// Everything is wired before any Awake runs, because the host awakes the active objects only
    /// after BuildScene returns.
    /// </summary>
    public static void Build(string sceneName)
    {
        // A scene load removes every object, so each build adds a fresh ads object, and it comes
        // first in scene order.
        new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsScript>().interstitialAdID = InterstitialAdID;
        if (sceneName == "MainMenu") MainMenu();
        else if (sceneName == "City_Scene") City();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        // SetActive(false) never triggers Awake, because the object is then not active in the
        // hierarchy.
        if (!active) go.SetActive(false);
        return go;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static GameObject Tagged<T>(string name, string tag, GameObject parent = null) where T : Component, new()
    {
        GameObject go = Make<T>(name, parent).gameObject;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Names count from 1, so Many("Brick", 23, …) makes Brick1 to Brick23 as children 0 to 22.
    /// fill runs on each object right after it is made.
    /// </summary>
    static GameObject[] Many(string name, int count, GameObject parent, bool active, System.Action<GameObject> fill = null)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            all[i] = Make(name + (i + 1), parent, active);
            fill?.Invoke(all[i]);
        }
        return all;
    }

    static void MainMenu()
    {
        MainMenuScript menu = Make<MainMenuScript>("MainMenuScript");
        menu.MainMenuPanel = Make("MainMenuPanel");
        menu.SettingPanel = Make("SettingPanel", active: false);
        menu.LevelPanel = Make("LevelPanel", active: false);
        menu.loadingPanel = Make("LoadingPanel", active: false);
        menu.Music = Make<Slider>("VolumeSlider", menu.SettingPanel);
        menu.MusicMain = Make<AudioSource>("MenuMusic");
        menu.Steering_Toggle = Make<Toggle>("Steering", menu.SettingPanel);
        menu.Tilt_Toggle = Make<Toggle>("Tilt", menu.SettingPanel);
        menu.Arrow_Toggle = Make<Toggle>("Arrows", menu.SettingPanel);
        menu.Automatic_Toggle = Make<Toggle>("Automatic", menu.SettingPanel);
        menu.manual_Toggle = Make<Toggle>("Manual", menu.SettingPanel);
        menu.Fasest_Toogle = Make<Toggle>("Fastest", menu.SettingPanel);
        menu.Fast_Toogle = Make<Toggle>("Fast", menu.SettingPanel);
        menu.Good_Toogle = Make<Toggle>("Good", menu.SettingPanel);
        menu.Beautiful_Toogle = Make<Toggle>("Beautiful", menu.SettingPanel);
        menu.Fantastic_Toogle = Make<Toggle>("Fantastic", menu.SettingPanel);
        // The button for level n is child n − 1 of the level panel. That is why Program reads
        // child 0 as level 1 and child 1 as level 2.
        for (int level = 1; level <= 5; level++)
        {
            LevelIconController icon = Make<LevelIconController>("LevelButton" + level, menu.LevelPanel);
            icon.level = level;
            icon.gameObject.AddComponent<Button>();
            Make("Lock", icon.gameObject);
        }
        loadingGamePlay loading = menu.loadingPanel.AddComponent<loadingGamePlay>();
        loading.loadSlider = Make<Slider>("LoadingBar", menu.loadingPanel);
        loading.loadTime = 0.5f;
    }

    // A vehicle with its Animator on child index of its first child, as CraneScript, JeckScript,
    // PipeScript and ContainerScript look for it.
    static GameObject Vehicle(string name, string tag, int animatorChild)
    {
        // The vehicle starts inactive with a BoxCollider of its own. Body is its child 0, and City
        // adds the tagged front or jack next, as child 1.
        GameObject vehicle = Tagged<RCCCarControllerV2>(name, tag);
        vehicle.AddComponent<BoxCollider>();
        vehicle.SetActive(false);
        GameObject body = Make("Body", vehicle);
        // With animatorChild 1 the crane's Body holds Part0, then Arm at index 1. With 5 the
        // forklift's Body holds Part0 to Part4, then Arm at index 5. These are the indices
        // CitySceneTests.Arm reads.
        for (int i = 0; i < animatorChild; i++) Make("Part" + i, body);
        Make<Animator>("Arm", body);
        return vehicle;
    }

    static void City()
    {
        // Distance 7 and height 4 are the values that CameraButton expects the second camera
        // toggle to restore.
        RCCCarCamera follow = Make<Camera>("Main Camera").gameObject.AddComponent<RCCCarCamera>();
        follow.distance = 7;
        follow.height = 4;
        // The ground is made before both vehicles, so it is the first BoxCollider in scene order,
        // which Program and Level1Walls rely on.
        Make<BoxCollider>("Ground").gameObject.layer = 10;

        GameObject crane = Vehicle("Crane", "crane", 1);
        // CraneFront becomes the crane's child 1, which Program takes as the collider for the
        // bricks' trigger.
        Tagged<BoxCollider>("CraneFront", "craneFront", crane);
        // CraneMud starts hidden and is shared by the dump truck and every mud pile of level 4.
        GameObject craneMud = Make("CraneMud", crane, false);
        GameObject forklift = Vehicle("Forklift", "forklift", 5);
        Tagged<BoxCollider>("Jeck", "jeck", forklift);
        GameObject jeckPipe = Make("JeckPipe", forklift, false);
        GameObject jeckContainer = Make("JeckContainer", forklift, false);

        LevelManager manager = Make<LevelManager>("LevelManager");
        manager.Vehicles = new[] { crane, forklift };
        // Level1 to Level5 start inactive, and Levels[n − 1] holds the objects of level n.
        manager.Levels = Many("Level", 5, null, false);
        manager.Pos = new Transform[5];
        manager.timer = new Vector2[5];
        for (int i = 0; i < 5; i++)
        {
            manager.Pos[i] = Make("Start" + (i + 1)).transform;
            manager.Pos[i].position = new Vector3(20 * i, 0, 10 * i);
            manager.Pos[i].eulerAngles = new Vector3(0, 45 * i, 0);
            // Start n sits at (20(n−1), 0, 10(n−1)), turned 45(n−1) degrees, with timer (n+1, 30).
            // Level 3, for example, starts at (40, 0, 20) with yaw 90, and its clock reads 04:30.
            manager.timer[i] = new Vector2(2 + i, 30);
        }

        Many("Brick", 23, manager.Levels[0], true, brick =>
        {
            // Bricks begin kinematic, so forces move one only once it has been made non-kinematic.
            // Mortar is child 0, which Level1Walls checks is hidden.
            brick.AddComponent<BrickScript>().force = 100;
            brick.AddComponent<BoxCollider>();
            brick.AddComponent<Rigidbody>().isKinematic = true;
            Make("Mortar", brick);
        });

        Many("Rock", 13, manager.Levels[1], true, rock =>
        {
            rock.AddComponent<RockScript>();
            rock.AddComponent<SphereCollider>();
            // Whole is child 0 and Crushed is child 1. Level2Rocks expects a crushed rock to show
            // Crushed instead of Whole.
            Make("Whole", rock);
            Make("Crushed", rock, false);
        });

        // One hidden set of three arrows is shared by the pipe drop point and all six pipes.
        GameObject[] arrows = Many("Arrow", 3, manager.Levels[2], false);
        PipeDestinationScript pipeDrop = Make<PipeDestinationScript>("PipeDropPoint", manager.Levels[2]);
        pipeDrop.jeckPipe = jeckPipe;
        pipeDrop.forkLift = forklift;
        pipeDrop.Arrows = arrows;
        pipeDrop.pipes = Many("StackedPipe", 6, pipeDrop.gameObject, false, pipe => pipe.AddComponent<Rigidbody>().isKinematic = true);
        Many("Pipe", 6, manager.Levels[2], true, pipe =>
        {
            PipeScript script = pipe.AddComponent<PipeScript>();
            script.jeckPipe = jeckPipe;
            script.forkLift = forklift;
            script.Arrows = arrows;
            pipe.AddComponent<BoxCollider>();
        });

        DumbTruckScript truck = Make<DumbTruckScript>("DumpTruck", manager.Levels[3]);
        truck.craneMud = craneMud;
        // There are four hidden soil pieces, one per mud pile, so the fourth load brings the count
        // to soil.Length.
        truck.soil = Many("Soil", 4, truck.gameObject, false);
        Many("Mud", 4, manager.Levels[3], true, mud => mud.AddComponent<MudScript>().craneMud = craneMud);

        // The container drop point starts inactive. The stacked containers are children of Level5,
        // not of the drop point, so hiding the point leaves them shown.
        ContainerDestination containerDrop = Make<ContainerDestination>("ContainerDropPoint", manager.Levels[4], false);
        containerDrop.jeckContainer = jeckContainer;
        containerDrop.forkLift = forklift;
        containerDrop.containers = Many("StackedContainer", 4, manager.Levels[4], false);
        Many("Container", 4, manager.Levels[4], true, container =>
        {
            ContainerScript script = container.AddComponent<ContainerScript>();
            script.jeckContainer = jeckContainer;
            script.forkLift = forklift;
            script.stop = containerDrop.gameObject;
        });

        manager.notifyImage = Make("Notification");
        manager.nText = Make<Text>("MissionText", manager.notifyImage).gameObject;
        GameObject typeWriter = Make("TypeWriter");
        typeWriter.AddComponent<TypeWriterEffect>();
        // The typewriter's sound starts off. Typewriter expects it on only while letters are being
        // typed.
        typeWriter.AddComponent<AudioSource>().enabled = false;
        Make<Text>("TimerText").gameObject.AddComponent<Timer>();

        GameManagerScript game = Make<GameManagerScript>("GameManager");
        game.notificationPanel = manager.notifyImage;
        game.CraneUp = Make("CraneUpButton");
        game.CraneDown = Make("CraneDownButton");
        game.jeckUp = Make("JeckUpButton");
        game.jeckDown = Make("JeckDownButton");
        game.GameOver = Make("GameOver", active: false);
        game.LevelComplete = Make("LevelComplete", active: false);
        game.PausePanel = Make("PausePanel", active: false);
        game.music = Make<AudioSource>("Music").gameObject;
        game.s1 = new Sprite { name = "SoundOn" };
        game.s2 = new Sprite { name = "SoundOff" };
        // The music button carries its own Image, which Button.image returns as the holder of the
        // sound sprite.
        game.Music_btn = Make<Button>("MusicButton");
        game.Music_btn.gameObject.AddComponent<Image>();
        game.gearUp = Make<Button>("GearUpButton");
        game.gearDown = Make<Button>("GearDownButton");
        game.gearBox = Make<Image>("GearBox");
        // GearIcon is child 0 and GearText is child 1 of the gear box. GameScreenStartUp reads the
        // gear number from child 1.
        Make<Image>("GearIcon", game.gearBox.gameObject);
        Make<Text>("GearText", game.gearBox.gameObject);
        game.rccCamera = follow;
        game.rewardedAdID = RewardedAdID;
        game.ResultText = Make<Text>("ResultText");
        game.gameObject.AddComponent<CraneScript>().crane = crane;
        game.gameObject.AddComponent<JeckScript>().forkLift = forklift;
        Make<ArrowDirection>("MapArrow").transform.position = new Vector3(0, 50, 0);
    }
}
