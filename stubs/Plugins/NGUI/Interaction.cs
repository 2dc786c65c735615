// Stand-in for NGUI's UIButton, EventDelegate, UIGrid, UIScrollView, UICenterOnChild and UICamera.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// A handler of a button: a method without parameters (private allowed) of a behaviour, called by name.
public class EventDelegate {
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public void Execute() {
		if (!target) return;
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) { ((Action)Delegate.CreateDelegate(typeof(Action), target, m))(); return; }
		}
		Debug.Log("EventDelegate: " + target.GetType().Name + "." + methodName + " not found");
	}
}

// The object that gets a touch that starts on no widget (its OnPress, OnDrag ...).
public class UICamera : MonoBehaviour {
	public static GameObject fallThrough;
}

public class UIButton : MonoBehaviour {
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick() {
		if (!enabled) return;
		UIButton prev = current;
		current = this;
		try { foreach (EventDelegate d in onClick.ToArray()) d.Execute(); }
		finally { current = prev; }
	}
}

// Lays its active children out in a row (or a column when vertical), one cell apart.
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f, cellHeight = 200f;
	public bool vertical, sorted;
	bool pending;
	public bool repositionNow { set { pending = value; } }
	void Update() { if (pending) { pending = false; Reposition(); } }
	public virtual void Reposition() {
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++) {
			float z = list[i].localPosition.z;
			list[i].localPosition = vertical ? new Vector3(0f, -i * cellHeight, z) : new Vector3(i * cellWidth, 0f, z);
		}
	}
}

// The view is its transform's local position: moved by MoveAbsolute, put back where it woke by ResetPosition.
public class UIScrollView : MonoBehaviour {
	Vector3? home;
	void Awake() { home = transform.localPosition; }
	public void ResetPosition() { if (home.HasValue) transform.localPosition = home.Value; }
	public void MoveAbsolute(Vector3 absolute) { transform.localPosition = transform.localPosition + absolute; }
}

public class UICenterOnChild : MonoBehaviour {
	public GameObject centeredObject { get; private set; }
	public void CenterOn(Transform target) { centeredObject = target != null ? target.gameObject : null; }
}
