// Does Unity's part for the game: loads the scene, runs the frames, turns typed commands into the
// head pose, gaze and trigger events the scripts handle, and reports what the player sees and hears.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds the state a command session carries between lines: whether the game has quit, and which
/// object the gaze rests on, so later gaze and click commands can send exit and click events to it.
/// </summary>
public class GameHost {
    /// <summary>
    /// One frame is a sixtieth of a second, so wait turns seconds into frames by dividing by this
    /// value: "wait 1" runs 60 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    public readonly GameScene scene = new GameScene();
    /// <summary>
    /// Set by the Application.quitting handler added in the constructor; wait stops running frames
    /// once it is true, and Program's read loop ends.
    /// </summary>
    public bool hasQuit;
    /// <summary>
    /// The object last gazed at. It may have left Engine.objects since, so gaze and click check
    /// that it is still listed before firing events on it.
    /// </summary>
    GameObject gazed;

    public GameHost() {
        // The handler is added before the scene loads and the first frame runs, so a quit during
        // those steps is also recorded.
        Application.quitting += () => hasQuit = true;
        Engine.LoadScene(0);
        Engine.RunFrame(FrameTime);
    }

    public static GameObject Find(string name) {
        // Returns the first object with exactly that name, or null; where a name repeats,
        // whichever comes first in Engine.objects wins.
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Looked up by name on every use rather than stored, so it always names the current object
    /// called Player, or null if there is none.
    /// </summary>
    static GameObject player { get { return Find("Player"); } }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public string Run(string line) {
        // Splits on spaces and tabs and drops empty entries, so "  wait   2" gives the words wait
        // and 2, and a blank line gives no words and an empty reply.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return "";
        }
        // Only ArgumentException becomes an error reply; number and named throw it for bad input,
        // and any other exception passes on to the caller.
        try {
            switch (words[0]) {
                case "wait": return wait(number(words, 1));
                case "look": return look(number(words, 1), number(words, 2));
                case "gaze": return gaze(words.Length > 1 ? words[1] : null);
                case "click": return click();
                case "enter": return trigger(words, "OnTriggerEnter");
                case "exit": return trigger(words, "OnTriggerExit");
                case "key":
                    if (words.Length < 2 || words[1] != "escape") {
                        return "error: the only key is escape";
                    }
                    Engine.PressKey(KeyCode.Escape);
                    return "escape is down in the next frame";
                // With a name, show describes that one object; without one, it summarises the
                // player's view.
                case "show": return words.Length > 1 ? showObject(words[1]) : show();
                default: return "error: unknown command " + words[0];
            }
        } catch (ArgumentException e) {
            return "error: " + e.Message;
        }
    }

    static float number(string[] words, int i) {
        float f;
        // Parses with the invariant culture, so "0.5" reads the same under any locale; a missing
        // word or text such as "abc" throws, which Run reports as "error: wait needs a number".
        if (words.Length <= i || !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
            throw new ArgumentException(words[0] + " needs a number");
        }
        return f;
    }

    static GameObject named(string name) {
        GameObject o = Find(name);
        if (o == null) {
            throw new ArgumentException("no object named " + name);
        }
        return o;
    }

