using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using VallezaFramework;
using Xunit;

// The stand-in's clock is static, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's placeholder scene, acts as the user through its commands and reads what the
/// scene shows and what the speaker plays.
/// </summary>
public abstract class SceneTest
{
    protected const string WholeModel = "BST_dr_a, BST_dr_b, BST_lg, BST_nk_b, BST_rk4, BST_wk";
    private readonly StringWriter _speaker = new StringWriter();
    private readonly GameObject _root;

    protected SceneTest()
    {
        Console.SetOut(_speaker);
        _root = PlaceholderScene.Load();
    }

    /// <summary>The names of the windows shown: one, where all is well.</summary>
    protected string Shown => string.Join(", ", _root.GetComponentsInChildren<BaseWindow>(false).Select(window => window.gameObject.name));

    protected string Model => PlaceholderScene.Describe(_root).Split(" | model: ")[1];

    protected void Do(params string[] commands)
    {
        // The release handlers are async void: they go on in the frame loop, not in xunit's context.
        SynchronizationContext.SetSynchronizationContext(null);
        foreach (var command in commands)
            PlaceholderScene.Act(_root, command);
    }

    /// <summary>Focus, air tap and the 250 ms that the 245 ms switch takes in 10 ms frames.</summary>
    protected void Click(string button) => Do("focus " + button, "press " + button, "wait 0.25");

    /// <summary>Whether the shown window's object of that name, else the scene's, is active in hierarchy.</summary>
    protected bool On(string name) =>
        PlaceholderScene.Shown(_root).GetComponentsInChildren<Transform>(true).Concat(_root.GetComponentsInChildren<Transform>(true))
            .First(t => t.gameObject.name == name).gameObject.activeInHierarchy;

    /// <summary>Runs game time from now on, checking that each object turns to isOn at its time and not before.</summary>
    protected void Timeline(bool isOn, params (float at, string name)[] changes)
    {
        var now = 0f;
        foreach (var (at, name) in changes)
        {
            if (at > now)
            {
                UnityHost.Run(at - now - 0.01f);
                Assert.True(On(name) != isOn, name + " before " + at);
                UnityHost.Run(0.01f);
                now = at;
            }
            Assert.True(On(name) == isOn, name + " at " + at);
        }
    }

    /// <summary>The clips played since the last call.</summary>
    protected string[] Sounds()
    {
        var played = _speaker.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        _speaker.GetStringBuilder().Clear();
        return played;
    }
}
