// Stand-in for the Unity engine: UnityEvent and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Dictionary<Object, Object> map);

        internal static TDelegate Retarget<TDelegate>(TDelegate call, Dictionary<Object, Object> map) where TDelegate : Delegate
        {
            if (call.Target is Object target && map.TryGetValue(target, out Object copy))
            {
                return (TDelegate)Delegate.CreateDelegate(typeof(TDelegate), copy, call.Method);
            }
            return call;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }

        /// <summary>
        /// Listeners added with AddListener are copied into the clone and retargeted onto the
        /// copied objects. In Unity, Instantiate carries only persistent listeners and never ones
        /// added at run time.
        /// </summary>
        internal override UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in calls)
            {
                copy.calls.Add(Retarget(call, map));
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }

        internal override UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            UnityEvent<T0> copy = new UnityEvent<T0>();
            foreach (UnityAction<T0> call in calls)
            {
                copy.calls.Add(Retarget(call, map));
            }
            return copy;
        }
    }
}
