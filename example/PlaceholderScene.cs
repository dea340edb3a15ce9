// Stand-in for the Unity scene, which isn't written here: blank GameObjects named as the code looks
// them up, and blank clips for the button sounds. Act does MRTK's part, turning a typed command into
// the user's gesture; Describe tells what the scene shows. The tests use this scene too.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using VallezaFramework;

public static class PlaceholderScene
{
    /// <summary>
    /// The same names, in the same order, as DeviceSplitSceneComponent.Parts. DisplayEntity finds
    /// objects by name, so a name there with no object here is simply skipped.
    /// </summary>
    private static readonly string[] Parts = { "BST_dr_a", "BST_dr_b", "BST_lg", "BST_nk_b", "BST_rk4", "BST_wk" };

    /// <summary>
    /// The names "tx1-1" through "tx1-16" come first, then the listed names. Each becomes an
    /// inactive child of the inactive bst_effect.
    /// </summary>
    private static readonly string[] Effects = Enumerable.Range(1, 16).Select(i => "tx1-" + i).Concat(new[]
    {
        "tx1-sh", "tx2-1", "tx2-yw", "tx2-yw (1)", "tx2-yw (2)", "tx3-1", "tx3-2", "tx3-3",
        "jiantou-1-1", "jiantou-1-1 (1)", "jiantou-1-1 (2)", "jiantou-1-2", "jiantou-1-2 (1)", "jiantou-1-2 (2)",
        "jiantou-1-2 (3)", "jiantou-1-2 (4)", "jiantou-1-2 (5)", "jiantou-1-2 (6)",
        "jiantou-2-1 (1)", "jiantou-2-1 (2)", "jiantou-2-1 (3)",
    }).ToArray();

    /// <summary>
    /// Builds the scene and loads it through the stand-in, so that the start runs as Unity runs it.
    /// </summary>
    public static GameObject Load()
    {
        // Everything is built under this root before LoadScene, so that FrameworkLauncher.Awake
        // finds every window and scene component with GetComponentsInChildren.
        var root = new GameObject("Scene");
        root.AddComponent<FrameworkLauncher>();
        root.AddComponent<NormalRunSceneComponent>();
        // ButtonAudioSceneComponent plays through GetComponent<AudioSource> on its own object, so
        // the source must sit on the root too.
        root.AddComponent<AudioSource>();
        var buttonAudio = root.AddComponent<ButtonAudioSceneComponent>();
        // Clips of one sample. Only their names matter here, for example "play ButtonPress" when
        // PlayButtonPressAudio runs.
        buttonAudio.buttonPress = AudioClip.Create("ButtonPress", 1, 1, 44100, false);
        buttonAudio.buttonUnpress = AudioClip.Create("ButtonUnpress", 1, 1, 44100, false);
        root.AddComponent<DeviceSplitSceneComponent>();

        // Window makes only PracticeMode active, so it is the window the launcher shows first.
        // Each button name must be one that the window's BindUi looks up, or its First throws.
        Window<PracticeMode>(root, "DeviceRun", "DeviceSplit");
        Window<DeviceRun>(root, "NormalRun", "Leakage", "Flooding", "Liquid", "Return");
        var normalRun = Window<NormalRun>(root, "Return");
        // NormalRun's step buttons also get an inactive HighLight image.
        foreach (var step in new[] { "Feed", "Steam", "Reflux" })
            Button(normalRun, step, true);
        Window<DeviceSplit>(root, "Return");
        Window<Leakage>(root, "Return");
        Window<Flooding>(root, "Return");
        Window<Liquid>(root, "Return");

        // ActiveNames does not descend into inactive objects, so an effect is listed only while
        // both it and bst_effect are active.
        var model = Child(root, "Model", true);
        foreach (var part in Parts)
            Child(model, part, true);
        var bstEffect = Child(model, "bst_effect", false);
        foreach (var effect in Effects)
            Child(bstEffect, effect, false);

        UnityHost.LoadScene(root);
        return root;
    }

