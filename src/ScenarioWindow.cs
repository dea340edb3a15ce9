/*
 * Base of the scenario windows, each with one Return button. InitView binds that button's parts by
 * name once. Init wires its handlers on each show, and OnViewHide unwires them. An accepted
 * release, one made while focused or touching, plays the unpress sound, waits 245 ms, hides this
 * window and shows DeviceRun.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine.UI;

/// <summary>
/// A scenario window that DeviceRun opens (Leakage, Flooding, Liquid): one Return button back to
/// DeviceRun.
/// </summary>
public abstract class ScenarioWindow : BaseWindow
{
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    public override void Init()
    {
        // Subclasses add nothing, so every one binds a child named "Return" plus "ReturnSelect"
        // and "ReturnNoSelect".
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
    }

    protected override void InitView()
    {
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnNoSelect, "ReturnNoSelect");
    }

    protected override void InitListener()
    {
    }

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
        // A pointer release after focus has left the button is ignored, so it plays no sound and
        // causes no switch.
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));
        HideThisView();
        // The target is always DeviceRun, whichever subclass this is.
        ShowView(typeof(DeviceRun));
    }

    public override void OnViewHide()
    {
        base.OnViewHide();
        MRTKButtonListener.RemoveListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
    }
}
