// Stand-in for the EZGUI interface kit (global namespace): tweens of scale, position, rotation and
// alpha, run each frame by EZAnimator with the delay, duration, interpolator and start and end
// delegates the scripts give. A negative duration is a pulse that goes there and back until stopped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZAnimation {
	public enum ANIM_MODE { By, To, FromTo }
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	internal GameObject target;
	Func<float[]> read;
	Action<float[]> write;
	float[] from, to;
	Interpolator interp;
	float duration, delay, elapsed;
	bool begun;
	CompletionDelegate onStart, onEnd;

	internal void Run(GameObject target, Func<float[]> read, Action<float[]> write, float[] from, float[] to, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) {
		this.target = target;
		this.read = read;
		this.write = write;
		this.from = from;
		this.to = to;
		this.interp = interp;
		this.duration = duration;
		this.delay = delay;
		onStart = startDel;
		onEnd = endDel;
		EZAnimator.instance.Add(this);
	}

	void Set(float[] a, float[] b, float t, float d) {
		float[] v = new float[a.Length];
		for (int i = 0; i < a.Length; i++) v[i] = interp(t, a[i], b[i] - a[i], d);
		write(v);
	}

	/// <summary>Advances the tween; true once it has ended.</summary>
	internal bool Tick(float seconds) {
		elapsed += seconds;
		if (elapsed < delay) return false;
		if (!begun) {
			begun = true;
			if (from == null) from = read();
			if (onStart != null) onStart(this);
		}
		float t = elapsed - delay;
		if (duration < 0) {
			float period = -duration, phase = t % (2 * period);
			if (phase < period) Set(from, to, phase, period); else Set(to, from, phase - period, period);
			return false;
		}
		if (t < duration) {
			Set(from, to, t, duration);
			return false;
		}
		write(to);
		if (onEnd != null) onEnd(this);
		return true;
	}

	internal static float[] V(Vector3 v) { return new float[] { v.x, v.y, v.z }; }
	internal static Vector3 V(float[] f) { return new Vector3(f[0], f[1], f[2]); }

	public static float linear(float t, float b, float c, float d) { return c * t / d + b; }

	public static float sinusInOut(float t, float b, float c, float d) { return -c / 2 * (Mathf.Cos(Mathf.PI * t / d) - 1) + b; }

	public static float circOut(float t, float b, float c, float d) {
		t = t / d - 1;
		return c * Mathf.Sqrt(1 - t * t) + b;
	}

	public static float bounceOut(float t, float b, float c, float d) {
		t /= d;
		if (t < 1 / 2.75f) return c * (7.5625f * t * t) + b;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return c * (7.5625f * t * t + .75f) + b; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return c * (7.5625f * t * t + .9375f) + b; }
		t -= 2.625f / 2.75f;
		return c * (7.5625f * t * t + .984375f) + b;
	}

	public static float elasticOut(float t, float b, float c, float d) {
		if (t == 0) return b;
		t /= d;
		if (t >= 1) return b + c;
		float p = d * .3f, s = p / 4;
		return c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b;
	}
}

public class AnimateScale : EZAnimation {
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) {
		return Do(sub, mode, sub.transform.localScale, dest, interp, dur, delay, startDel, del);
	}

	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) {
		AnimateScale a = new AnimateScale();
		a.Run(sub, () => V(sub.transform.localScale), v => sub.transform.localScale = V(v), mode == ANIM_MODE.FromTo ? V(start) : null, V(dest), interp, dur, delay, startDel, del);
		return a;
	}
}

public class AnimatePosition : EZAnimation {
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) {
		AnimatePosition a = new AnimatePosition();
		a.Run(sub, () => V(sub.transform.localPosition), v => sub.transform.localPosition = V(v), null, V(dest), interp, dur, delay, startDel, del);
		return a;
	}
}

public class AnimateRotation : EZAnimation {
	public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) {
		AnimateRotation a = new AnimateRotation();
		a.Run(sub, () => V(sub.transform.localEulerAngles), v => sub.transform.localEulerAngles = V(v), null, V(dest), interp, dur, delay, startDel, del);
		return a;
	}
}

public class FadeSpriteAlpha : EZAnimation {
	public static FadeSpriteAlpha Do(AutoSpriteControlBase sub, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) {
		FadeSpriteAlpha a = new FadeSpriteAlpha();
		Color c = sub.color;
		a.Run(sub.gameObject, () => new float[] { sub.color.a }, v => sub.SetColor(new Color(c.r, c.g, c.b, v[0])), null, new float[] { dest.a }, interp, dur, delay, startDel, del);
		return a;
	}
}

/// <summary>Runs the tweens: one object made when first asked for, updated with the other scripts.</summary>
public class EZAnimator : MonoBehaviour {
	static EZAnimator current;
	List<EZAnimation> running = new List<EZAnimation>();

	public static EZAnimator instance {
		get {
			if (!current) current = new GameObject("EZAnimator").AddComponent<EZAnimator>();
			return current;
		}
	}

	internal void Add(EZAnimation anim) { running.Add(anim); }

	public void Stop(GameObject obj) { running.RemoveAll(a => a.target == obj); }

	void Update() {
		foreach (EZAnimation a in running.ToArray()) {
			if (!running.Contains(a)) continue;
			if (!a.target || a.Tick(Time.realDeltaTime)) running.Remove(a);
		}
	}
}
