/*
 * Stand-in for the DOTween plug-in (DG.Tweening): moves, scales and anchor moves that go from the
 * current value to the end value over their duration on scaled time, a step each frame, linearly
 * whatever the ease, and call OnComplete on arrival.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutBack, InBack, OutBounce, OutElastic }

	public delegate void TweenCallback();

	public class Tween
	{
		internal static List<Tween> all = new List<Tween>();
		Component target;
		Vector3 from, to;
		Action<Vector3> set;
		float duration, elapsed;
		TweenCallback done;

		internal static Tween Run(Component target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
		{
			var t = new Tween { target = target, from = from, to = to, duration = duration, set = set };
			all.Add(t);
			return t;
		}

		public Tween SetEase(Ease ease) => this;
		public Tween OnComplete(TweenCallback action) { done = action; return this; }

		internal static void UpdateAll(float dt)
		{
			foreach (var t in all.ToArray())
			{
				if (!t.target) { all.Remove(t); continue; }
				t.elapsed += dt;
				float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
				t.set(t.from + (t.to - t.from) * k);
				if (k < 1) continue;
				all.Remove(t);
				t.done?.Invoke();
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOMoveX(this Transform t, float endValue, float duration) =>
			Tween.Run(t, t.position, new Vector3(endValue, t.position.y, t.position.z), duration, v => t.position = new Vector3(v.x, t.position.y, t.position.z));
		public static Tween DOMoveY(this Transform t, float endValue, float duration) =>
			Tween.Run(t, t.position, new Vector3(t.position.x, endValue, t.position.z), duration, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
		public static Tween DOScale(this Transform t, Vector3 endValue, float duration) =>
			Tween.Run(t, t.localScale, endValue, duration, v => t.localScale = v);
		/// <summary>
		/// snapping is ignored here; in DOTween, true rounds the tweened values to whole numbers.
		/// </summary>
		public static Tween DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping) =>
			Tween.Run(t, t.anchoredPosition, endValue, duration, v => t.anchoredPosition = v);
	}
}
