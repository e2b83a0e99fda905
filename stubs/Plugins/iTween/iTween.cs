// Stand-in for the iTween plugin: Hash and the MoveTo/MoveBy/ScaleTo/ScaleBy/RotateBy tweens, run by an iTween component.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInQuart, easeInOutQuart, easeInOutExpo, easeInBack, easeOutBack }
	public enum LoopType { none, loop, pingPong }
	private enum Kind { MoveTo, MoveBy, ScaleTo, ScaleBy, RotateBy }

	private Kind m_Kind;
	private Hashtable m_Args;
	private float m_fTime, m_fDelay, m_fElapsed;
	private EaseType m_Ease;
	private LoopType m_Loop;
	private bool m_bRunning, m_bStopped;
	private Vector3 m_vtFrom, m_vtTo, m_vtLast;	// MoveBy/RotateBy: from zero to the amount; m_vtLast is what is applied so far

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleBy); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }

	/// <summary>
	/// Only the time, delay, easeType, loopType, position, scale and x/y/z keys are read. Callback
	/// keys such as oncomplete are ignored and never called, unlike iTween, which calls them.
	/// </summary>
	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tw = target.AddComponent<iTween>();
		tw.m_Kind = kind;
		tw.m_Args = args;
		tw.m_fTime = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tw.m_fDelay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// When no easeType is given this stub eases linearly, unlike iTween, whose default is
		// easeOutExpo. A name given as a string also fails the cast here, while iTween accepts
		// one.
		tw.m_Ease = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
		tw.m_Loop = args.ContainsKey("loopType") ? (LoopType)args["loopType"] : LoopType.none;
	}

	// The values are taken when the tween starts (after its delay), as iTween does; a running tween of the same kind stops.
	private void Begin()
	{
		foreach (iTween other in gameObject.GetComponents<iTween>()) {
			if (other != this && other.m_bRunning && !other.m_bStopped && other.m_Kind == m_Kind) {
				other.m_bStopped = true;
				Destroy(other);
			}
		}
		switch (m_Kind) {
		case Kind.MoveTo:	m_vtFrom = transform.position; m_vtTo = Target(m_vtFrom, "position"); break;
		case Kind.ScaleTo:	m_vtFrom = transform.localScale; m_vtTo = Target(m_vtFrom, "scale"); break;
		case Kind.ScaleBy:
			m_vtFrom = transform.localScale;
			Vector3 f = Target(Vector3.one, null);
			m_vtTo = new Vector3(m_vtFrom.x * f.x, m_vtFrom.y * f.y, m_vtFrom.z * f.z);
			break;
		default:	// MoveBy, RotateBy (RotateBy's amounts are turns: 1 = 360 degrees)
			m_vtFrom = m_vtLast = Vector3.zero;
			m_vtTo = Target(Vector3.zero, null) * (m_Kind == Kind.RotateBy ? 360f : 1f);
			break;
		}
		m_bRunning = true;
	}

	// `whole` (a Vector3 key) replaces all of `v`; the x/y/z keys replace single axes.
	private Vector3 Target(Vector3 v, string whole)
	{
		if (whole != null && m_Args.ContainsKey(whole)) return (Vector3)m_Args[whole];
		if (m_Args.ContainsKey("x")) v.x = Convert.ToSingle(m_Args["x"]);
		if (m_Args.ContainsKey("y")) v.y = Convert.ToSingle(m_Args["y"]);
		if (m_Args.ContainsKey("z")) v.z = Convert.ToSingle(m_Args["z"]);
		return v;
	}

	void Update()
	{
		if (m_bStopped) return;
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed < m_fDelay) return;
		if (!m_bRunning) Begin();

		float t = m_fTime > 0 ? (m_fElapsed - m_fDelay) / m_fTime : 1f;
		int nCycle = (int)Math.Floor(t);
		float p = t - nCycle;
		bool bDone = m_Loop == LoopType.none && t >= 1f;
		if (bDone) p = 1f;
		else if (m_Loop == LoopType.pingPong && nCycle % 2 == 1) p = 1f - p;
		Apply(m_vtFrom + (m_vtTo - m_vtFrom) * Ease(m_Ease, p));

		if (bDone) {
			m_bStopped = true;
			Destroy(this);
		}
	}

	private void Apply(Vector3 v)
	{
		switch (m_Kind) {
		case Kind.MoveTo:	transform.position = v; break;
		case Kind.ScaleTo:
		case Kind.ScaleBy:	transform.localScale = v; break;
		case Kind.MoveBy:	transform.Translate(v - m_vtLast); m_vtLast = v; break;
		case Kind.RotateBy:
			Vector3 d = v - m_vtLast;
			transform.Rotate(Vector3.right, d.x);
			transform.Rotate(Vector3.up, d.y);
			transform.Rotate(Vector3.forward, d.z);
			m_vtLast = v;
			break;
		}
	}

	// The easing curves: share of the way done at time share p (the back curves overshoot).
	private static float Ease(EaseType e, float p)
	{
		const float s = 1.70158f;
		float q = 1f - p;
		switch (e) {
		case EaseType.easeInQuad:		return p * p;
		case EaseType.easeOutQuad:		return 1f - q * q;
		case EaseType.easeInQuart:		return p * p * p * p;
		case EaseType.easeInOutQuart:	return p < 0.5f ? 8f * p * p * p * p : 1f - 8f * q * q * q * q;
		case EaseType.easeInOutExpo:
			if (p <= 0f || p >= 1f) return p;
			return p < 0.5f ? (float)Math.Pow(2, 20 * p - 10) / 2f : 1f - (float)Math.Pow(2, 10 - 20 * p) / 2f;
		case EaseType.easeInBack:		return p * p * ((s + 1f) * p - s);
		case EaseType.easeOutBack:		return 1f - q * q * ((s + 1f) * q - s);
		default:						return p;
		}
	}
}