    string wait(float seconds) {
        // Rounds to the nearest whole frame: 0.5 s is 30 frames, and 0.005 s rounds to 0, so no
        // frame runs but the reply still gives the seconds asked for.
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames && !hasQuit; i++) {
            Engine.RunFrame(FrameTime);
        }
        // The format prints at most two decimals, so 1.5 prints as "waited 1.5 s".
        return hasQuit ? "the game quit" : string.Format(CultureInfo.InvariantCulture, "waited {0:0.##} s", seconds);
    }

    /// <summary>The head pose, relative to GvrHead.target when it has one.</summary>
    string look(float pitch, float yaw) {
        GvrHead head = player.GetComponent<GvrHead>();
        if (!head.trackRotation) {
            return "error: head tracking is off";
        }
        // The pose is composed after the target's rotation, so pitch and yaw turn about the
        // target's own axes; with no target they are world angles.
        Quaternion basis = head.target != null ? head.target.rotation : Quaternion.identity;
        player.transform.rotation = basis * Quaternion.Euler(pitch, yaw, 0);
        return "looking at pitch " + pitch + ", yaw " + yaw;
    }

    /// <summary>
    /// An object takes gaze only while it is active in the hierarchy and has both an enabled
    /// Collider and an enabled EventTrigger; gaze and click both apply this test.
    /// </summary>
    static bool pointable(GameObject o) {
        Collider c = o.GetComponent<Collider>();
        EventTrigger t = o.GetComponent<EventTrigger>();
        return o.activeInHierarchy && c != null && c.enabled && t != null && t.enabled;
    }

    /// <summary>
    /// Unlike pointable, this does not check the collider, so an exit still reaches an object whose
    /// collider went off while it was gazed at.
    /// </summary>
    static void fire(GameObject o, EventTriggerType type) {
        EventTrigger t = o.GetComponent<EventTrigger>();
        if (t == null || !t.enabled || !o.activeInHierarchy) {
            return;
        }
        // ToList copies the matching entries before any callback runs, so a callback that changes
        // the trigger list does not disturb the loop; entries with a null callback are skipped.
        foreach (EventTrigger.Entry e in t.triggers.Where(e => e.eventID == type && e.callback != null).ToList()) {
            e.callback();
        }
    }

    string gaze(string name) {
        // An unknown name throws here, before any event fires, so the current gaze stays as it
        // was.
        GameObject target = name == null ? null : named(name);
        // A target that can't be pointed at is rejected before the old target gets its exit, which
        // leaves the gaze unchanged.
        if (target != null && !pointable(target)) {
            return "error: " + name + " can't be pointed at now";
        }
        // The old target's exit fires before the new target's enter, even when both are the same
        // object, so gazing again at it sends exit then enter.
        if (gazed != null && Engine.objects.Contains(gazed)) {
            fire(gazed, EventTriggerType.PointerExit);
        }
        gazed = target;
        if (target == null) {
            return "gazing at nothing";
        }
        fire(target, EventTriggerType.PointerEnter);
        return "gazing at " + name;
    }

    string click() {
        // Frames may have run since the gaze, so the object must still be listed and still pass
        // pointable at the moment of the click.
        if (gazed == null || !Engine.objects.Contains(gazed) || !pointable(gazed)) {
            return "error: nothing clickable is gazed at";
        }
        fire(gazed, EventTriggerType.PointerClick);
        // A click callback may quit the game, so hasQuit is read after firing, and the reply says
        // so.
        return "clicked " + gazed.name + (hasQuit ? "; the game quit" : "");
    }

    /// <summary>The player's collider enters or leaves that trigger.</summary>
    string trigger(string[] words, string message) {
        if (words.Length < 2) {
            return "error: " + words[0] + " needs an object";
        }
        GameObject o = named(words[1]);
        Collider c = o.GetComponent<Collider>();
        // Only the collider is checked here; whether any script handles the message is not.
        if (!o.activeInHierarchy || c == null || !c.enabled) {
            return "error: " + words[1] + " is not an active trigger";
        }
        // The player's Collider is passed as the message argument, which is how scripts such as
        // doorStop receive it as other and check its tag.
        o.SendMessage(message, player.GetComponent<Collider>());
        // The past tense is built by appending "ed": enter gives "entered", exit gives "exited".
        return words[0] + "ed " + words[1];
    }

    static string alpha(GameObject o) {
        // Prints the alpha of the material's _Color with two decimals; show calls it only for
        // objects that have a Renderer.
        return o.GetComponent<Renderer>().material.GetColor("_Color").a.ToString("0.00", CultureInfo.InvariantCulture);
    }

    string show() {
        GameObject p = player;
        // The player camera's culling mask decides which layers count as seen: an object's layer n
        // is kept when bit 1 << n is set, so layer 5 is bit 32.
        int mask = p.GetComponent<Camera>().cullingMask;
        // An object is listed only if it is active, has a Renderer, sits on a layer in the mask
        // and has alpha above zero, so a fully transparent object is left out.
        IEnumerable<string> seen = Engine.objects
            .Where(o => o.activeInHierarchy && o.GetComponent<Renderer>() != null && (mask & (1 << o.layer)) != 0 && o.GetComponent<Renderer>().material.GetColor("_Color").a > 0)
            .Select(o => string.Format("{0} (alpha {1}, scale {2})", o.name, alpha(o), o.transform.localScale));
        CardboardMove move = p.GetComponent<CardboardMove>();
        Vector3 angles = p.transform.rotation.eulerAngles;
        StringBuilder s = new StringBuilder();
        s.AppendLine("sees: " + string.Join(", ", seen));
        s.AppendLine(string.Format("player: at {0}, facing pitch {1:0} yaw {2:0}, autoWalk {3}, menuDraw {4}, shake {5}, controller {6}",
            p.transform.position, angles.x, angles.y, move.autoWalk, move.menuDraw, move.shake, p.GetComponent<CharacterController>().enabled));
        // Lists every AudioSource that is playing, by its object's name, however far away it is
        // and whatever its mixer volume.
        s.AppendLine("sounds: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name)));
        s.AppendLine("mixer: " + string.Join(", ", GameScene.mixerParameters.Select(n => { float v; scene.mixer.GetFloat(n, out v); return n + " " + v.ToString("0.0", CultureInfo.InvariantCulture); })));
        // FPSText is a TextMesh on the player; the line shows whatever text was last written to
        // it.
        s.Append("fps: " + Find("FPSText").GetComponent<TextMesh>().text);
        return s.ToString();
    }

    static string onOff(bool b) { return b ? "on" : "off"; }

    static string showObject(string name) {
        GameObject o = named(name);
        StringBuilder s = new StringBuilder();
        s.AppendFormat("{0}: active {1}, at {2}, rotation {3}, scale {4}", name, onOff(o.activeInHierarchy), o.transform.position, o.transform.rotation.eulerAngles, o.transform.localScale);
        Renderer r = o.GetComponent<Renderer>();
        if (r != null) {
            Material m = r.material;
            s.AppendFormat("\n  colour {0}, emission {1}, texture {2}, emission map {3}", m.GetColor("_Color"), m.GetColor("_EmissionColor"),
                m.GetTexture("_MainTex") == null ? "none" : m.GetTexture("_MainTex").name, m.GetTexture("_EmissionMap") == null ? "none" : m.GetTexture("_EmissionMap").name);
        }
        Collider c = o.GetComponent<Collider>();
        if (c != null) {
            s.Append("\n  collider " + onOff(c.enabled));
        }
        // Including inactive children and then keeping only components on this object itself lists
        // disabled behaviours too, each with its on or off state.
        IEnumerable<Behaviour> scripts = o.GetComponentsInChildren<Behaviour>(true).Where(b => b.gameObject == o);
        s.Append("\n  behaviours: " + string.Join(", ", scripts.Select(b => b.GetType().Name + " " + onOff(b.enabled))));
        Light l = o.GetComponent<Light>();
        if (l != null) {
            s.AppendFormat(CultureInfo.InvariantCulture, "\n  light {0}, intensity {1:0.00}", onOff(l.enabled), l.intensity);
        }
        Animator a = o.GetComponent<Animator>();
        if (a != null) {
            // Only the Animator bool named open is reported.
            s.Append("\n  animator open " + a.GetBool("open"));
        }
        return s.ToString();
    }
}
