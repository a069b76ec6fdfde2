/*
 * Runs the City_Scene scripts inside the stub engine and checks level setup, the in-game buttons,
 * ad fallbacks, the countdown and each of the five missions. Each test opens the scene through
 * City(level) and acts by calling script methods directly or through the Touch and Hit helpers. It
 * then moves time on with Frames and asserts on scene objects, PlayerPrefs, the scripts' static
 * counters, and what the ad classes counted or printed. Level numbers count from 1, while the
 * Levels, Pos, timer and Vehicles indices count from 0.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CitySceneTests : Play
{

    /// <summary>
    /// Vehicles[1] is the forklift, in the order Scenes.City wires the vehicles.
    /// </summary>
    static GameObject Forklift => Find<LevelManager>().Vehicles[1];
    static GameObject CraneFront => Child(Crane, "CraneFront");
    static GameObject Jeck => Child(Forklift, "Jeck");
    /// <summary>
    /// The crane's Animator is Body child 1 and the forklift's is child 5, matching Scenes.Vehicle.
    /// </summary>
    static Animator Arm(GameObject vehicle) => vehicle.transform.GetChild(0).GetChild(vehicle == Crane ? 1 : 5).GetComponent<Animator>();

    [Theory]
    [InlineData(1, 0, "Pull down the walls and clear the site ")]
    [InlineData(2, 0, "Crush the rocks and clear the site")]
    [InlineData(3, 1, "Move construction pipes to the factory site ")]
    [InlineData(4, 0, "Load truck with the soil, and clear the ground")]
    [InlineData(5, 1, "Move containers to the construction site")]
    public void LevelSetUp(int level, int vehicle, string mission)
    {
        // Every progress counter is seeded at 9, so the test can see that starting a level resets
        // its own counter to 0. Level 3, for example, checks counts[2], the pipe count.
        PlayerPrefs.SetInt("BrickCount", 9);
        PlayerPrefs.SetInt("RockCount", 9);
        PipeDestinationScript.count = DumbTruckScript.count = ContainerDestination.count = 9;
        PlayerPrefs.SetString("Controls", "Tilt");
        LevelManager manager = City(level);
        GameObject car = manager.Vehicles[vehicle];
        RCCCarControllerV2 controller = car.GetComponent<RCCCarControllerV2>();

        int[] counts = { PlayerPrefs.GetInt("BrickCount"), PlayerPrefs.GetInt("RockCount"), PipeDestinationScript.count, DumbTruckScript.count, ContainerDestination.count };
        Assert.Equal(0, counts[level - 1]);
        // Only the level's own vehicle is active: the crane for levels 1, 2 and 4, and the
        // forklift for levels 3 and 5.
        Assert.True(car.activeSelf && !manager.Vehicles[1 - vehicle].activeSelf);
        Assert.Same(car.transform, Find<RCCCarCamera>().playerCar);
        Assert.Equal(Enumerable.Range(1, 5).Select(i => i == level), manager.Levels.Select(l => l.activeSelf));
        Assert.Equal(manager.Pos[level - 1].position, car.transform.position);
        Assert.Equal(manager.Pos[level - 1].eulerAngles, car.transform.eulerAngles);
        Vector2 time = manager.timer[level - 1];
        // Level 1's timer vector (2, 30) must read 02:30.
        Assert.Equal(time.x.ToString("00") + ":" + time.y.ToString("00"), Find<Timer>().CounterText.text);
        // The stored "Tilt" choice gives accelerometer steering on a mobile controller, with the
        // steering wheel off.
        Assert.True(!controller.steeringWheelControl && controller.useAccelerometerForSteer && controller.mobileController);
        // After 7 s the mission text is fully typed and the notification still shows. It is hidden
        // 1.5 s later.
        Frames(7);
        Assert.Equal(mission, manager.nText.GetComponent<Text>().text);
        Assert.True(manager.notifyImage.activeSelf);
        Frames(1.5f);
        Assert.False(manager.notifyImage.activeSelf);
    }

    [Theory]
    [InlineData("Arrows", false, false)]
    [InlineData("Steering", true, false)]
    public void LevelSetUpSetsTheControls(string controls, bool steeringWheel, bool accelerometer)
    {
        PlayerPrefs.SetString("Controls", controls);
        City(1);

        RCCCarControllerV2 controller = Crane.GetComponent<RCCCarControllerV2>();
        // Neither "Arrows" nor "Steering" uses the accelerometer, and only "Steering" turns on the
        // steering wheel.
        Assert.Equal((steeringWheel, accelerometer), (controller.steeringWheelControl, controller.useAccelerometerForSteer));
    }

    [Fact]
    public void Typewriter()
    {
        LevelManager manager = City(1);
        TypeWriterEffect typewriter = Find<TypeWriterEffect>();
        Text text = manager.nText.GetComponent<Text>();

        // ShowText types one letter per 0.1 s frame with the sound on. It turns the sound off one
        // frame after the last letter, and later frames leave the text unchanged.
        typewriter.ShowText("Go", text);
        Assert.True(typewriter.GetComponent<AudioSource>().enabled);
        Frames(0.1f);
        Assert.Equal("G", text.text);
        Frames(0.1f);
        Assert.Equal("Go", text.text);
        Assert.True(typewriter.GetComponent<AudioSource>().enabled);
        Frames(0.1f);
        Assert.False(typewriter.GetComponent<AudioSource>().enabled);
        Frames(5);
        Assert.Equal("Go", text.text);
    }

    [Fact]
    public void GameScreenStartUp()
    {
        // A volume of 0.7 gives the sound-on sprite and sets both the listener and the music to
        // 0.7. The automatic gearbox hides the gear controls, and both the rewarded and
        // interstitial ads are already loaded at start.
        PlayerPrefs.SetFloat("Volume", 0.7f);
        PlayerPrefs.SetString("Gearbox", "Automatic");
        City(1);
        GameManagerScript game = GameManagerScript.Instance;

        Assert.True(game.CraneUp.activeSelf && game.CraneDown.activeSelf && !game.jeckUp.activeSelf && !game.jeckDown.activeSelf);
        Assert.Same(game.s1, game.Music_btn.image.sprite);
        Assert.Equal((0.7f, 0.7f), (AudioListener.volume, game.music.GetComponent<AudioSource>().volume));
        Assert.True(RCCCarControllerV2.Instance.automaticGear);
        Assert.False(game.gearUp.gameObject.activeSelf || game.gearDown.gameObject.activeSelf || game.gearBox.gameObject.activeSelf);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Find<GoogleMobileAdsScript>().ShowInterstitial();
        Assert.Equal(1, Shown(Interstitial));

        // A saved volume of 0.01 gives the sound-off sprite and a listener volume of 0.
        PlayerPrefs.SetFloat("Volume", 0.01f);
        PlayerPrefs.SetString("Gearbox", "Manual");
        // Level 3 is a forklift level, so the jack buttons show instead of the crane buttons.
        City(3);
        game = GameManagerScript.Instance;
        Assert.True(!game.CraneUp.activeSelf && !game.CraneDown.activeSelf && game.jeckUp.activeSelf && game.jeckDown.activeSelf);
        Assert.Same(game.s2, game.Music_btn.image.sprite);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(RCCCarControllerV2.Instance.automaticGear);
        Assert.True(game.gearUp.gameObject.activeSelf && game.gearDown.gameObject.activeSelf && game.gearBox.gameObject.activeSelf);
        // The gear text, child 1 of the gear box, follows the controller's current gear within one
        // frame.
        RCCCarControllerV2.Instance.currentGear = 3;
        Frames(0.1f);
        Assert.Equal("3", game.gearBox.transform.GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void TimerCountsDown()
    {
        City(1);
        Timer timer = Find<Timer>();

        // With 0.15 s left, the first 0.1 s frame still shows 01:00 and the second drops to 00:59.
        // From 0 minutes 0.15 s, three frames reach 00:00 and end the game.
        timer.minutes = 1;
        timer.seconds = 0.15f;
        Frames(0.1f);
        Assert.Equal("01:00", timer.CounterText.text);
        Frames(0.1f);
        Assert.Equal("00:59", timer.CounterText.text);
        timer.minutes = 0;
        timer.seconds = 0.15f;
        Frames(0.3f);
        Assert.Equal("00:00", timer.CounterText.text);
        Assert.True(GameManagerScript.Instance.GameOver.activeSelf);
        // Only one interstitial is counted for this game over.
        Frames(0.5f);
        Assert.Equal(1, Shown(Interstitial));
    }

    [Fact]
    public void GameOver()
    {
        City(1);
        GameManagerScript game = GameManagerScript.Instance;

        // Each game over freezes time, opens the panel and shows an AdMob interstitial while one
        // is loaded. Once Unity Ads is initialized, the third call shows a Unity ad and the
        // interstitial count stays at 2.
        game.GameOverFunc();
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.GameOver.activeSelf);
        Assert.Equal(1, Shown(Interstitial));
        game.GameOverFunc();
        Assert.Equal(2, Shown(Interstitial));
        Advertisement.Initialize("unity-ads-game");
        game.GameOverFunc();
        Assert.Equal(2, Shown(Interstitial));
        Assert.Contains("Unity ad shown", Printed);
    }

    [Theory]
    [InlineData(2, 2, 3)]
    [InlineData(4, 2, 4)]
    public void LevelComplete(int reached, int level, int saved)
    {
        PlayerPrefs.SetInt("jeepLevelCompleted", reached);
        City(level);
        GameManagerScript game = GameManagerScript.Instance;

        // Completing a level twice still moves progress on by at most one step. Reached 2 on level
        // 2 saves 3, and reached 4 on level 2 keeps 4. Each call shows an interstitial.
        game.LevelCompleteFunc();
        game.LevelCompleteFunc();
        Assert.Equal(saved, PlayerPrefs.GetInt("jeepLevelCompleted"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.LevelComplete.activeSelf);
        Assert.Equal(2, Shown(Interstitial));
    }

    [Fact]
    public void AfterLevelButtons()
    {
        City(2);
        GameManagerScript game = GameManagerScript.Instance;

        game.GameOverFunc();
        // Restart unfreezes time at once, but the reload happens only at the end of a frame, after
        // which a new GameManagerScript instance exists.
        game.Restart();
        Assert.Equal(1, Time.timeScale);
        Frames(0.2f);
        Assert.Equal("City_Scene", SceneManager.GetActiveScene().name);
        Assert.NotSame(game, GameManagerScript.Instance);
        Assert.False(GameManagerScript.Instance.GameOver.activeSelf);

        GameManagerScript.Instance.LevelCompleteFunc();
        // Next returns to the menu with the level panel open, while MainMenu below returns with
        // the main panel open.
        GameManagerScript.Instance.Next();
        Assert.Equal(1, Time.timeScale);
        Frames(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Find<MainMenuScript>().LevelPanel.activeSelf);
        Assert.False(Find<MainMenuScript>().MainMenuPanel.activeSelf);

        City(2);
        GameManagerScript.Instance.LevelCompleteFunc();
        GameManagerScript.Instance.MainMenu();
        Assert.Equal(1, Time.timeScale);
        Frames(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Find<MainMenuScript>().MainMenuPanel.activeSelf);
        Assert.False(Find<MainMenuScript>().LevelPanel.activeSelf);
    }

    [Fact]
    public void PauseAndResume()
    {
        City(1);
        GameManagerScript game = GameManagerScript.Instance;

        // Pausing freezes time, opens the panel and shows an interstitial, and Resume undoes the
        // first two.
        game.Pause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.PausePanel.activeSelf);
        Assert.Equal(1, Shown(Interstitial));
        game.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.PausePanel.activeSelf);
    }

    [Fact]
    public void MusicButton()
    {
        City(1);
        GameManagerScript game = GameManagerScript.Instance;

        // Muting switches to the sound-off sprite and sets the listener to 0. Unmuting with a
        // saved volume of 0.005 stores 0.5 and applies it to the listener and the music.
        game.Music();
        Assert.Same(game.s2, game.Music_btn.image.sprite);
        Assert.Equal(0, AudioListener.volume);
        PlayerPrefs.SetFloat("Volume", 0.005f);
        game.Music();
        Assert.Same(game.s1, game.Music_btn.image.sprite);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.5f, game.music.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void CameraButton()
    {
        City(1);
        RCCCarCamera follow = Find<RCCCarCamera>();

        // The camera button switches distance and height between 15/8 and the scene's 7/4.
        GameManagerScript.Instance.Camera();
        Assert.Equal((15f, 8f), (follow.distance, follow.height));
        GameManagerScript.Instance.Camera();
        Assert.Equal((7f, 4f), (follow.distance, follow.height));
    }

    [Fact]
    public void GearButtons()
    {
        City(3);

        GameManagerScript.Instance.GearUp();
        GameManagerScript.Instance.GearUp();
        Assert.Equal(2, Forklift.GetComponent<RCCCarControllerV2>().currentGear);
        GameManagerScript.Instance.GearDown();
        Assert.Equal(1, Forklift.GetComponent<RCCCarControllerV2>().currentGear);
    }

    [Fact]
    public void NotificationClose()
    {
        City(1);

        GameManagerScript.Instance.NotificationCloseButton();
        Assert.False(GameManagerScript.Instance.notificationPanel.activeSelf);
    }

    [Fact]
    public void StoreLinks()
    {
        City(1);

        // Both buttons open a store page, seen through the lines that OpenURL prints.
        GameManagerScript.Instance.RateUs();
        GameManagerScript.Instance.AdShow();
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.cranegame", Printed);
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.excavatorgame", Printed);
    }

    static void AssertRewarded(GameManagerScript game)
    {
        Timer timer = Find<Timer>();
        // A reward sets the clock to 1 minute 2 seconds, clears the game over, restarts time and
        // shows the result text, which hides again about 2 s later.
        Assert.Equal((1f, 2f), (timer.minutes, timer.seconds));
        Assert.True(!game.GameOver.activeSelf && Time.timeScale > 0 && game.ResultText.gameObject.activeSelf);
        Assert.Equal("Great, you have been rewarded with extra time", game.ResultText.text);
        Frames(2.1f);
        Assert.False(game.ResultText.gameObject.activeSelf);
    }

    [Fact]
    public void RewardedVideo()
    {
        City(1);
        GameManagerScript game = GameManagerScript.Instance;
        game.GameOverFunc();

        game.ShowRewardedVideoAds();
        AssertRewarded(game);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void RewardedVideoFallsBackToUnityAdsThenToAnApology()
    {
        City(1);
        GameManagerScript game = GameManagerScript.Instance;
        // An empty ad unit id leaves the AdMob rewarded video unloaded, so the Unity Ads placement
        // "rewardedVideo" is used instead.
        game.rewardedAdID = "";
        game.RequestRewardBasedVideo();

        Advertisement.Initialize("unity-ads-game");
        game.GameOverFunc();
        game.ShowRewardedVideoAds();
        Assert.Contains("Unity ad shown: rewardedVideo", Printed);
        AssertRewarded(game);

        // With Unity Ads off as well, an apology is shown and the game stays over. The test resets
        // timeScale itself, because game over left it at 0 and Frames would then not move time on.
        Advertisement.isInitialized = false;
        game.GameOverFunc();
        game.ShowRewardedVideoAds();
        Assert.Equal("Sorry,the ad is not available", game.ResultText.text);
        Assert.True(game.GameOver.activeSelf);
        Time.timeScale = 1;
        Frames(2.1f);
        Assert.False(game.ResultText.gameObject.activeSelf);
    }

    [Fact]
    public void RewardedVideoAfterRestart()
    {
        City(1);
        // The reward still reaches the GameManagerScript of the reloaded scene.
        GameManagerScript.Instance.Restart();
        Frames(0.2f);
        GameManagerScript game = GameManagerScript.Instance;
        game.GameOverFunc();

        game.ShowRewardedVideoAds();
        AssertRewarded(game);
    }

    [Fact]
    public void CraneArmButtons()
    {
        City(1);
        CraneScript buttons = Find<CraneScript>();

        buttons.upCrane();
        Assert.Equal("craneUp", Arm(Crane).state);
        buttons.downCrane();
        Assert.Equal("craneDown", Arm(Crane).state);
    }

    [Fact]
    public void ForkliftButtons()
    {
        City(3);
        JeckScript buttons = Find<JeckScript>();

        buttons.UpJeck();
        Assert.Equal("JeckUp", Arm(Forklift).state);
        buttons.DownJeck();
        Assert.Equal("JeckDown", Arm(Forklift).state);
    }

    [Fact]
    public void Level1Walls()
    {
        LevelManager manager = City(1);
        GameObject ground = Find<BoxCollider>().gameObject;
        BrickScript[] bricks = All<BrickScript>(manager.Levels[0]);
        Rigidbody body = bricks[0].GetComponent<Rigidbody>();

        // A collision before the crane front has touched the brick leaves the brick kinematic.
        Hit(bricks[0], Crane);
        Assert.True(body.isKinematic);
        // Each brick then gets the front trigger, the crane collision and the ground trigger. It
        // turns non-kinematic, hides its Mortar child and is pushed towards positive z.
        foreach (BrickScript brick in bricks)
        {
            Touch(brick, CraneFront);
            Hit(brick, Crane);
            Touch(brick, ground);
        }
        Assert.True(!body.isKinematic && !bricks[0].transform.GetChild(0).gameObject.activeSelf && body.force.z > 0);
        // After 3.1 s all 23 bricks are counted and one child is left under Level1. 2.1 s later
        // the level completes and none is left.
        Frames(3.1f);
        Assert.Equal(23, PlayerPrefs.GetInt("BrickCount"));
        Assert.Equal(1, manager.Levels[0].transform.childCount);
        Assert.False(GameManagerScript.Instance.LevelComplete.activeSelf);
        Frames(2.1f);
        Assert.True(GameManagerScript.Instance.LevelComplete.activeSelf);
        Assert.Equal(0, manager.Levels[0].transform.childCount);
    }

    [Fact]
    public void Level2Rocks()
    {
        LevelManager manager = City(2);
        RockScript[] rocks = All<RockScript>(manager.Levels[1]);

        // As with the bricks, a collision before the crane front's trigger does not crush a rock.
        // After both events, the rock's collider is off.
        Hit(rocks[0], Crane);
        Assert.True(rocks[0].GetComponent<SphereCollider>().enabled);
        foreach (RockScript rock in rocks)
        {
            Touch(rock, CraneFront);
            Hit(rock, Crane);
            Assert.False(rock.GetComponent<SphereCollider>().enabled);
        }
        // After 0.6 s all 13 rocks are counted, each showing Crushed instead of Whole, and the
        // level completes 2.1 s later.
        Frames(0.6f);
        Assert.Equal(13, PlayerPrefs.GetInt("RockCount"));
        Assert.All(rocks, rock => Assert.True(!rock.transform.GetChild(0).gameObject.activeSelf && rock.transform.GetChild(1).gameObject.activeSelf));
        Frames(2.1f);
        Assert.True(GameManagerScript.Instance.LevelComplete.activeSelf);
    }

    [Fact]
    public void Level3Pipes()
    {
        LevelManager manager = City(3);
        PipeDestinationScript drop = All<PipeDestinationScript>(manager.Levels[2]).Single();

        foreach (PipeScript pipe in All<PipeScript>(manager.Levels[2]))
        {
            // Each pickup shows the pipe on the jack and the arrows, and raises the arm. The
            // picked pipe is gone a frame later. The drop hides the jack pipe and the arrows, and
            // shows the next stacked pipe as non-kinematic.
            Touch(pipe, Jeck);
            Hit(pipe, Forklift);
            Assert.True(drop.jeckPipe.activeSelf);
            Assert.All(drop.Arrows, arrow => Assert.True(arrow.activeSelf));
            Assert.Equal("JeckUp", Arm(Forklift).state);
            Frames(0.1f);
            Assert.False(pipe);
            Touch(drop, Jeck);
            Assert.False(drop.jeckPipe.activeSelf);
            Assert.All(drop.Arrows, arrow => Assert.False(arrow.activeSelf));
            GameObject stacked = drop.pipes[PipeDestinationScript.count - 1];
            Assert.True(stacked.activeSelf && !stacked.GetComponent<Rigidbody>().isKinematic);
        }
        Assert.Equal(6, PipeDestinationScript.count);
        Frames(2.1f);
        Assert.True(GameManagerScript.Instance.LevelComplete.activeSelf);
    }

    [Fact]
    public void Level4Soil()
    {
        LevelManager manager = City(4);
        DumbTruckScript truck = All<DumbTruckScript>(manager.Levels[3]).Single();
        GameObject load = truck.craneMud;

        // Touching the truck without a load adds no soil.
        Touch(truck, CraneFront);
        Assert.Equal(0, DumbTruckScript.count);
        foreach (MudScript mud in All<MudScript>(manager.Levels[3]))
        {
            // A touched mud pile hides and loads the crane within 1.1 s. Touching the truck then
            // unloads the crane and shows the soil piece for the new count.
            Touch(mud, CraneFront);
            Frames(1.1f);
            Assert.True(!mud.gameObject.activeSelf && load.activeSelf);
            Touch(truck, CraneFront);
            Assert.False(load.activeSelf);
            Assert.True(truck.soil[DumbTruckScript.count - 1].activeSelf);
        }
        Assert.Equal(truck.soil.Length, DumbTruckScript.count);
        Frames(2.1f);
        Assert.True(GameManagerScript.Instance.LevelComplete.activeSelf);
    }

    [Fact]
    public void Level5Containers()
    {
        LevelManager manager = City(5);
        ContainerScript[] containers = All<ContainerScript>(manager.Levels[4]);
        ContainerDestination drop = containers[0].stop.GetComponent<ContainerDestination>();

        // While the forklift holds the first container, touching the second does nothing, so it
        // still exists a frame later.
        Touch(containers[0], Jeck);
        Touch(containers[1], Jeck);
        Frames(0.1f);
        Assert.True(containers[1]);
        Touch(drop, Jeck);
        // The drop hides the jack's container and the drop point and shows stacked container 0.
        // Each later pickup shows the drop point again.
        Assert.True(!drop.jeckContainer.activeSelf && drop.containers[0].activeSelf && !drop.gameObject.activeSelf);
        foreach (ContainerScript container in containers.Skip(1))
        {
            Touch(container, Jeck);
            Assert.True(drop.jeckContainer.activeSelf && drop.gameObject.activeSelf);
            Assert.Equal("JeckUp", Arm(Forklift).state);
            Frames(0.1f);
            Assert.False(container);
            Touch(drop, Jeck);
            Assert.True(drop.containers[ContainerDestination.count - 1].activeSelf);
        }
        Assert.Equal(4, ContainerDestination.count);
        Frames(2.1f);
        Assert.True(GameManagerScript.Instance.LevelComplete.activeSelf);
    }
}
