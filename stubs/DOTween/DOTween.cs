// Stand-in for the DOTween plug-in (DG.Tweening): a tween moves its value over the frames of its
// duration, ends exactly on the end value, then fires OnComplete; a killed tween fires nothing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InBack, OutBack, InOutBack }

	public class Tween
	{
		private static readonly List<Tween> running = new List<Tween>();
		private static bool hooked;
		internal float duration, elapsed;
		internal Action<float> apply;
		internal Func<bool> alive = () => true;
		internal TweenCallback onComplete;
		internal Ease ease = Ease.OutQuad;
		public bool active { get; private set; } = true;

		internal static T Start<T>(T t) where T : Tween
		{
			if (!hooked) { hooked = true; PlayerLoop.AfterCoroutines += Tick; PlayerLoop.Resetting += running.Clear; }
			running.Add(t);
			return t;
		}

		private static void Tick()
		{
			foreach (var t in running.ToArray())
			{
				if (!t.active) { running.Remove(t); continue; }
				if (!t.alive()) { t.Kill(); continue; }
				t.elapsed += Time.deltaTime;
				float k = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
				t.apply?.Invoke(k >= 1f ? 1f : Eval(t.ease, k));
				if (k >= 1f)
				{
					t.active = false;
					running.Remove(t);
					t.onComplete?.Invoke();
				}
			}
		}

		private static float Eval(Ease e, float k)
		{
			switch (e)
			{
				case Ease.Linear: return k;
				case Ease.InSine: return 1f - Mathf.Cos(k * Mathf.PI / 2f);
				case Ease.OutSine: return Mathf.Sin(k * Mathf.PI / 2f);
				case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * k) - 1f) / 2f;
				case Ease.InExpo: return k == 0f ? 0f : Mathf.Pow(2f, 10f * k - 10f);
				case Ease.OutExpo: return 1f - Mathf.Pow(2f, -10f * k);
				case Ease.InOutExpo: return k < 0.5f ? Mathf.Pow(2f, 20f * k - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * k + 10f)) / 2f;
				case Ease.InCirc: return 1f - Mathf.Sqrt(1f - k * k);
				case Ease.OutBack: { const float c = 1.70158f; return 1f + (c + 1f) * Mathf.Pow(k - 1f, 3f) + c * Mathf.Pow(k - 1f, 2f); }
				// InQuad, InOutQuad, the cubic curves, OutCirc, InOutCirc, InBack and InOutBack
				// all fall through to OutQuad here, while DOTween gives each its own curve.
				default: return 1f - (1f - k) * (1f - k);
			}
		}

		public void Kill(bool complete = false)
		{
			if (!active) return;
			active = false;
			running.Remove(this);
			if (complete) { apply?.Invoke(1f); onComplete?.Invoke(); }
		}
	}

	public class Tweener : Tween { }

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		private static Tweener To(Component target, float duration, Func<float> get, Action<float> set, float end)
		{
			float start = get();
			return Tween.Start(new Tweener { duration = duration, apply = k => set(start + (end - start) * k), alive = () => target != null });
		}

		private static Tweener To(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
		{
			Vector3 start = get();
			return Tween.Start(new Tweener { duration = duration, apply = k => set(start + (end - start) * k), alive = () => target != null });
		}

		public static Tweener DOFade(this AudioSource a, float end, float duration) => To(a, duration, () => a.volume, v => a.volume = v, end);

		public static Tweener DOFade(this CanvasGroup g, float end, float duration) => To(g, duration, () => g.alpha, v => g.alpha = v, end);

		public static Tweener DOFade(this Graphic g, float end, float duration) => To(g, duration, () => g.color.a, v => g.color.a = v, end);

		public static Tweener DOFade(this SpriteRenderer s, float end, float duration) => To(s, duration, () => s.color.a, v => s.color.a = v, end);

		/// <summary>
		/// snapping is ignored here; in DOTween it rounds the moved value to whole numbers.
		/// </summary>
		public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false) =>
			To(t, duration, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end);

		public static Tweener DOScale(this Transform t, float end, float duration) => To(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(end, end, end));

		public static Tweener DOScale(this Transform t, Vector3 end, float duration) => To(t, duration, () => t.localScale, v => t.localScale = v, end);

		public static Tweener DOScaleX(this Transform t, float end, float duration) =>
			To(t, duration, () => t.localScale.x, v => t.localScale = new Vector3(v, t.localScale.y, t.localScale.z), end);
	}

	public static class DOVirtual
	{
		/// <summary>
		/// ignoreTimeScale is ignored: the delay advances by Time.deltaTime, whereas DOTween with
		/// true runs it on unscaled time.
		/// </summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
			Tween.Start(new Tween { duration = delay, onComplete = callback });
	}
}
