// Stand-in for MRTK's UI (Microsoft.MixedReality.Toolkit.UI): only the members this project calls.
// The host acts as the user through HasFocus, SetPress and Touch.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Microsoft.MixedReality.Toolkit.UI
{
    public class Interactable : MonoBehaviour
    {
        private bool _hasFocus;

        public List<InteractableEvent> InteractableEvents = new List<InteractableEvent>();

        /// <summary>Gaze or hand ray onto (true) or off (false) the button.</summary>
        public bool HasFocus
        {
            get => _hasFocus;
            set
            {
                _hasFocus = value;
                foreach (var interactableEvent in InteractableEvents)
                    if (interactableEvent.Receiver is InteractableOnFocusReceiver receiver)
                        (value ? receiver.OnFocusOn : receiver.OnFocusOff).Invoke();
            }
        }

        /// <summary>A pointer press (true) or its release (false).</summary>
        public void SetPress(bool pressed)
        {
            foreach (var interactableEvent in InteractableEvents)
                if (interactableEvent.Receiver is InteractableOnPressReceiver receiver)
                    (pressed ? receiver.OnPress : receiver.OnRelease).Invoke();
        }
    }

    public class InteractableEvent
    {
        public ReceiverBase Receiver;
    }

    public abstract class ReceiverBase
    {
    }

    public class InteractableOnFocusReceiver : ReceiverBase
    {
        public UnityEvent OnFocusOn = new UnityEvent();
        public UnityEvent OnFocusOff = new UnityEvent();
    }

    public class InteractableOnPressReceiver : ReceiverBase
    {
        public UnityEvent OnPress = new UnityEvent();
        public UnityEvent OnRelease = new UnityEvent();
    }

    public class PressableButtonHoloLens2 : MonoBehaviour
    {
        public UnityEvent ButtonPressed = new UnityEvent();
        public UnityEvent ButtonReleased = new UnityEvent();

        public bool IsTouching { get; private set; }

        /// <summary>A finger pushes the button in and lets it go.</summary>
        public void Touch()
        {
            IsTouching = true;
            ButtonPressed.Invoke();
            ButtonReleased.Invoke();
            IsTouching = false;
        }
    }
}
