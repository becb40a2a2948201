// The project's own EasyAR helper: starts the AR tracker, makes image targets from StreamingAssets pictures.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace EasyAR
{
	public static class EasyARTools
	{
		/// <summary>
		/// Reuses the first tracker in the scene or creates one on a new "EasyAR" object, so
		/// targets and InitAR share it.
		/// </summary>
		static ImageTrackerBehaviour Tracker()
		{
			var tracker = UnityEngine.Object.FindObjectOfType<ImageTrackerBehaviour>();
			return tracker != null ? tracker : new GameObject("EasyAR").AddComponent<ImageTrackerBehaviour>();
		}

		public static void InitAR(Action ready, float delay = 0)
		{
			// The coroutine runs on the tracker's MonoBehaviour; ready fires after delay seconds,
			// or one frame later when delay is zero or less.
			Tracker().StartCoroutine(Ready(ready, delay));
		}

		static IEnumerator Ready(Action ready, float delay)
		{
			yield return delay > 0 ? new WaitForSeconds(delay) : null;
			if (ready != null) ready();
		}

		public static string GetARDataPath(string name, ResourceSource source)
		{
			// For example, name "ar1.png" from ResourceSource.lobby gives
			// <streamingAssets>/lobby/ar1.png.
			return Path.Combine(Application.streamingAssetsPath, source.ToString(), name);
		}

		public static T CreateTarget<T>(string name, Vector2 size, ResourceSource source) where T : ImageTargetBaseBehaviour
		{
			var target = new GameObject(name).AddComponent<T>();
			// Bound to the tracker before SetupWithImage loads the picture from that absolute
			// path.
			target.Bind(Tracker());
			target.SetupWithImage(GetARDataPath(name, source), StorageType.Absolute, name, size);
			return target;
		}

		public static void StartTrack()
		{
			// Unlike Tracker(), the start and stop calls never create a tracker; with none in the
			// scene they do nothing.
			var tracker = UnityEngine.Object.FindObjectOfType<ImageTrackerBehaviour>();
			if (tracker != null) tracker.StartTrack();
		}

		public static void StopTrack()
		{
			var tracker = UnityEngine.Object.FindObjectOfType<ImageTrackerBehaviour>();
			if (tracker != null) tracker.StopTrack();
		}
	}
}
