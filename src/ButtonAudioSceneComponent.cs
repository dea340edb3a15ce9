using VallezaFramework;
using UnityEngine;

/// <summary>
/// Plays the button sounds on this object's AudioSource: press on every press, unpress on every
/// release that a button accepts.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ButtonAudioSceneComponent : SceneComponent
{
    public AudioClip buttonPress;
    public AudioClip buttonUnpress;

    public override void StartComponent()
    {
    }

    [AddListenerEvent]
    private void PlayButtonPressAudio()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
    }

    [AddListenerEvent]
    private void PlayButtonUnpressAudio()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonUnpress);
    }

    public override void EndComponent()
    {
    }
}
