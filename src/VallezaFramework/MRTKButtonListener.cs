/*
 * Attaches or detaches one button's four handlers. AddListener and RemoveListener differ only in
 * the operation passed to Wire, so both touch exactly the same six events.
 */
using System;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine.Events;

namespace VallezaFramework
{
    /// <summary>
    /// Wires one MRTK button's handlers, or unwires them: focus on and off from the Interactable's
    /// focus receiver (event 0), press and release from its press receiver (event 1) and from the
    /// HoloLens 2 pressable button.
    /// </summary>
    public static class MRTKButtonListener
    {
        public static void AddListener(Interactable interactable, PressableButtonHoloLens2 pressableButton,
            UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
        {
            Wire(interactable, pressableButton, enter, exit, pressed, release, (unityEvent, call) => unityEvent.AddListener(call));
        }

        public static void RemoveListener(Interactable interactable, PressableButtonHoloLens2 pressableButton,
            UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
        {
            // Fresh delegates made from the same method groups still match the added ones, because
            // delegate equality compares target and method.
            Wire(interactable, pressableButton, enter, exit, pressed, release, (unityEvent, call) => unityEvent.RemoveListener(call));
        }

        private static void Wire(Interactable interactable, PressableButtonHoloLens2 pressableButton,
            UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release, Action<UnityEvent, UnityAction> wire)
        {
            // The casts depend on the order in which the button was built: event 0 must hold the
            // focus receiver and event 1 the press receiver, or this throws.
            var focusReceiver = (InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver;
            var pressReceiver = (InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver;
            wire(focusReceiver.OnFocusOn, enter);
            wire(focusReceiver.OnFocusOff, exit);
            wire(pressReceiver.OnPress, pressed);
            wire(pressReceiver.OnRelease, release);
            // Pressed and release are wired a second time, so a finger touch and a pointer press
            // reach the same handlers.
            wire(pressableButton.ButtonPressed, pressed);
            wire(pressableButton.ButtonReleased, release);
        }
    }
}
