/*
 * Runs a mixed-reality panel with four buttons (return, feed, steam, reflux): it swaps each
 * button's images as pointers enter and leave, and passes releases on to NormalRunSceneComponent.
 * The scene component turns the highlights on in turn, feed then steam then reflux, and each
 * setter also turns off the one before it. Each process button keeps its blink coroutine handle in
 * a field that both its hover handlers and its state setter overwrite. Hiding the view unregisters
 * the handlers, resets the scene and stops the blinks.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When this component is attached, Unity also adds a BaseWindowGenerateScripts component, and it
/// will not remove that component while this one exists.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class NormalRun : BaseWindow
{
    //普通工况界面上的内容  返回  供料  进给  回流
    private GameObject _return;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;
    
    /// <summary>
    /// Feed, steam and reflux each have three images: NoSelect at rest, Select while hovered, and
    /// HighLight, which takes turns with NoSelect while the button blinks; return has no HighLight.
    /// </summary>
    private GameObject _feed;
    private Interactable _feedInteractable;
    private PressableButtonHoloLens2 _feedPressableButtonHoloLens2;
    private Image _feedNoSelect;
    private Image _feedHighLight;
    private Image _feedSelect;

    private GameObject _steam;
    private Interactable _steamInteractable;
    private PressableButtonHoloLens2 _steamPressableButtonHoloLens2;
    private Image _steamNoSelect;
    private Image _steamHighLight;
    private Image _steamSelect;

    private GameObject _reflux;
    private Interactable _refluxInteractable;
    private PressableButtonHoloLens2 _refluxPressableButtonHoloLens2;
    private Image _refluxNoSelect;
    private Image _refluxHighLight;
    private Image _refluxSelect;
    
    /// <summary>
    /// One blink handle per button; every start of a blink or reset task for that button replaces
    /// the stored handle with the new one.
    /// </summary>
    private Coroutine feedCoroutine;
    private Coroutine steamCoroutine;
    private Coroutine refluxCoroutine;
    /// <summary>
    /// Relies on InitView having bound the fields, then has the scene component hide parts of the
    /// model and start the feed blink; OnViewHide undoes both with RemoveListener and OnEnd.
    /// </summary>
    public override void Init()
    {
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        MRTKButtonListener.AddListener(_feedInteractable, _feedPressableButtonHoloLens2, OnFeedEnter, OnFeedExit, OnFeedPressed, OnFeedRelease);
        MRTKButtonListener.AddListener(_steamInteractable, _steamPressableButtonHoloLens2, OnSteamEnter, OnSteamExit, OnSteamPressed, OnSteamRelease);
        MRTKButtonListener.AddListener(_refluxInteractable, _refluxPressableButtonHoloLens2, OnRefluxEnter, OnRefluxExit, OnRefluxPressed, OnRefluxRelease);
        ListenerFrameComponent.Instance.normalRunSceneComponent.OnInit();

    }
    /// <summary>
    /// The GameObject, Interactable and PressableButtonHoloLens2 of a button are all bound by one
    /// name, such as "Feed", while each image is bound by its own name.
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _return, "Return");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnNoSelect, "ReturnNoSelect");
        
        BindUi(ref _feed, "Feed");
        BindUi(ref _feedInteractable, "Feed");
        BindUi(ref _feedPressableButtonHoloLens2, "Feed");
        BindUi(ref _feedNoSelect, "FeedNoSelect");
        BindUi(ref _feedHighLight, "FeedHighLight");
        BindUi(ref _feedSelect, "FeedSelect");
        
        BindUi(ref _steam, "Steam");
        BindUi(ref _steamInteractable, "Steam");
        BindUi(ref _steamPressableButtonHoloLens2, "Steam");
        BindUi(ref _steamNoSelect, "SteamNoSelect");
        BindUi(ref _steamHighLight, "SteamHighLight");
        BindUi(ref _steamSelect, "SteamSelect");

        BindUi(ref _reflux, "Reflux");
        BindUi(ref _refluxInteractable, "Reflux");
        BindUi(ref _refluxPressableButtonHoloLens2, "Reflux");
        BindUi(ref _refluxNoSelect, "RefluxNoSelect");
        BindUi(ref _refluxHighLight, "RefluxHighLight");
        BindUi(ref _refluxSelect, "RefluxSelect");
    }

    protected override void InitListener()
    {
    }
    private void OnReturnEnter()
    {
        DisPlayObj(true,_returnSelect);
        DisPlayObj(false,_returnNoSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false,_returnSelect);
        DisPlayObj(true,_returnNoSelect);
    }

    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    /// <summary>
    /// A release counts only while the button still has focus or is still touched, so letting go
    /// after the pointer has left does nothing; the unpress sound starts first and DeviceRun is
    /// shown 245 ms later.
    /// </summary>
    private async void OnReturnRelease()
    {
        if (!_returnInteractable.HasFocus && !_returnPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));

        HideThisView();
        ShowView(typeof(DeviceRun));
    }
    private void OnFeedEnter()
    {
        // The new task stops the stored coroutine when it first runs, and only then is its own
        // handle stored in feedCoroutine.
        // It runs before the images are set, as it ends by showing NoSelect.
        feedCoroutine = StartCoroutine(SetFeedHighLightTask(false));
        DisPlayObj(true,_feedSelect);
        DisPlayObj(false,_feedNoSelect);
        DisPlayObj(false,_feedHighLight);
    }


    /// <summary>
    /// Exit starts the endless blink whether or not the feed highlight was on, so hovering pauses
    /// the blink rather than ending it.
    /// </summary>
    private void OnFeedExit()
    {
        DisPlayObj(true,_feedNoSelect);
        DisPlayObj(false,_feedSelect);
        feedCoroutine = StartCoroutine(SetFeedHighLightTask(true));
    }

    private void OnFeedPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    /// <summary>
    /// After the same focus check and 245 ms delay, it starts the scene's feed sequence and hides
    /// the whole feed button, so it cannot be pressed twice; a later scene step turns the steam
    /// highlight on.
    /// </summary>
    private async void OnFeedRelease()
    {
        if (!_feedInteractable.HasFocus && !_feedPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));
        
        ListenerFrameComponent.Instance.normalRunSceneComponent.OnFeedClick();
        
        DisPlayObj(false, _feedPressableButtonHoloLens2.gameObject);
        DisPlayObj(false,_feedSelect);

    }
    /// <summary>
    /// With true it starts the blink and leaves feed as the only visible process button; with false
    /// the reset task stops the blink and shows NoSelect, but the buttons stay as they were.
    /// </summary>
    [AddListenerEvent]
    private void SetFeedHighLightState(bool isOn)
    {
        feedCoroutine = StartCoroutine(SetFeedHighLightTask(isOn));
        if(isOn)
        {
            DisPlayObj(true, _feedPressableButtonHoloLens2.gameObject);
            DisPlayObj(false, _steamPressableButtonHoloLens2.gameObject);
            DisPlayObj(false, _refluxPressableButtonHoloLens2.gameObject);
        }
    }
    private void OnSteamEnter()
    {
        steamCoroutine = StartCoroutine(SetSteamHighLightTask(false));
        DisPlayObj(true,_steamSelect);
        DisPlayObj(false,_steamNoSelect);
        DisPlayObj(false,_steamHighLight);
    }

    private void OnSteamExit()
    {
        DisPlayObj(false,_steamSelect);
        DisPlayObj(true,_steamNoSelect);
        steamCoroutine = StartCoroutine(SetSteamHighLightTask(true));
    }

    /// <summary>
    /// With isOn true it loops forever, switching between NoSelect and HighLight every 0.5 s (one
    /// full blink per second), until StopCoroutine ends it; with isOn false it skips the loop and
    /// finishes in the frame it was started.
    /// </summary>
    private IEnumerator SetFeedHighLightTask(bool isOn)
    {
        if (feedCoroutine != null)
        {
            StopCoroutine(feedCoroutine);
        }
        if (isOn)
        {
            while (true)
            {
                DisPlayObj(false,_feedHighLight);
                DisPlayObj(true,_feedNoSelect);
                yield return new WaitForSeconds(0.5f);
                DisPlayObj(true,_feedHighLight);
                DisPlayObj(false,_feedNoSelect);
                yield return new WaitForSeconds(0.5f);
            }
        }
        // Reached only when isOn is false, since the loop above has no exit of its own.
        DisPlayObj(false,_feedHighLight);
        DisPlayObj(true,_feedNoSelect);
    }

    private void OnSteamPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    /// <summary>
    /// Same guard and delay as the feed release; afterwards the steam button and its Select image
    /// are hidden, and a later scene step turns reflux on.
    /// </summary>
    private async void OnSteamRelease()
    {
        if (!_steamInteractable.HasFocus && !_steamPressableButtonHoloLens2.IsTouching) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));
        
        ListenerFrameComponent.Instance.normalRunSceneComponent.OnSteamClick();
        
        DisPlayObj(false, _steamPressableButtonHoloLens2.gameObject);
        DisPlayObj(false,_steamSelect.gameObject);
    }
    /// <summary>
    /// Unlike the feed setter, this shows or hides the steam button to match isOn, and it always
    /// turns the feed highlight off, which stops the feed blink in both cases.
    /// </summary>
    [AddListenerEvent]
    private void SetSteamHighLightState(bool isOn)
    {
        steamCoroutine = StartCoroutine(SetSteamHighLightTask(isOn));
        DisPlayObj(isOn, _steamPressableButtonHoloLens2.gameObject);
        SetFeedHighLightState(false);
    }

    private IEnumerator SetSteamHighLightTask(bool isOn)
    {
        if (steamCoroutine != null)
        {
            StopCoroutine(steamCoroutine);
        }
        if (isOn)
        {
            while (true)
            {
                DisPlayObj(false,_steamHighLight);
                DisPlayObj(true,_steamNoSelect);
                yield return new WaitForSeconds(0.5f);
                DisPlayObj(true,_steamHighLight);
                DisPlayObj(false,_steamNoSelect);
                yield return new WaitForSeconds(0.5f);
            }
        }
        DisPlayObj(false,_steamHighLight);
        DisPlayObj(true,_steamNoSelect);
    }

    private void OnRefluxEnter()
    {
        refluxCoroutine = StartCoroutine(SetRefluxHighLightTask(false));
        DisPlayObj(true,_refluxSelect);
        DisPlayObj(false,_refluxNoSelect);
        DisPlayObj(false,_refluxHighLight);
    }

    private void OnRefluxExit()
    {
        DisPlayObj(false,_refluxSelect);
        DisPlayObj(true,_refluxNoSelect);
        refluxCoroutine = StartCoroutine(SetRefluxHighLightTask(true));
    }

    private void OnRefluxPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    private async void OnRefluxRelease()
    {
        if (!_refluxInteractable.HasFocus && !_refluxPressableButtonHoloLens2.IsTouching ) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245f));

        ListenerFrameComponent.Instance.normalRunSceneComponent.OnRefluxClick();
        
        DisPlayObj(false, _refluxPressableButtonHoloLens2.gameObject);
        DisPlayObj(false,_refluxSelect.gameObject);
    }
    /// <summary>
    /// The calls chain downward: any call here runs SetSteamHighLightState(false), which hides the
    /// steam button and runs SetFeedHighLightState(false). So when reflux turns on, the reflux
    /// button appears while steam stops blinking and its button disappears.
    /// </summary>
    [AddListenerEvent]
    private void SetRefluxHighLightState(bool isOn)
    {
        refluxCoroutine = StartCoroutine(SetRefluxHighLightTask(isOn));
        DisPlayObj(isOn, _refluxPressableButtonHoloLens2.gameObject);
        SetSteamHighLightState(false);
        
    }

    private IEnumerator SetRefluxHighLightTask(bool isOn)
    {
        if (refluxCoroutine != null)
        {
            StopCoroutine(refluxCoroutine);
        }
        if (isOn)
        {
            while (true)
            {
                DisPlayObj(false,_refluxHighLight);
                DisPlayObj(true,_refluxNoSelect);
                yield return new WaitForSeconds(0.5f);
                DisPlayObj(true,_refluxHighLight);
                DisPlayObj(false,_refluxNoSelect);
                yield return new WaitForSeconds(0.5f);
            }
        }
        DisPlayObj(false,_refluxHighLight);
        DisPlayObj(true,_refluxNoSelect);
    }

    /// <summary>
    /// Removes exactly the handlers Init added, then calls OnEnd so the model is restored and the
    /// pending scene tasks are deleted before they can call the setters of a hidden view.
    /// </summary>
    public override void OnViewHide()
    {
        base.OnViewHide();
        MRTKButtonListener.RemoveListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        MRTKButtonListener.RemoveListener(_feedInteractable, _feedPressableButtonHoloLens2, OnFeedEnter, OnFeedExit, OnFeedPressed, OnFeedRelease);
        MRTKButtonListener.RemoveListener(_steamInteractable, _steamPressableButtonHoloLens2, OnSteamEnter, OnSteamExit, OnSteamPressed, OnSteamRelease);
        MRTKButtonListener.RemoveListener(_refluxInteractable, _refluxPressableButtonHoloLens2, OnRefluxEnter, OnRefluxExit, OnRefluxPressed, OnRefluxRelease);
        ListenerFrameComponent.Instance.normalRunSceneComponent.OnEnd();
        // The blinks were started from IEnumerator instances, so their stored handles stop them.
        if (feedCoroutine != null) StopCoroutine(feedCoroutine);
        if (steamCoroutine != null) StopCoroutine(steamCoroutine);
        if (refluxCoroutine != null) StopCoroutine(refluxCoroutine);
    }
}
