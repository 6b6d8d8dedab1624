/*
 * Sets up the application values the game reads, registers a builder for each scene name and an
 * audio clip for every word id, then boots the Install scene. Run feeds it text commands, one per
 * line, until the input ends or a quit is requested. Execute splits a line into at most four
 * words. Commands that act on the game go through Deliver or the back key and then run one frame,
 * while show, pref and scene only print.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the Unity player's part: registers the scene builders and the word clips, loads Install,
/// and carries out the commands (taps, the back key, contacts, waiting) on the engine stand-in.
/// </summary>
public class Player
{
    /// <summary>
    /// The last word id, inclusive: clips 0 to 1004, 1005 in all, and the same bound goes to
    /// WordDataLoad in the lobby and the battle.
    /// </summary>
    public const int LastWordId = 1004;
    readonly TextWriter _out;

    public Player(string dataFolder, string serverFolder, RuntimePlatform platform, SystemLanguage language, TextWriter output)
    {
        _out = output;
        // The engine is reset before any setting, so each Player starts from fresh engine state.
        Engine.Reset();
        Engine.Out = output;
        Engine.ServerFolder = serverFolder;
        Application.platform = platform;
        Application.systemLanguage = language;
        Application.version = "1.0";
        Application.dataPath = Path.GetFullPath(dataFolder);
        // The host's folders: an iPhone app keeps its files in Documents, and the editor's project holds StreamingAssets.
        Application.persistentDataPath = platform == RuntimePlatform.IPhonePlayer ? Path.Combine(Application.dataPath, "Documents") : Application.dataPath;
        if (platform == RuntimePlatform.WindowsEditor) Directory.CreateDirectory(Path.Combine(Application.dataPath, "StreamingAssets"));

        Engine.Scenes["Install"] = InstallScene.Build;
        Engine.Scenes["Story"] = StoryScene.Build;
        Engine.Scenes["Intro"] = IntroScene.Build;
        Engine.Scenes["Main"] = MainScene.Build;
        // This scene name builds nothing, so loading it yields an empty scene.
        Engine.Scenes["GameDataSave"] = () => { };
        for (int i = 0; i <= LastWordId; i++)
            Resources.Register("WordAudio/WordAudio_" + i, new AudioClip("WordAudio_" + i));
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    public void Start() { Engine.Boot("Install"); }

    /// <summary>Reads commands until the input ends or the game quits.</summary>
    public void Run(TextReader input)
    {
        Start();
        string line;
        while (!Quit && (line = input.ReadLine()) != null) Execute(line);
    }

    /// <summary>Carries out one command line. A tap, a message, the back key or a contact is
    /// followed by one frame, in which the engine delivers it.</summary>
    public void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        // At most four words: the fourth keeps the rest of the line, so "send Obj Msg a b" passes
        // "a b" as one argument.
        string[] words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        string command = words[0];
        try
        {
            switch (command)
            {
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Deliver(words[1], go => go.SendMessage("OnClick"));
                    break;
                case "send":
                    // The argument is typed by Argument only when a fourth word is given;
                    // otherwise it is null.
                    object arg = words.Length > 3 ? Argument(words[3]) : null;
                    Deliver(words[1], go => go.SendMessage(words[2], arg));
                    break;
                case "back":
                    Engine.PressBack();
                    Engine.Frame();
                    break;
                case "trigger":
                    // The other object may be inactive, as Any falls back to all live objects; the
                    // first must be active for Deliver.
                    GameObject other = Any(words[2]);
                    if (other == null) { _out.WriteLine("No object " + words[2]); break; }
                    Deliver(words[1], go => Engine.Trigger(go, other));
                    break;
                case "show":
                    GameObject shown = Any(words[1]);
                    _out.WriteLine(shown == null ? "No object " + words[1] : Describe(shown));
                    break;
                case "pref":
                    // Values print escaped so that newlines stay on one line.
                    _out.WriteLine(words[1] + " = " + (PlayerPrefs.HasKey(words[1]) ? Escape(PlayerPrefs.Describe(words[1])) : "(none)"));
                    break;
                case "scene":
                    _out.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                    break;
                default:
                    _out.WriteLine("Unknown command: " + command);
                    break;
            }
        }
        catch (IndexOutOfRangeException)
        {
            // A command short of words, such as click alone, fails on words[1] and lands here.
            _out.WriteLine("Missing argument: " + line);
        }
    }

    void Deliver(string name, Action<GameObject> action)
    {
        // Only active objects are found here; the frame run after the action lets the engine
        // deliver it.
        GameObject go = GameObject.Find(name);
        if (go == null) { _out.WriteLine("No active object " + name); return; }
        action(go);
        Engine.Frame();
    }

    static object Argument(string text)
    {
        int i;
        float f;
        bool b;
        // Tried in order: "2" becomes int 2, "2.5" float 2.5, "true" a bool, and anything else
        // stays a string.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(text, out b)) return b;
        return text;
    }

    /// <summary>The active object of that name or path, else an inactive one.</summary>
    public static GameObject Any(string name)
    {
        // Find sees active objects and paths; failing that, the first live object with exactly
        // this name, active or not.
        return GameObject.Find(name) ?? Engine.Live().FirstOrDefault(g => g.name == name);
    }

    static string Escape(string s) { return s == null ? "" : s.Replace("\n", "\\n"); }

    public static string Describe(GameObject go)
    {
        // Component details are added only for components that are present; fill shows up to three
        // decimals, so 0.33333 prints as 0.333.
        string s = go.name + ": active=" + go.activeInHierarchy + " pos=" + go.transform.localPosition;
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) s += " label=\"" + Escape(label.text) + "\"";
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
            s += " sprite=" + sprite.spriteName + " width=" + sprite.width + " fill=" + sprite.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + " color=" + sprite.color;
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null) s += " sound=" + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : "");
        Animator animator = go.GetComponent<Animator>();
        if (animator != null) s += " animator=" + animator.state;
        SpringPosition spring = go.GetComponent<SpringPosition>();
        if (spring != null) s += " spring=" + spring.target + (spring.enabled ? " moving" : "");
        return s;
    }
}
