using VallezaFramework;
using UnityEngine;

/// <summary>
/// Takes the BST model apart for DeviceSplit: one part at a time, 2 s apart, in the order that
/// NormalRunSceneComponent names them.
/// </summary>
public class DeviceSplitSceneComponent : SceneComponent
{
    private static readonly string[] Parts = { "BST_dr_a", "BST_dr_b", "BST_lg", "BST_nk_b", "BST_rk4", "BST_wk" };

    public override void StartComponent()
    {
    }

    /// <summary>
    /// Takes part `stage` off at once and each later part 2 s after the one before it.
    /// </summary>
    [AddListenerEvent]
    private void SetDeviceSplit(int stage)
    {
        DisplayEntity(false, Parts[stage]);
        AddTask("SetDeviceSplit", 2, Parts.Length - 1 - stage, action: () =>
        {
            DisplayEntity(false, Parts[++stage]);
        });
    }

    /// <summary>
    /// No further part goes; the parts already off stay off until DeviceSplitInit.
    /// </summary>
    [AddListenerEvent]
    private void StopDeviceSplit()
    {
        DeleteTask("SetDeviceSplit");
    }

    [AddListenerEvent]
    private void DeviceSplitInit()
    {
        DisplayEntity(true, Parts);
    }

    public override void EndComponent()
    {
    }
}
