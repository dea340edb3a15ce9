using System.Linq;
using UnityEngine;

namespace VallezaFramework
{
    /// <summary>
    /// The start, on the scene's root object: Unity's Awake joins the windows and scene components
    /// under it and shows the window that the scene leaves active; the others stay hidden.
    /// </summary>
    public class FrameworkLauncher : MonoBehaviour
    {
        private void Awake()
        {
            ListenerFrameComponent.Instance = new ListenerFrameComponent();
            var sceneComponents = GetComponentsInChildren<SceneComponent>(true);
            var windows = GetComponentsInChildren<BaseWindow>(true);
            foreach (var part in sceneComponents.Concat<MonoBehaviour>(windows))
                ListenerFrameComponent.Instance.Register(part);
            foreach (var sceneComponent in sceneComponents)
                sceneComponent.StartComponent();
            foreach (var window in windows)
                window.InitOnce();
            foreach (var window in windows.Where(window => window.gameObject.activeSelf))
                window.Init();
        }
    }
}
