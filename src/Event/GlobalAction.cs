/*
 * Base component that receives every global Of<T> event while enabled; overrides of OnEnable or
 * OnDisable must call base.
 */
using UnityEngine;

namespace Event {
    public abstract class GlobalAction<T> : MonoBehaviour, IAction<T>
    {
        public abstract void OnEvent(T arg);
        protected virtual void OnEnable()
        {
            Of<T>.OnGlobalEvent += OnEvent;
        }
        protected virtual void OnDisable()
        {
            Of<T>.OnGlobalEvent -= OnEvent;
        }
    }
}
