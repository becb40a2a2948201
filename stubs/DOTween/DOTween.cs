// Stand-in for DOTween (DG.Tweening): transform tweens advanced each frame by Time.deltaTime from a runner object, default ease OutQuad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal Transform target;
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		internal bool Advance(float dt)
		{
			if (target == null) return true;
			elapsed += dt;
			float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
			// Every tween eases with OutQuad here, because t * (2 - t) is fixed. DOTween uses
			// OutQuad only as its default and lets each tween choose another ease.
			apply(t * (2 - t));
			if (t < 1) return false;
			if (onComplete != null) onComplete();
			return true;
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		static DOTween() { Host.resets.Add(Reset); }

		internal static Tweener Add(Transform target, float duration, Action<float> apply)
		{
			if (runner == null)
			{
				runner = new GameObject("[DOTween]", typeof(DOTweenComponent));
				UnityEngine.Object.DontDestroyOnLoad(runner);
			}
			var t = new Tweener { target = target, duration = duration, apply = apply };
			tweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			foreach (var t in tweens.ToArray())
				if (tweens.Contains(t) && t.Advance(dt)) tweens.Remove(t);
		}

		public static int CompleteAll()
		{
			var all = tweens.ToArray();
			tweens.Clear();
			foreach (var t in all) t.Advance(float.MaxValue);
			return all.Length;
		}

		public static void Reset()
		{
			tweens.Clear();
			if (runner != null) UnityEngine.Object.DestroyImmediate(runner);
			runner = null;
		}
	}

	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.position;
			return DOTween.Add(target, duration, e => target.position = Vector3.Lerp(from, endValue, e));
		}

		public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			Quaternion from = target.rotation;
			return DOTween.Add(target, duration, e => target.rotation = Quaternion.Slerp(from, endValue, e));
		}

		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
		{
			Vector3 dir = towards - target.position;
			return dir == Vector3.zero ? DOTween.Add(target, duration, e => { }) : target.DORotateQuaternion(Quaternion.LookRotation(dir), duration);
		}
	}
}
