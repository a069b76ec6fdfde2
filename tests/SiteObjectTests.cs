/*
 * Builds props from the site on bare GameObjects, attaches the component under test, then drives
 * it through Play's Touch, Hit and Send and frame stepping. Most tests first load City_Scene
 * through City, so that GameManagerScript.Instance, the car, the camera and LevelManager's
 * vehicles exist. Results are read from the GameOver or LevelComplete panels, the car's brake and
 * handbrake, or which point objects are active. Effects alone skips loading and steps single
 * frames with Host.Frame.
 */
using UnityEngine;
using Xunit;

// The site's props, each built beside City_Scene as a level would hold it.
public class SiteObjectTests : Play
{
    static GameObject GameOver => GameManagerScript.Instance.GameOver;
    static GameObject LevelComplete => GameManagerScript.Instance.LevelComplete;

    /// <summary>
    /// A stop point has a box collider to receive trigger messages and one child, Marker, whose
    /// activity Marked reads.
    /// </summary>
    static GameObject Point(string name, bool active = true)
    {
        GameObject point = new GameObject(name);
        point.AddComponent<BoxCollider>();
        new GameObject("Marker").transform.parent = point.transform;
        point.SetActive(active);
        return point;
    }

    static bool Marked(GameObject point) => point.transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void Hazards()
    {
        City(1);
        Barrels barrel = new GameObject("Barrel").AddComponent<Barrels>();
        vehicleScript vehicle = new GameObject("Vehicle").AddComponent<vehicleScript>();
        // The first BoxCollider found stands in as ground, an object that is neither the crane nor
        // an obstacle.
        GameObject ground = Find<BoxCollider>().gameObject;

        Hit(barrel, Crane);
        Touch(vehicle, ground);
        Frames(1.1f);
        // Neither the crane hitting the barrel nor the vehicle touching ground ends the game, even
        // after 1.1 s.
        Assert.False(GameOver.activeSelf);
        Hit(barrel, ground);
        Frames(0.5f);
        // The second hit comes 0.5 s after the first. Game over is still off 0.9 s after the first
        // hit and is on by 1.1 s.
        Hit(barrel, ground);
        Frames(0.4f);
        Assert.False(GameOver.activeSelf);
        Frames(0.2f);
        Assert.True(GameOver.activeSelf);
        // The rewarded video path hides the game over panel again within one second.
        GameManagerScript.Instance.ShowRewardedVideoAds();
        Frames(1);
        Assert.False(GameOver.activeSelf);

        City(1);
        vehicle = new GameObject("Vehicle").AddComponent<vehicleScript>();
        GameObject obstacle = Point("Obstacle");
        // Layer 8 makes the touch end the game at once, without any frames.
        obstacle.layer = 8;
        Touch(vehicle, obstacle);
        Assert.True(GameOver.activeSelf);
    }

    [Fact]
    public void Stops()
    {
        City(1);
        RCCCarControllerV2 car = RCCCarControllerV2.Instance;
        GameObject luggage = Point("Luggage", false), pickupPoint = Point("P1S"), dropPoint = Point("P1D", false);
        OnLoadOffLoad pickup = pickupPoint.AddComponent<OnLoadOffLoad>(), drop = dropPoint.AddComponent<OnLoadOffLoad>();
        foreach (OnLoadOffLoad stop in new[] { pickup, drop })
        {
            stop.luggage = luggage;
            stop.P1S = pickupPoint;
            stop.P1D = dropPoint;
        }
        pickup.StartingPoint = true;
        Frames(0.1f);

        car.speed = 5;
        // Entering at speed 5 brakes with full handbrake and holds back the luggage.
        Touch(pickup, car.gameObject);
        Send(pickup, "OnTriggerStay", car.gameObject);
        Assert.True(car.Brake && car.handbrakeInput == 1 && !luggage.activeSelf);
        // At speed 1, staying loads the luggage, opens the drop point and hides the pickup marker.
        car.speed = 1;
        Send(pickup, "OnTriggerStay", car.gameObject);
        Assert.True(luggage.activeSelf && dropPoint.activeSelf && !Marked(pickupPoint));
        Frames(0.2f);
        Send(pickup, "OnTriggerStay", car.gameObject);
        // After 0.2 s a further stay releases the brake, and leaving clears the handbrake on the
        // next frame.
        Assert.False(car.Brake);
        Send(pickup, "OnTriggerExit", car.gameObject);
        Frames(0.1f);
        Assert.Equal(0, car.handbrakeInput);

        // A non-car object touching the drop neither brakes nor sets BusIsOnStop.
        Touch(drop, Point("Traffic"));
        Assert.False(car.Brake || OnLoadOffLoad.BusIsOnStop);
        Touch(drop, car.gameObject);
        Send(drop, "OnTriggerStay", car.gameObject);
        // Unloading at the drop hides the luggage, shows LevelComplete and sets the time scale to
        // zero.
        Assert.True(!luggage.activeSelf && LevelComplete.activeSelf && Time.timeScale == 0);
    }

