// The host, as Unity's player: loads "MainMenu" first, then plays level 1 as a player would and
// prints what the screen shows at each step.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Program: Each frame is 0.1 s, and the frame count is seconds × 10 rounded. Play(0.2f) runs 2
/// frames and Play(2) runs 20. Rounding stops a float product such as 0.2f × 10, a little above 2,
/// from adding a third frame.
/// </summary>
public static class Program
{
    // Frames of 0.1 s for the given time.
    public static void Play(float seconds)
    {
        for (int frame = 0; frame < System.MathF.Round(seconds * 10); frame++) Host.Frame(0.1f);
    }

    /// <summary>
    /// Returns the first enabled component of type T on an active object, in scene order, or null
    /// if there is none.
    /// </summary>
    static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    static void Show(string step, params (string what, object value)[] screen)
    {
        System.Console.WriteLine("== " + step);
        foreach (var (what, value) in screen) System.Console.WriteLine("   " + what + ": " + value);
    }

    public static void Main()
    {
        Host.BuildScene = Scenes.Build;
        // LoadScene only records the name. The host builds the scene at the end of the next frame,
        // so the first Play frame builds MainMenu and the second runs its Start.
        SceneManager.LoadScene("MainMenu");
        Play(0.2f);
        MainMenuScript menu = Find<MainMenuScript>();
        Show("Main menu", ("main panel", menu.MainMenuPanel.activeSelf), ("volume", menu.Music.value));

        menu.Play();
        Play(0.1f);
        Show("Play", ("level panel", menu.LevelPanel.activeSelf), ("level 1 unlocked", menu.LevelPanel.transform.GetChild(0).GetComponent<Button>().enabled),
            ("level 2 unlocked", menu.LevelPanel.transform.GetChild(1).GetComponent<Button>().enabled));

        menu.StartLevelNo(1);
        Play(0.1f);
        Show("Level 1 button", ("loading panel", menu.loadingPanel.activeSelf));
        Play(2);
        Show("Loaded", ("scene", SceneManager.GetActiveScene().name));

        LevelManager level = Find<LevelManager>();
        Play(5);
        Show("City_Scene", ("mission", level.nText.GetComponent<Text>().text), ("timer", Find<Timer>().CounterText.text));

        GameObject crane = level.Vehicles[0];
        Collider craneFront = crane.transform.GetChild(1).GetComponent<Collider>();
        Collider ground = Find<BoxCollider>(); // the scene's first collider
        for (int i = 0; i < level.Levels[0].transform.childCount; i++)
        {
            Transform brick = level.Levels[0].transform.GetChild(i);
            // No physics runs here, so each brick gets three events by hand, in the order
            // Level1Walls also uses: the crane-front trigger, a crane collision at the brick's
            // position, then the ground trigger.
            brick.gameObject.SendMessage("OnTriggerEnter", craneFront);
            brick.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = crane, contacts = new[] { new ContactPoint { point = brick.position } } });
            brick.gameObject.SendMessage("OnTriggerEnter", ground);
        }
        // Level1Walls counts the bricks after 3.1 s and sees the level-complete panel 2.1 s later,
        // so 6 s covers both.
        Play(6);
        GameManagerScript game = Find<GameManagerScript>();
        Show("Walls knocked down", ("bricks counted", PlayerPrefs.GetInt("BrickCount")), ("level complete panel", game.LevelComplete.activeSelf));

        game.Next();
        Play(0.2f);
        // Next loads MainMenu, which removes the old objects, so the menu has to be found again.
        menu = Find<MainMenuScript>();
        Show("Next", ("scene", SceneManager.GetActiveScene().name), ("level panel", menu.LevelPanel.activeSelf),
            ("level 2 unlocked", menu.LevelPanel.transform.GetChild(1).GetComponent<Button>().enabled));
    }
}
