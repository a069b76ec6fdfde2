/*
 * Serves as the base class for the tests. Its constructor resets shared static state and captures
 * console output, and its helpers step frames, load scenes, find components and deliver trigger
 * and collision messages. Tests run one at a time because PlayerPrefs, the static menu flag and
 * the redirected console are shared across all of them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install would, and plays through the scenes that example/ builds.
public abstract class Play
{
    /// <summary>
    /// This is the prefix of the console line that Shown counts, one line per interstitial.
    /// </summary>
    protected const string Interstitial = "AdMob interstitial shown";
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// LevelPanelOn is static, so without this reset one test's value would carry into the next.
    /// </summary>
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Advertisement.isInitialized = false;
        MainMenuScript.LevelPanelOn = false;
        Host.BuildScene = Scenes.Build;
        Load(""); // an empty scene: nothing left from the test before
        // The console is redirected after the empty scene loads, so Printed and Shown see only
        // what happens from here on in this test.
        System.Console.SetOut(output);
    }

    protected static void Frames(float seconds) => Program.Play(seconds);

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Each load runs 0.2 s of frames before returning, so the caller can look for the new
        // scene's objects straight away.
        Frames(0.2f);
    }

    protected static LevelManager City(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Load("City_Scene");
        return Find<LevelManager>();
    }

    protected static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    protected static GameObject Crane => Find<LevelManager>().Vehicles[0];

    /// <summary>
    /// Only direct children are searched, and a child without T is dropped by Unity's bool
    /// conversion of a missing component.
    /// </summary>
    protected static T[] All<T>(GameObject parent) where T : Component =>
        Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).GetComponent<T>()).Where(c => c).ToArray();

    /// <summary>
    /// Throws if no direct child has the name, since First needs a match.
    /// </summary>
    protected static GameObject Child(GameObject parent, string name) =>
        Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).First(go => go.name == name);

    /// <summary>
    /// The message carries other's Collider as its argument, the form trigger handlers take.
    /// </summary>
    protected static void Send(Component target, string message, GameObject other) => target.gameObject.SendMessage(message, other.GetComponent<Collider>());

    protected static void Touch(Component target, GameObject other) => Send(target, "OnTriggerEnter", other);

    /// <summary>
    /// The Collision carries one default contact point, so a handler reading contacts[0] finds an
    /// entry.
    /// </summary>
    protected static void Hit(Component target, GameObject other) =>
        target.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint() } });

    /// <summary>
    /// Counts the lines that begin with the given text, so each printed ad message counts once.
    /// </summary>
    protected int Shown(string ad) => output.ToString().Split('\n').Count(line => line.StartsWith(ad));

    protected string Printed => output.ToString();
}
