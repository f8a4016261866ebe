using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of host's game, as `dotnet run --project host` starts it.</summary>
public class Play {
    public readonly GameHost host;

    public Play() {
        // A new process starts with the full intro; earlier tests may have left it off.
        typeof(generalScript).GetField("loadEntireScene", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        host = new GameHost();
    }

    public string Do(params string[] commands) {
        return string.Join("\n", commands.Select(host.Run));
    }

    public static GameObject Find(string name) { return GameHost.Find(name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static float Alpha(string name) { return Get<Renderer>(name).material.GetColor("_Color").a; }
    public static bool Playing(string name) { return Get<AudioSource>(name).isPlaying; }
    public static Transform Player { get { return Find("Player").transform; } }
    public static CardboardMove Move { get { return Get<CardboardMove>("Player"); } }

    public float Mixer(string parameter) {
        float value;
        host.scene.mixer.GetFloat(parameter, out value);
        return value;
    }

    public Play ToMenu() { Do("wait 14.6"); return this; }

    public Play StartGame() {
        ToMenu().Do("gaze startButton", "click", "wait 4.2");
        return this;
    }

    /// <summary>From the game, back to the menu by the return button.</summary>
    public Play ReturnToMenu() {
        Do("look 80 0", "wait 1.1", "gaze ReturnToMenuButton", "click", "wait 4.2");
        return this;
    }
}
