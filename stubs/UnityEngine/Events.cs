// Stand-in for UnityEngine.Events, written from the game's calls: actions, and events with runtime
// listeners plus persistent ones (target, method name, optional fixed argument) that the scene
// setup adds and Instantiate re-points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
    }

    public abstract class UnityEventBase
    {
        internal List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>Scene setup: calls target.methodName, with a fixed argument when one is given.</summary>
        public void AddPersistentListener(Object target, string methodName) =>
            calls.Add(new PersistentCall { target = target, methodName = methodName });
        public void AddPersistentListener(Object target, string methodName, object argument) =>
            calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });

        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            Object Map(Object o) => o != null && map.TryGetValue(o, out var m) ? m : o;
            copy.calls = calls.Select(c => new PersistentCall
            {
                target = Map(c.target), methodName = c.methodName, hasArgument = c.hasArgument,
                argument = c.argument is Object a ? Map(a) : c.argument,
            }).ToList();
            return copy;
        }

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var call in calls.ToList())
            {
                if (call.target == null) continue;
                var args = call.hasArgument ? new[] { call.argument } : dynamicArgs;
                var method = Pick(call.target.GetType(), call.methodName, args) ?? Pick(call.target.GetType(), call.methodName, new object[0]);
                // A missing method throws here, whereas Unity skips a persistent call whose method
                // cannot be found.
                if (method == null) throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                try { method.Invoke(call.target, method.GetParameters().Length == 0 ? null : args); }
                catch (TargetInvocationException ex) { Engine.Report(ex.InnerException); }
            }
        }

        static MethodInfo Pick(Type type, string name, object[] args)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ps = m.GetParameters();
                    if (m.Name == name && ps.Length == args.Length
                        && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(x => x))
                        return m;
                }
            return null;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => InvokePersistent(new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => InvokePersistent(new object[] { arg0 });
    }
}
