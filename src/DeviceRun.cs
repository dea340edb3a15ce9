/*
 * Presents a menu window with four choice buttons and a return button. Each button is driven both
 * by an MRTK Interactable, which handles focus and pointer press, and by a HoloLens 2 pressable
 * button, which handles touch. InitView binds every control by name, and Init attaches the
 * handlers. Enter and Exit swap a highlight image, Pressed plays a press sound, and Release checks
 * that the pointer or finger is still on the button. If it is, Release plays the unpress sound,
 * waits, hides this window and shows the matching window. OnViewHide removes the handlers Init
 * attached.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Unity adds a BaseWindowGenerateScripts component when this one is added, and will not let it be
/// removed while this component is present.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class DeviceRun : BaseWindow
{
    #region 基础

    /// <summary>
    /// Each of the five buttons has the same five fields: its GameObject, Interactable and
    /// PressableButtonHoloLens2, all bound with one name, plus a Select and a NoSelect image that
    /// the focus handlers toggle.
    /// </summary>
    private GameObject _normalRun;
    private Interactable _normalRunInteractable;
    private PressableButtonHoloLens2 _normalRunPressableButtonHoloLens2;
    private Image _normalRunSelect;
    private Image _normalRunNoSelect;
    private GameObject _leakage;
    private Interactable _leakageInteractable;
    private PressableButtonHoloLens2 _leakagePressableButtonHoloLens2;
    private Image _leakageSelect;
    private Image _leakageNoSelect;
    private GameObject _flooding;
    private Interactable _floodingInteractable;
    private PressableButtonHoloLens2 _floodingPressableButtonHoloLens2;
    private Image _floodingSelect;
    private Image _floodingNoSelect;
    private GameObject _liquid;
    private Interactable _liquidInteractable;
    private PressableButtonHoloLens2 _liquidPressableButtonHoloLens2;
    private Image _liquidSelect;
    private Image _liquidNoSelect;
    private GameObject _return;          //返回
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    #endregion

    /// <summary>
    /// Attaches handlers for every button in one repeated pattern. The casts assume each
    /// Interactable's event list has a focus receiver at index 0 and a press receiver at index 1. A
    /// different order throws InvalidCastException, and a shorter list throws
    /// ArgumentOutOfRangeException. Every field read here is filled by InitView, so binding must
    /// already have happened or these lines throw NullReferenceException.
    /// </summary>
    public override void Init()
    {
        #region 事件和监听
        ((InteractableOnFocusReceiver)_normalRunInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnNormalRunEnter);
        ((InteractableOnFocusReceiver)_normalRunInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnNormalRunExit);
        ((InteractableOnPressReceiver)_normalRunInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnNormalRunPressed);
        ((InteractableOnPressReceiver)_normalRunInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnNormalRunRelease);
        // The same Pressed and Release handlers are also attached to the touch button's events, so
        // both a far press through the Interactable and a near touch reach them.
        _normalRunPressableButtonHoloLens2.ButtonPressed.AddListener(OnNormalRunPressed);
        _normalRunPressableButtonHoloLens2.ButtonReleased.AddListener(OnNormalRunRelease);

        // 泄漏
        ((InteractableOnFocusReceiver)_leakageInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnLeakageEnter);
        ((InteractableOnFocusReceiver)_leakageInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnLeakageExit);
        ((InteractableOnPressReceiver)_leakageInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnLeakagePressed);
        ((InteractableOnPressReceiver)_leakageInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnLeakageRelease);
        _leakagePressableButtonHoloLens2.ButtonPressed.AddListener(OnLeakagePressed);
        _leakagePressableButtonHoloLens2.ButtonReleased.AddListener(OnLeakageRelease);

        // 淹没
        ((InteractableOnFocusReceiver)_floodingInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnFloodingEnter);
        ((InteractableOnFocusReceiver)_floodingInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnFloodingExit);
        ((InteractableOnPressReceiver)_floodingInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnFloodingPressed);
        ((InteractableOnPressReceiver)_floodingInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnFloodingRelease);
        _floodingPressableButtonHoloLens2.ButtonPressed.AddListener(OnFloodingPressed);
        _floodingPressableButtonHoloLens2.ButtonReleased.AddListener(OnFloodingRelease);

        // 泡沫液
        ((InteractableOnFocusReceiver)_liquidInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnLiquidEnter);
        ((InteractableOnFocusReceiver)_liquidInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnLiquidExit);
        ((InteractableOnPressReceiver)_liquidInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnLiquidPressed);
        ((InteractableOnPressReceiver)_liquidInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnLiquidRelease);
        _liquidPressableButtonHoloLens2.ButtonPressed.AddListener(OnLiquidPressed);
        _liquidPressableButtonHoloLens2.ButtonReleased.AddListener(OnLiquidRelease);

        // 返回
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnReturnEnter);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnReturnExit);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnReturnPressed);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.AddListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.AddListener(OnReturnRelease);
        #endregion
    }

    /// <summary>
    /// Binds each control by name. A button's GameObject, Interactable and PressableButtonHoloLens2
    /// all use the same name, while its two images use that name with Select or NoSelect added.
    /// Renaming a child object in the hierarchy means changing the matching string here.
    /// </summary>
    protected override void InitView()
    {
        #region UI绑定
        BindUi(ref _normalRun,"NormalRun");
        BindUi(ref _normalRunInteractable,"NormalRun");
        BindUi(ref _normalRunPressableButtonHoloLens2,"NormalRun");
        BindUi(ref _normalRunSelect,"NormalRunSelect");
        BindUi(ref _normalRunNoSelect,"NormalRunNoSelect");

        BindUi(ref _leakage, "Leakage");
        BindUi(ref _leakageInteractable, "Leakage");
        BindUi(ref _leakagePressableButtonHoloLens2, "Leakage");
        BindUi(ref _leakageSelect, "LeakageSelect");
        BindUi(ref _leakageNoSelect, "LeakageNoSelect");

        BindUi(ref _flooding, "Flooding");
        BindUi(ref _floodingInteractable, "Flooding");
        BindUi(ref _floodingPressableButtonHoloLens2, "Flooding");
        BindUi(ref _floodingSelect, "FloodingSelect");
        BindUi(ref _floodingNoSelect, "FloodingNoSelect");

        BindUi(ref _liquid, "Liquid");
        BindUi(ref _liquidInteractable, "Liquid");
        BindUi(ref _liquidPressableButtonHoloLens2, "Liquid");
        BindUi(ref _liquidSelect, "LiquidSelect");
        BindUi(ref _liquidNoSelect, "LiquidNoSelect");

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
        // On focus the Select image gets true and the NoSelect image false. The Exit handler
        // passes the reverse, so the pair flips back when focus leaves. The other three Enter/Exit
        // pairs follow this same pattern.
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnNoSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnNoSelect);
    }

    /// <summary>
    /// Press only plays the sound, and navigation waits for the release. A press that is dragged
    /// off the button therefore never changes windows.
    /// </summary>
    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Navigation happens on release. The method is async void, so no caller waits for it, and an
    /// exception thrown after the await does not reach whoever raised the event.
    /// </summary>
    private async void OnReturnRelease()
    {
        // A release counts only while the Interactable still has focus or the finger is still
        // touching the button. For example, pressing Return, moving the gaze off it and then
        // letting go leaves both HasFocus and IsTouching false. The method then returns with no
        // sound and no window change.
        if(!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The 245 ms wait lets the unpress sound play before this window hides; shortening it cuts
        // the sound off, and a second release inside the wait finds the next window already shown.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        // The five Release handlers differ only in which button they check and which window type
        // they pass to ShowView. Return goes back to PracticeMode.
        HideThisView();
        ShowView(typeof(PracticeMode));
    }

    private void OnFloodingEnter()
    {
        DisPlayObj(true, _floodingSelect);
        DisPlayObj(false, _floodingNoSelect);
    }

    private void OnFloodingExit()
    {
        DisPlayObj(false, _floodingSelect);
        DisPlayObj(true, _floodingNoSelect);
    }

    private async void OnFloodingRelease()
    {
        // This is the same focus-or-touch check as for Return, here on the Flooding button. When
        // it passes, the Flooding window opens.
        if(!_floodingInteractable.HasFocus && !_floodingPressableButtonHoloLens2.IsTouching)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(Flooding));
    }

    private void OnFloodingPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private void OnLeakageEnter()
    {
        DisPlayObj(true, _leakageSelect);
        DisPlayObj(false, _leakageNoSelect);
    }

    private void OnLeakageExit()
    {
        DisPlayObj(false, _leakageSelect);
        DisPlayObj(true, _leakageNoSelect);
    }

    private async void OnLeakageRelease()
    {
        // Leakage button version of the focus-or-touch guard. When it passes, the Leakage window
        // opens.
        if(!_leakageInteractable.HasFocus && !_leakagePressableButtonHoloLens2.IsTouching)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(Leakage));
    }

    private void OnLeakagePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private void OnLiquidEnter()
    {
        DisPlayObj(true, _liquidSelect);
        DisPlayObj(false, _liquidNoSelect);
    }

    private void OnLiquidExit()
    {
        DisPlayObj(false, _liquidSelect);
        DisPlayObj(true, _liquidNoSelect);
    }

    private async void OnLiquidRelease()
    {
        // Liquid button version of the focus-or-touch guard. When it passes, the Liquid window
        // opens.
        if(!_liquidInteractable.HasFocus && !_liquidPressableButtonHoloLens2.IsTouching)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(Liquid));
    }

    private void OnLiquidPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private void OnNormalRunEnter()
    {
        // This is the NormalRun highlight, using the same Select/NoSelect swap as the Return pair.
        DisPlayObj(true, _normalRunSelect);
        DisPlayObj(false, _normalRunNoSelect);
    }

    private void OnNormalRunExit()
    {
        DisPlayObj(false, _normalRunSelect);
        DisPlayObj(true, _normalRunNoSelect);
    }

    private void OnNormalRunPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnNormalRunRelease()
    {
        // NormalRun button version of the focus-or-touch guard. When it passes, the NormalRun
        // window opens.
        if(!_normalRunInteractable.HasFocus && !_normalRunPressableButtonHoloLens2.IsTouching)
            return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(NormalRun));
    }
    #endregion

    /// <summary>
    /// Runs the base hide logic first, then removes each listener Init added. UnityEvent removal
    /// matches delegates by target and method, so passing the same method groups finds the
    /// delegates Init created. A handler added in Init without a matching removal here stays
    /// attached while the window is hidden.
    /// </summary>
    public override void OnViewHide()
    {
        base.OnViewHide();
        #region 事件和监听

        ((InteractableOnFocusReceiver)_normalRunInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnNormalRunEnter);
        ((InteractableOnFocusReceiver)_normalRunInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnNormalRunExit);
        ((InteractableOnPressReceiver)_normalRunInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnNormalRunPressed);
        ((InteractableOnPressReceiver)_normalRunInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnNormalRunRelease);
        // The touch-button events are unhooked too, because Init attached the Pressed and Release
        // handlers there as well.
        _normalRunPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnNormalRunPressed);
        _normalRunPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnNormalRunRelease);

        // 泄漏
        ((InteractableOnFocusReceiver)_leakageInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnLeakageEnter);
        ((InteractableOnFocusReceiver)_leakageInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnLeakageExit);
        ((InteractableOnPressReceiver)_leakageInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnLeakagePressed);
        ((InteractableOnPressReceiver)_leakageInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnLeakageRelease);
        _leakagePressableButtonHoloLens2.ButtonPressed.RemoveListener(OnLeakagePressed);
        _leakagePressableButtonHoloLens2.ButtonReleased.RemoveListener(OnLeakageRelease);

        // 淹没
        ((InteractableOnFocusReceiver)_floodingInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnFloodingEnter);
        ((InteractableOnFocusReceiver)_floodingInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnFloodingExit);
        ((InteractableOnPressReceiver)_floodingInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnFloodingPressed);
        ((InteractableOnPressReceiver)_floodingInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnFloodingRelease);
        _floodingPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnFloodingPressed);
        _floodingPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnFloodingRelease);

        // 泡沫液
        ((InteractableOnFocusReceiver)_liquidInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnLiquidEnter);
        ((InteractableOnFocusReceiver)_liquidInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnLiquidExit);
        ((InteractableOnPressReceiver)_liquidInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnLiquidPressed);
        ((InteractableOnPressReceiver)_liquidInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnLiquidRelease);
        _liquidPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnLiquidPressed);
        _liquidPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnLiquidRelease);

        // 返回
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnReturnEnter);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnReturnExit);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnReturnPressed);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnReturnRelease);
        #endregion
    }
}
