using System;
using System.Linq;
using UnityEngine;

namespace VallezaFramework
{
    /// <summary>
    /// A window of the scene: InitView and InitListener run once at the start, Init on each show and
    /// OnViewHide on each hide.
    /// </summary>
    public abstract class BaseWindow : MonoBehaviour
    {
        public abstract void Init();

        protected abstract void InitView();

        protected abstract void InitListener();

        /// <summary>
        /// Hides the window's GameObject, which also ends its coroutines.
        /// </summary>
        public virtual void OnViewHide()
        {
            gameObject.SetActive(false);
        }

        internal void InitOnce()
        {
            InitView();
            InitListener();
        }

        /// <summary>
        /// The window's descendant of that name, inactive ones included: the GameObject itself where T
        /// is GameObject, else its component T.
        /// </summary>
        protected void BindUi<T>(ref T field, string name) where T : class
        {
            var target = GetComponentsInChildren<Transform>(true)
                .First(child => child != transform && child.gameObject.name == name).gameObject;
            field = target as T ?? target.GetComponent<T>();
        }

        protected void DisPlayObj(bool isShow, Component component)
        {
            DisPlayObj(isShow, component.gameObject);
        }

        protected void DisPlayObj(bool isShow, GameObject obj)
        {
            obj.SetActive(isShow);
        }

        /// <summary>
        /// Shows the window of that type: its GameObject goes active, then its Init adds its listeners.
        /// A window already shown, as after a second release inside a switch's wait, is left as it is.
        /// </summary>
        protected void ShowView(Type type)
        {
            var view = transform.root.GetComponentsInChildren<BaseWindow>(true).First(window => window.GetType() == type);
            if (view.gameObject.activeSelf) return;
            view.gameObject.SetActive(true);
            view.Init();
        }

        protected void HideThisView()
        {
            OnViewHide();
        }
    }
}