    [Fact]
    public void StopsInTwoRounds()
    {
        City(1);
        RCCCarControllerV2 car = RCCCarControllerV2.Instance;
        GameObject luggage = Point("Luggage", false);
        // The points run in order: first pickup, first drop, second pickup, second drop. Only the
        // first starts active.
        GameObject[] points = { Point("P1S"), Point("P1D", false), Point("P2S", false), Point("P2D", false) };
        LevelTenScript[] stops = new LevelTenScript[4];
        for (int i = 0; i < 4; i++)
        {
            stops[i] = points[i].AddComponent<LevelTenScript>();
            stops[i].luggage = luggage;
            (stops[i].P1S, stops[i].P1D, stops[i].P2S, stops[i].P2D) = (points[0], points[1], points[2], points[3]);
            // Even indexes are pickups. Every stop knows all four points, and levelComplete is set
            // only on the last drop.
            stops[i].StartingPoint = i % 2 == 0;
        }
        stops[0].startpoint1 = true;
        stops[3].levelComplete = true;

        void Visit(LevelTenScript stop)
        {
            Touch(stop, car.gameObject);
            Assert.True(car.Brake);
            Send(stop, "OnTriggerStay", car.gameObject);
            Frames(0.2f);
        }

        // After each visit the next point opens and the visited marker hides, while the point two
        // back is switched off. The luggage toggles between pickups and drops, and only the final
        // drop shows LevelComplete.
        Visit(stops[0]);
        Assert.True(luggage.activeSelf && points[1].activeSelf && !Marked(points[0]) && !car.Brake);
        Visit(stops[1]);
        Assert.True(!luggage.activeSelf && points[2].activeSelf && !points[0].activeSelf && !Marked(points[1]));
        Assert.False(LevelComplete.activeSelf);
        Visit(stops[2]);
        Assert.True(luggage.activeSelf && points[3].activeSelf && !points[1].activeSelf && !Marked(points[2]));
        Visit(stops[3]);
        Assert.True(!luggage.activeSelf && LevelComplete.activeSelf);
    }

    /// <summary>
    /// The clips are only handed back to the caller and are not added to the Animation, so a test
    /// can read which clip the component assigned.
    /// </summary>
    static Animation Gate(string name, out AnimationClip open, out AnimationClip close)
    {
        open = new AnimationClip { name = "Open" };
        close = new AnimationClip { name = "Close" };
        return new GameObject(name).AddComponent<Animation>();
    }

