// Stand-in for UnityEngine.Events: UnityEvent and its listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events;

public delegate void UnityAction ();

public class UnityEvent
{
    List<UnityAction> calls = new();
    public void AddListener (UnityAction call) => calls.Add(call);
    public void Invoke () => calls.ToList().ForEach(call => call());

    /// <summary>
    /// This copies every listener, even those added with AddListener, whereas Unity's Instantiate
    /// copies only persistent ones.
    /// </summary>
    internal UnityEvent Copy (Dictionary<object, object> map) => new() { calls = calls.Select(call =>
        call.Target != null && map.TryGetValue(call.Target, out object copy) ? call.Method.CreateDelegate<UnityAction>(copy) : call).ToList() };
}
