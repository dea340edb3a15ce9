using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VallezaFramework
{
    /// <summary>
    /// Drives the scene's 3D model: shows and hides its objects by name and runs named timed tasks.
    /// </summary>
    public abstract class SceneComponent : MonoBehaviour
    {
        private readonly Dictionary<string, Coroutine> _tasks = new Dictionary<string, Coroutine>();

        public abstract void StartComponent();

        public abstract void EndComponent();

        /// <summary>
        /// Sets the scene's objects of those names active or not, inactive ones included.
        /// </summary>
        protected void DisplayEntity(bool isShow, params string[] names)
        {
            foreach (var entity in transform.root.GetComponentsInChildren<Transform>(true))
                if (names.Contains(entity.gameObject.name))
                    entity.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Runs action count times, time seconds apart on the game clock, the first after time
        /// seconds. A task of the same name that is still running is replaced.
        /// </summary>
        protected void AddTask(string name, float time, int count, Action action)
        {
            DeleteTask(name);
            _tasks[name] = StartCoroutine(RunTask(time, count, action));
        }

        /// <summary>
        /// Cancels what is left of that task.
        /// </summary>
        protected void DeleteTask(string name)
        {
            if (_tasks.Remove(name, out var task))
                StopCoroutine(task);
        }

        private static IEnumerator RunTask(float time, int count, Action action)
        {
            for (var i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(time);
                action();
            }
        }
    }
}
