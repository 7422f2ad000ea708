// Stand-in for NGUI's EventDelegate (NGUI library, not available here): a callback kept in the
// lists of buttons and tweens (UIButton.onClick, UITweener.onFinished). Either a plain delegate or
// a method named on a MonoBehaviour. Running a list runs each entry; an entry that throws is logged
// and the rest still run, and an entry whose MonoBehaviour was destroyed is skipped.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	internal void Execute()
	{
		if (mCallback != null)
		{
			// A method of a destroyed MonoBehaviour is not called.
			if (mCallback.Target is UnityEngine.Object owner && owner == null) return;
			mCallback();
			return;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
		if (method == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return;
		}
		// Parameters nobody set are passed as their default values.
		ParameterInfo[] ps = method.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
		method.Invoke(mTarget, args);
	}

	static MethodInfo FindMethod(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && !m.IsGenericMethodDefinition) return m;
		return null;
	}

	// Same callback, or same method on the same object.
	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null || other.mCallback != null) return mCallback == other.mCallback;
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode() => 0;

	// Runs every entry of the list in order. Entries may change the list while it runs.
	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (Exception ex)
				{
					Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
					Debug.LogError(cause.ToString());
				}
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	// Replaces the list's entries with this one callback.
	internal static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	// Adds the callback unless the list already holds it.
	internal static void Add(List<EventDelegate> list, Callback callback)
	{
		Add(list, new EventDelegate(callback));
	}

	internal static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null || del == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(del)) return;
		list.Add(del);
	}
}
