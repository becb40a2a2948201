/*
 * Scales its object from 0 up to 1 over animationTime seconds, or from 1 down to 0 when isReverse
 * is set. rPlay restarts the run at zero and fires the start listeners. Update then advances mTime
 * each frame until it passes animationTime, snaps to the final scale and fires the end listeners.
 */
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
		/// <summary>
		/// −1 means idle; Update does nothing until rPlay sets it to 0.
		/// </summary>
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

		// The views ask for BackEaseOut; any other curve runs linear.
		private float Ease(float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1;
			float u = 1 - t;
			// BackEaseOut overshoots: t = 0.5 gives u = 0.5 and 1 − 0.3377 + 0.4254 ≈ 1.088, yet
			// it still gives 0 at t = 0 and 1 at t = 1.
			return easetype == EaseActionMethod.BackEaseOut ? 1 - c3 * u * u * u + c1 * u * u : t;
		}
	}
}
