/*
 * Drives the model side of the normal-run view. On init it hides a set of model entities, shows an
 * effect entity and starts the feed blink, and each button click shows arrow and effect entities
 * in steps registered with AddTask. The last feed step turns on the steam highlight, the last
 * steam step turns on reflux, and the reflux sequence ends by turning reflux off, so the view
 * leads through feed, steam and reflux in that order. OnEnd reverses the init and every step.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using DG.Tweening;
using UnityEngine;

public class NormalRunSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
    }

    /// <summary>
    /// Turning steam and reflux off first hides both of their buttons and resets every blink;
    /// turning feed on afterwards leaves the feed button as the only process button showing.
    /// </summary>
    [AddListenerEvent]
    public async void OnInit()
    {
        DisplayEntity(false,"BST_dr_a","BST_dr_b","BST_lg","BST_nk_b","BST_rk4","BST_wk");
        DisplayEntity(true,"bst_effect");
            
        //禁用高亮
        ListenerFrameComponent.Instance.normalRun.SetSteamHighLightState(false);
        ListenerFrameComponent.Instance.normalRun.SetRefluxHighLightState(false);
        //启用供料高亮
        ListenerFrameComponent.Instance.normalRun.SetFeedHighLightState(true);
    }

    [AddListenerEvent]
    private async void OnFeedClick()
    {
        DisplayEntity(true ,"tx3-2", "jiantou-1-1 (1)");
        // Each task is registered under a fixed name that OnEnd deletes; only the last one,
        // OnFeedClick4, hands control on to the steam button.
        AddTask("OnFeedClick1", 1, 1, action: () =>
        {
            DisplayEntity(true , "tx1-7", "tx1-8", "tx1-9", "tx1-10", "tx1-11", "tx1-12", "tx1-13", "tx1-14", "tx1-15", "tx1-sh", "jiantou-1-2 (3)", "jiantou-1-2 (4)", "jiantou-1-2 (5)", "jiantou-1-2 (6)");
        });
        AddTask("OnFeedClick2", 2.5f, 1, action: () =>
        {
            DisplayEntity(true , "tx1-16");
        });
        AddTask("OnFeedClick3", 7, 1, action: () =>
        {
            DisplayEntity(true ,"tx3-3", "jiantou-1-1 (2)");
        });
        AddTask("OnFeedClick4", 8, 1, action: () =>
        {
            //启用蒸汽调试高亮
            ListenerFrameComponent.Instance.normalRun.SetSteamHighLightState(true);
        });
    }

    [AddListenerEvent]
    private async void OnSteamClick()
    {
        DisplayEntity(true ,"tx2-yw (2)", "jiantou-2-1 (3)");
        AddTask("OnSteamClick1", 1.5f, 1, action: () =>
        {
            DisplayEntity(true ,"jiantou-2-1 (1)", "tx2-yw");
        });
        AddTask("OnSteamClick2", 7, 1, action: () =>
        {
            DisplayEntity(true ,"tx2-yw (1)", "tx2-1", "jiantou-2-1 (2)");
        });
        // The steam blink is stopped here by SetRefluxHighLightState, which turns steam off as it
        // turns reflux on.
        AddTask("OnSteamClick3", 9, 1, action: () =>
        {
            //启用回流高亮
            ListenerFrameComponent.Instance.normalRun.SetRefluxHighLightState(true);
        });
    }

    [AddListenerEvent]
    private async void OnRefluxClick()
    {
        DisplayEntity(true ,"tx3-1", "jiantou-1-1");
        AddTask("OnRefluxClick1", 1, 1, action: () =>
        {
            DisplayEntity(true ,"tx1-1", "tx1-2", "tx1-3", "tx1-4", "tx1-5", "tx1-6", "jiantou-1-2 (2)", "jiantou-1-2 (1)", "jiantou-1-2");
        });
        // Turning reflux off also turns steam and feed off, so after this step no process button
        // blinks, and the reflux and steam buttons are hidden.
        AddTask("OnRefluxClick2", 2, 1, action: () =>
        {
            //禁用回流高亮
            ListenerFrameComponent.Instance.normalRun.SetRefluxHighLightState(false);
        });
    }
    public override void EndComponent()
    {
    }

    /// <summary>
    /// Shows the entities OnInit hid, hides the effect and every entity the three sequences can
    /// show, and deletes all nine task names, four for feed, three for steam and two for reflux.
    /// </summary>
    [AddListenerEvent]
    private void OnEnd()
    {
        DisplayEntity(true,"BST_dr_a","BST_dr_b","BST_lg","BST_nk_b","BST_rk4","BST_wk");
        DisplayEntity(false,"bst_effect");
        DisplayEntity(false ,"tx3-2", "jiantou-1-1 (1)");
        DisplayEntity(false , "tx1-7", "tx1-8", "tx1-9", "tx1-10", "tx1-11", "tx1-12", "tx1-13", "tx1-14", "tx1-15", "tx1-sh", "jiantou-1-2 (3)", "jiantou-1-2 (4)", "jiantou-1-2 (5)", "jiantou-1-2 (6)");

        DisplayEntity(false ,"tx1-16");
        DisplayEntity(false ,"tx3-3", "jiantou-1-1 (2)");
        DisplayEntity(false ,"tx2-yw (2)", "jiantou-2-1 (3)");
        DisplayEntity(false ,"jiantou-2-1 (1)", "tx2-yw");
        DisplayEntity(false ,"tx2-yw (1)", "tx2-1", "jiantou-2-1 (2)");

        DisplayEntity(false ,"tx3-1", "jiantou-1-1");
        DisplayEntity(false , "tx1-1", "tx1-2", "tx1-3", "tx1-4", "tx1-5", "tx1-6", "jiantou-1-2 (2)", "jiantou-1-2 (1)", "jiantou-1-2");
        DeleteTask("OnFeedClick1");
        DeleteTask("OnFeedClick2");
        DeleteTask("OnFeedClick3");
        DeleteTask("OnFeedClick4");
        DeleteTask("OnSteamClick1");
        DeleteTask("OnSteamClick2");
        DeleteTask("OnSteamClick3");

        DeleteTask("OnRefluxClick1");
        DeleteTask("OnRefluxClick2");
    }
}
