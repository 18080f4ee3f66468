// Stand-in for the Unity engine (not Unity's code): scripts, with messages called by name, Invoke and
// coroutines, all in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        List<(string method, double at, float every)> invokes = new List<(string, double, float)>();
        List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        // Calls the named method, of any access, with these arguments; a method without parameters
        // also takes a call that carries a value. Returns whether there was one.
        internal bool Call(string name, params object[] args)
        {
            var method = Method(name, args.Length) ?? (args.Length == 1 ? Method(name, 0) : null);
            if (method == null)
                return false;
            try
            {
                var result = method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine)
                    StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        MethodInfo Method(string name, int count)
        {
            var key = (GetType(), name, count);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                methods[key] = found;
            }
            return found;
        }

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Host.now + time, 0f));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Host.now + time, repeatRate));
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        public void StartCoroutine(string methodName, object value) => Call(methodName, value);

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.routine == routine);

        void Step(IEnumerator routine)
        {
            routines.RemoveAll(r => r.routine == routine);
            if (routine.MoveNext())
                routines.Add((routine, Host.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        // Runs the Invokes and coroutines that are due.
        internal void Tick()
        {
            foreach (var i in invokes.ToList())
            {
                // In this stub a due Invoke waits while the script is disabled and runs once it is
                // enabled again. Unity still runs Invoke on a disabled script.
                if (i.at > Host.now + 1e-6 || !invokes.Contains(i) || !isActiveAndEnabled)
                    continue;
                invokes.Remove(i);
                if (i.every > 0)
                    invokes.Add((i.method, i.at + i.every, i.every));
                Call(i.method);
            }
            foreach (var r in routines.ToList())
            {
                if (r.at <= Host.now + 1e-6 && routines.Contains(r) && isActiveAndEnabled)
                    Step(r.routine);
            }
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            copy.invokes = new List<(string, double, float)>();
            copy.routines = new List<(IEnumerator, double)>();
            return copy;
        }
    }
}
