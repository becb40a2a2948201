using System;
using UnityEngine;

namespace EasyAnimation
{
	public class EasyAnimation_Enlarge : MonoBehaviour
	{
		public float animationTime = 0.25f;
		public EaseActionMethod easetype = EaseActionMethod.Linear;
		public bool isReverse;

		private Action mOnStart;
		private Action mOnEnd;
		private float mTime = -1;

		public void addListener(Action action, PlayActionType type)
		{
			if (type == PlayActionType.On_Start)
				mOnStart += action;
			else
				mOnEnd += action;
		}

		public void removeListener(Action action, PlayActionType type)
		{
			if (type == PlayActionType.On_Start)
				mOnStart -= action;
			else
				mOnEnd -= action;
		}

		public void rPlay()
		{
			mTime = 0;
			SetScale(0);
			if (mOnStart != null)
				mOnStart();
		}

		private void Update()
		{
			if (mTime < 0)
				return;
			mTime += Time.deltaTime;
			if (mTime < animationTime)
			{
				SetScale(mTime / animationTime);
				return;
			}
			mTime = -1;
			SetScale(1);
			if (mOnEnd != null)
				mOnEnd();
		}

		private void SetScale(float t)
		{
			transform.localScale = Vector3.one * Ease(isReverse ? 1 - t : t);
		}

		private float Ease(float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1;
			float u = 1 - t;
			switch (easetype)
			{
				case EaseActionMethod.SineEaseIn: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case EaseActionMethod.SineEaseOut: return (float)Math.Sin(t * Math.PI / 2);
				case EaseActionMethod.SineEaseInOut: return (1 - (float)Math.Cos(t * Math.PI)) / 2;
				case EaseActionMethod.BounceEaseOut: return Bounce(t);
				case EaseActionMethod.BackEaseOut: return 1 - c3 * u * u * u + c1 * u * u;
				case EaseActionMethod.BackEaseIn: return c3 * t * t * t - c1 * t * t;
				case EaseActionMethod.CubicEaseOut: return 1 - u * u * u;
				case EaseActionMethod.CubicEaseIn: return t * t * t;
				case EaseActionMethod.CubicEaseInOut: return t < 0.5f ? 4 * t * t * t : 1 - 4 * u * u * u;
				default: return t;
			}
		}

		private static float Bounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d)
				return n * t * t;
			if (t < 2 / d)
				return n * (t -= 1.5f / d) * t + 0.75f;
			if (t < 2.5f / d)
				return n * (t -= 2.25f / d) * t + 0.9375f;
			return n * (t -= 2.625f / d) * t + 0.984375f;
		}
	}
}