    /// <summary>
    /// One command of the user: focus, unfocus, press or touch NAME, a button of the window shown,
    /// or wait SECONDS of game time.
    /// </summary>
    public static void Act(GameObject root, string command)
    {
        // Splitting in at most two keeps a name with spaces whole: "press DeviceRun" gives
        // ["press", "DeviceRun"]. An empty line gives [""] and falls to the help text.
        var words = command.Trim().Split(' ', 2);
        var name = words.Length > 1 ? words[1] : "";
        // Only active objects of the shown window are searched, so a hidden button, or one in
        // another window, counts as missing.
        var button = Shown(root).GetComponentsInChildren<Interactable>(false).FirstOrDefault(b => b.gameObject.name == name);
        switch (words[0])
        {
            // The invariant culture makes "0.5" parse the same on every locale. A "wait" whose
            // number fails to parse matches no later case and prints the help text.
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                UnityHost.Run(seconds);
                break;
            // This null check has to precede the four cases below, which would otherwise
            // dereference a null button.
            case "focus" or "unfocus" or "press" or "touch" when button == null:
                Console.WriteLine("no button " + name);
                break;
            case "focus":
                button.HasFocus = true;
                break;
            case "unfocus":
                button.HasFocus = false;
                break;
            case "press":
                // Press and release come at once, as a pointer click. Without an earlier "focus
                // NAME", HasFocus and IsTouching are both false, so the press sound plays but the
                // window's release handler returns early.
                button.SetPress(true);
                button.SetPress(false);
                break;
            case "touch":
                // Touch raises the pressable button's events with IsTouching true, so the release
                // is accepted without focus.
                button.GetComponent<PressableButtonHoloLens2>().Touch();
                break;
            default:
                Console.WriteLine("commands: focus NAME, unfocus NAME, press NAME, touch NAME, wait SECONDS");
                break;
        }
    }

    /// <summary>
    /// The window shown, its objects that are active in hierarchy, and the model's.
    /// </summary>
    public static string Describe(GameObject root)
    {
        // Inactive objects are included, so Model is found even when hidden. First throws if no
        // Model exists.
        var model = root.GetComponentsInChildren<Transform>(true).First(t => t.gameObject.name == "Model").gameObject;
        var window = Shown(root).gameObject;
        return window.name + ": " + ActiveNames(window) + " | model: " + ActiveNames(model);
    }

    /// <summary>
    /// The first active window in scene order. First throws if none is active.
    /// </summary>
    public static BaseWindow Shown(GameObject root) => root.GetComponentsInChildren<BaseWindow>(false).First();

    /// <summary>
    /// The parent itself is left out, and nested objects follow their parents. PracticeMode at the
    /// start gives "DeviceRun, DeviceRunNoSelect, DeviceSplit, DeviceSplitNoSelect".
    /// </summary>
    private static string ActiveNames(GameObject parent) =>
        string.Join(", ", parent.GetComponentsInChildren<Transform>(false).Where(t => t != parent.transform).Select(t => t.gameObject.name));

    private static GameObject Window<T>(GameObject root, params string[] buttons) where T : BaseWindow, new()
    {
        // The object takes the type's name, which Describe prints. PracticeMode is the only window
        // created active.
        var window = Child(root, typeof(T).Name, typeof(T) == typeof(PracticeMode));
        window.AddComponent<T>();
        // Added by hand, because the windows' RequireComponent adds nothing here.
        window.AddComponent<BaseWindowGenerateScripts>();
        foreach (var button in buttons)
            Button(window, button, false);
        return window;
    }

    private static void Button(GameObject window, string name, bool highLight)
    {
        var button = Child(window, name, true);
        var interactable = button.AddComponent<Interactable>();
        // The order is fixed. MRTKButtonListener casts event 0 to the focus receiver and event 1
        // to the press receiver, so swapping them breaks the window's Init.
        interactable.InteractableEvents.Add(new InteractableEvent { Receiver = new InteractableOnFocusReceiver() });
        interactable.InteractableEvents.Add(new InteractableEvent { Receiver = new InteractableOnPressReceiver() });
        button.AddComponent<PressableButtonHoloLens2>();
        // Select starts hidden and NoSelect shown, matching the unfocused state that the focus
        // handlers swap between.
        Child(button, name + "Select", false).AddComponent<Image>();
        Child(button, name + "NoSelect", true).AddComponent<Image>();
        if (highLight)
            Child(button, name + "HighLight", false).AddComponent<Image>();
    }

    private static GameObject Child(GameObject parent, string name, bool active)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }
}
