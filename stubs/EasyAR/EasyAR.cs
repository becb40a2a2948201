// Stand-in for the EasyAR SDK (Unity plug-in): an image tracker whose camera "sees" the host's picture file, and image targets found by that file.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EasyAR
{
	public enum StorageType { App, Assets, Absolute, Json }

	public static class ARHost
	{
		public static string CameraPicture;

		static ARHost() { Host.resets.Add(Reset); }

		public static void Reset() { CameraPicture = null; }
	}

	public abstract class TargetAbstractBehaviour : MonoBehaviour
	{
		public event Action<TargetAbstractBehaviour> TargetFound;
		public event Action<TargetAbstractBehaviour> TargetLost;
		internal bool found;

		protected virtual void Awake() { }
		protected virtual void Update() { }

		internal void Track(bool seen, float distance)
		{
			if (seen == found) return;
			found = seen;
			if (seen)
			{
				gameObject.SetActive(true);
				Camera cam = Camera.main;
				if (cam != null)
				{
					// The pose is set once, at a fixed distance in front of the main camera,
					// whereas EasyAR updates a found target's pose from tracking every frame.
					transform.position = cam.transform.position + cam.transform.forward * distance;
					transform.rotation = cam.transform.rotation * Quaternion.Euler(-90, 0, 0);
				}
				if (TargetFound != null) TargetFound(this);
			}
			else
			{
				if (TargetLost != null) TargetLost(this);
				gameObject.SetActive(false);
			}
		}
	}

	public class ImageTargetBaseBehaviour : TargetAbstractBehaviour
	{
		public string Path;
		public string Name;
		public Vector2 Size;
		public StorageType Storage = StorageType.Assets;
		ImageTrackerBehaviour tracker;

		internal string FullPath
		{
			get
			{
				if (string.IsNullOrEmpty(Path)) return null;
				return System.IO.Path.GetFullPath(Storage == StorageType.Assets ? System.IO.Path.Combine(Application.streamingAssetsPath, Path) : Path);
			}
		}

		public bool Bind(ImageTrackerBehaviour tracker)
		{
			if (this.tracker != null) this.tracker.targets.Remove(this);
			this.tracker = tracker;
			if (tracker == null) return false;
			tracker.targets.Add(this);
			if (!found) gameObject.SetActive(false);
			return true;
		}

		public bool SetupWithImage(string path, StorageType storageType, string name, Vector2 size)
		{
			Path = path;
			Storage = storageType;
			Name = name;
			Size = size;
			return File.Exists(FullPath);
		}
	}

	public class ImageTargetBehaviour : ImageTargetBaseBehaviour { }

	public class ImageTrackerBehaviour : MonoBehaviour
	{
		internal readonly List<ImageTargetBaseBehaviour> targets = new List<ImageTargetBaseBehaviour>();
		bool running = true;

		public void StartTrack() { running = true; }

		public void StopTrack()
		{
			running = false;
			Track();
		}

		void Update() { Track(); }

		void Track()
		{
			// A target counts as found when the host's picture path names the same file as the
			// target's image, instead of EasyAR recognizing the image in camera frames.
			string pic = ARHost.CameraPicture, seen = null;
			if (running && !string.IsNullOrEmpty(pic))
				seen = System.IO.Path.GetFullPath(File.Exists(pic) || System.IO.Path.IsPathRooted(pic) ? pic : System.IO.Path.Combine(Application.streamingAssetsPath, pic));
			targets.RemoveAll(t => t == null);
			foreach (var t in targets.ToArray())
				t.Track(seen != null && t.FullPath != null && Key(t.FullPath) == Key(seen), Mathf.Max(1, Mathf.Max(t.Size.x, t.Size.y) * 1.5f));
		}

		// A picture under the source tree's StreamingAssets is the same file as the program's copy.
		static string Key(string path) { int i = path.LastIndexOf("StreamingAssets"); return i < 0 ? path : path.Substring(i); }
	}
}
