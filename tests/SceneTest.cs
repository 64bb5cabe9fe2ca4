/*
 * Serves as the base class for the scene tests. Its constructor sends console output to a buffer,
 * resets Host and starts Scene before any test body runs. Helpers find scene objects by name, read
 * their components and sprites, and read the private static ad fields of MenuManager by
 * reflection. run passes command strings to Commands one at a time, in order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// the engine stand-in is static: one test at a time, each on a fresh scene
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts on a fresh scene of the example's, driven by its commands
public abstract class SceneTest
{
    /// <summary>
    /// Collects everything written to Console during one test, because the constructor redirects
    /// output here.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        Host.reset();
        Scene.start();
    }

    // active or not
    protected static GameObject obj(string name) { return Host.scene.Find(g => g.name == name); }
    /// <summary>
    /// Matches on a name prefix, so clones named like "Barrier(Clone)" are found.
    /// </summary>
    protected static List<GameObject> named(string prefix) { return Host.scene.FindAll(g => g.name.StartsWith(prefix)); }
    protected static MenuScreen screen(string name) { return obj(name).GetComponent<MenuScreen>(); }
    protected static Movement movement { get { return Scene.player.GetComponent<Movement>(); } }
    protected static Rigidbody2D body { get { return Scene.player.GetComponent<Rigidbody2D>(); } }
    protected static Sprite shown(GameObject g) { return g.GetComponent<SpriteRenderer>().sprite; }
    protected static string[] digits(string name) { return obj(name).transform.children.Select(t => t.name).ToArray(); }
    /// <summary>
    /// Lists the clip of every AudioSource on the SoundManager object.
    /// </summary>
    protected static List<AudioClip> played() { return SoundManager.Instance.gameObject.components.OfType<AudioSource>().Select(s => s.clip).ToList(); }
    protected static BannerView banner { get { return menuStatic<BannerView>("bannerView"); } }
    protected static InterstitialAd interstitial { get { return menuStatic<InterstitialAd>("interstitial"); } }
    protected static ProgressBar bar { get { return obj("ComboBar").GetComponent<ProgressBar>(); } }

    static T menuStatic<T>(string field)
    {
        // Reflection reaches MenuManager's non-public static fields, which the ad tests check for
        // null or state.
        return (T)typeof(MenuManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    protected static void run(params string[] commands) { foreach (string c in commands) Commands.run(c); }
}
