/*
 * Shows a window with only a return button and, while the window is open, drives a device split
 * through the shared deviceSplitSceneComponent. Init wires the return button like the other menu
 * windows, then resets the split and sets it to 0. OnViewHide removes those listeners, stops the
 * split and resets it again. Releasing Return while it still has focus or touch plays the unpress
 * sound, waits 245 ms and switches to PracticeMode.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class DeviceSplit : BaseWindow
{
    #region 基础

    private GameObject _return;          //返回
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    #endregion

    public override void Init()
    {
        #region 事件和监听
        // 返回
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnReturnEnter);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnReturnExit);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnReturnPressed);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.AddListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.AddListener(OnReturnRelease);
        #endregion
        
        
        // The reset runs first and the value 0 is set afterwards, so the window starts from split
        // 0 on a freshly reset component rather than from whatever state it was left in.
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.DeviceSplitInit();
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.SetDeviceSplit(0);
    }

    protected override void InitView()
    {
        #region UI绑定

        BindUi(ref _return, "Return");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnNoSelect, "ReturnNoSelect");

        #endregion
    }

    protected override void InitListener()
    {

    }


    #region ====事件处理====
    // ====事件处理====

    private void OnReturnEnter()
    {
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnNoSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnNoSelect);
    }

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        // This is the same focus-or-touch guard as in the other windows. A release after the
        // pointer or finger has left the button does nothing, not even play a sound.
        if(!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(PracticeMode));
    }

    private void OnReturnClick()
    {

    }
#endregion

public override void OnViewHide()
    {
        base.OnViewHide();
        
        
#region 事件和监听
// 返回
((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnReturnEnter);
((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnReturnExit);
((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnReturnPressed);
((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnReturnRelease);
_returnPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnReturnPressed);
_returnPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnReturnRelease);
#endregion

        // Stopping comes before the reset, so whatever the split component is running is ended
        // before its state is reinitialised. This matches the reset Init performs on entry.
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.StopDeviceSplit();
        ListenerFrameComponent.Instance.deviceSplitSceneComponent.DeviceSplitInit();
    }
}
