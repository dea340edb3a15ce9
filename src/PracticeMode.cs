/*
 * Starting menu with two MRTK buttons, DeviceRun and DeviceSplit, each of which switches to the
 * window of that type. InitView binds each button's Interactable, pressable button and
 * Select/NoSelect images by name, once. Init, on each show, wires the eight handlers through
 * MRTKButtonListener, and OnViewHide unwires them, so Init must follow InitView. Focus swaps the
 * images and a press plays the press sound. An accepted release plays the unpress sound, waits 245
 * ms, hides this window, then shows the target.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu the program opens with, and the one DeviceRun's and DeviceSplit's Return lead to: each
/// of its two buttons opens its window.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class PracticeMode : BaseWindow
{
    /// <summary>
    /// Filled by InitView. The Interactable and the pressable button both come from the object
    /// named "DeviceRun".
    /// </summary>
    private Interactable _deviceRunInteractable;
    private PressableButtonHoloLens2 _deviceRunPressableButtonHoloLens2;
    private Image _deviceRunSelect;
    private Image _deviceRunNoSelect;

    private Interactable _deviceSplitInteractable;
    private PressableButtonHoloLens2 _deviceSplitPressableButtonHoloLens2;
    private Image _deviceSplitSelect;
    private Image _deviceSplitNoSelect;

    public override void Init()
    {
        // Paired with RemoveListener in OnViewHide, so a window shown again does not get its
        // handlers twice.
        MRTKButtonListener.AddListener(_deviceRunInteractable, _deviceRunPressableButtonHoloLens2, OnDeviceRunEnter, OnDeviceRunExit, OnDeviceRunPressed, OnDeviceRunRelease);
        MRTKButtonListener.AddListener(_deviceSplitInteractable, _deviceSplitPressableButtonHoloLens2, OnDeviceSplitEnter, OnDeviceSplitExit, OnDeviceSplitPressed, OnDeviceSplitRelease);
    }

    protected override void InitView()
    {
        // BindUi throws if no descendant has this name.
        BindUi(ref _deviceRunInteractable, "DeviceRun");
        BindUi(ref _deviceRunPressableButtonHoloLens2, "DeviceRun");
        BindUi(ref _deviceRunSelect, "DeviceRunSelect");
        BindUi(ref _deviceRunNoSelect, "DeviceRunNoSelect");

        BindUi(ref _deviceSplitInteractable, "DeviceSplit");
        BindUi(ref _deviceSplitPressableButtonHoloLens2, "DeviceSplit");
        BindUi(ref _deviceSplitSelect, "DeviceSplitSelect");
        BindUi(ref _deviceSplitNoSelect, "DeviceSplitNoSelect");
    }

    protected override void InitListener()
    {
    }

    private void OnDeviceRunEnter()
    {
        DisPlayObj(true, _deviceRunSelect);
        DisPlayObj(false, _deviceRunNoSelect);
    }

    private void OnDeviceRunExit()
    {
        DisPlayObj(false, _deviceRunSelect);
        DisPlayObj(true, _deviceRunNoSelect);
    }

    /// <summary>
    /// Wired to both the Interactable's press and the pressable button's press. A pointer press
    /// reaches it through the first, a touch through the second.
    /// </summary>
    private void OnDeviceRunPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnDeviceRunRelease()
    {
        // A release counts only while the button has focus or is being touched. For example, focus
        // then unfocus then press plays the press sound and nothing more.
        if (!_deviceRunInteractable.HasFocus && !_deviceRunPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The window stays shown and wired during the wait, so a second accepted release schedules
        // a second switch. That switch hides this window again and leaves the already shown target
        // as it is.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));
        // Hiding first removes this window's listeners before the target's Init adds its own.
        HideThisView();
        ShowView(typeof(DeviceRun));
    }

    private void OnDeviceSplitEnter()
    {
        DisPlayObj(true, _deviceSplitSelect);
        DisPlayObj(false, _deviceSplitNoSelect);
    }

    private void OnDeviceSplitExit()
    {
        DisPlayObj(false, _deviceSplitSelect);
        DisPlayObj(true, _deviceSplitNoSelect);
    }

    private void OnDeviceSplitPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnDeviceSplitRelease()
    {
        if (!_deviceSplitInteractable.HasFocus && !_deviceSplitPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));
        HideThisView();
        ShowView(typeof(DeviceSplit));
    }

    public override void OnViewHide()
    {
        // Deactivates the object first, then removes the same handlers that Init added.
        base.OnViewHide();
        MRTKButtonListener.RemoveListener(_deviceRunInteractable, _deviceRunPressableButtonHoloLens2, OnDeviceRunEnter, OnDeviceRunExit, OnDeviceRunPressed, OnDeviceRunRelease);
        MRTKButtonListener.RemoveListener(_deviceSplitInteractable, _deviceSplitPressableButtonHoloLens2, OnDeviceSplitEnter, OnDeviceSplitExit, OnDeviceSplitPressed, OnDeviceSplitRelease);
    }
}