    [Fact]
    public void Gates()
    {
        City(1);
        Animation barrierGate = Gate("Barrier", out AnimationClip open, out AnimationClip close);
        Barreier barrier = barrierGate.gameObject.AddComponent<Barreier>();
        barrier.barrierAnimation = new[] { open, close };

        // Ground entering the trigger leaves the gate idle, while the crane starts the Open clip.
        Touch(barrier, Find<BoxCollider>().gameObject);
        Assert.Null(barrierGate.clip);
        Touch(barrier, Crane);
        Assert.Same(open, barrierGate.clip);
        Assert.True(barrierGate.isPlaying);
        Send(barrier, "OnTriggerExit", Crane);
        // The Close clip follows the crane's exit after between 6.9 and 7.1 s.
        Frames(6.9f);
        Assert.Same(open, barrierGate.clip);
        Frames(0.2f);
        Assert.Same(close, barrierGate.clip);

        Animation fenceGate = Gate("Fence", out open, out close);
        FenceAnimation fence = fenceGate.gameObject.AddComponent<FenceAnimation>();
        fence.fenceAnimation = new[] { open, close };
        // The fence switches clips on direct calls, with no trigger needed.
        fence.OpenAnimation();
        Assert.Same(open, fenceGate.clip);
        fence.CloseAnimation();
        Assert.Same(close, fenceGate.clip);
        Assert.True(fenceGate.isPlaying);
    }

    [Fact]
    public void MapArrow()
    {
        LevelManager manager = City(3);
        ArrowDirection arrow = Find<ArrowDirection>();

        // In level 3 the arrow follows Vehicles[1] at height 50 and copies only its yaw, dropping
        // the 10 degree pitch.
        manager.Vehicles[1].transform.position = new Vector3(3, 1, 7);
        manager.Vehicles[1].transform.eulerAngles = new Vector3(10, 90, 0);
        Frames(0.1f);
        Assert.Equal(new Vector3(3, 50, 7), arrow.transform.position);
        Assert.Equal(new Vector3(0, 90, 0), arrow.transform.eulerAngles);
        Crane.transform.position = new Vector3(-5, 0, 2);
        // Pointing the camera's playerCar at the crane moves the arrow over to it.
        Find<RCCCarCamera>().playerCar = Crane.transform;
        Frames(0.1f);
        Assert.Equal(new Vector3(-5, 50, 2), arrow.transform.position);
    }

    [Fact]
    public void Effects()
    {
        KunaiRotation kunai = new GameObject("Kunai").AddComponent<KunaiRotation>();
        (kunai.xSpeed, kunai.zSpeed) = (90, 30);
        GameObject tyre = new GameObject("Tyre");
        tyre.transform.eulerAngles = new Vector3(0, 0, 40);
        TyreRotation cover = new GameObject("Cover").AddComponent<TyreRotation>();
        cover.Tyre = tyre;
        Host.Frame(0.5f);
        // Half a second at 90 and 30 degrees per second gives 45 and 15, and the cover copies the
        // tyre's 40 degree roll.
        Assert.Equal(new Vector3(45, 0, 15), kunai.transform.eulerAngles);
        Assert.Equal(tyre.transform.eulerAngles, cover.transform.eulerAngles);

        Light flash = new GameObject("Flash").AddComponent<Light>();
        flash.gameObject.AddComponent<lightScript>();
        Light glow = new GameObject("Glow").AddComponent<Light>();
        glow.gameObject.AddComponent<lightScriptLong>();
        Host.Frame(0.1f);
        // After one 0.1 s frame the flash reads 7 − 0.1 × 49 × 0.36 = 5.236 and the glow reads 5 −
        // 0.1 × 25 × 0.18 = 4.55.
        Assert.Equal(7 - 0.1f * 49 * 0.36f, flash.intensity, 4);
        Assert.Equal(5 - 0.1f * 25 * 0.18f, glow.intensity, 4);
        for (int frame = 0; frame < 30; frame++) Host.Frame(0.01f);
        // Unity's bool conversion is false for destroyed objects. The flash is gone by 0.4 s in
        // total while the glow lasts, and the glow is gone by 1.12 s.
        Assert.False(flash);
        Assert.True(glow);
        for (int frame = 0; frame < 72; frame++) Host.Frame(0.01f);
        Assert.False(glow);
    }
}
