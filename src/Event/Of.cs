/*
 * Typed event dispatch: Of<T> keeps one static subscriber list per payload type for global events,
 * and can also deliver a payload to ILocalAction<T> components on a given object through Unity's
 * ExecuteEvents. The All variants do both, local handlers first.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Event {
    public delegate void Action<T>(T arg);
    public interface IAction<T>
    {
        void OnEvent(T arg);
    }
    /// <summary>
    /// An IAction&lt;T&gt; that ExecuteEvents can reach on its object.
    /// </summary>
    public interface ILocalAction<T> : IAction<T>, IEventSystemHandler { }
    public static class Of<T>
    {
        public static event Action<T> OnGlobalEvent;
        public static void Execute(T arg)
        {
            // With no subscribers the event field is null, so this check turns a call with no
            // listeners into a no-op.
            if (OnGlobalEvent != null) OnGlobalEvent(arg);
        }
        public static void Execute(GameObject obj, T arg)
        {
            ExecuteEvents.Execute<ILocalAction<T>>(obj, null,
                delegate (ILocalAction<T> e, BaseEventData _d)
                {
                    e.OnEvent(arg);
                }
            );
        }
        public static void ExecuteHierarchy(GameObject obj, T arg)
        {
            // Reaches at most one object: the first of obj and its parents that has an
            // ILocalAction<T> component.
            ExecuteEvents.ExecuteHierarchy<ILocalAction<T>>(obj, null,
                delegate (ILocalAction<T> e, BaseEventData _d)
                {
                    e.OnEvent(arg);
                }
            );
        }
        public static void ExecuteAll(GameObject obj, T arg)
        {
            Execute(obj, arg);
            Execute(arg);
        }
        public static void ExecuteHierarchyAll(GameObject obj, T arg)
        {
            ExecuteHierarchy(obj, arg);
            Execute(arg);
        }
    }
}
