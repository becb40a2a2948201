// Stand-in for UnityEngine.Input (Unity engine): touches, mouse, keys, acceleration and gyro that the host sets for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        static Touch[] frameTouches = new Touch[0];
        static readonly Dictionary<int, Vector2> lastTouch = new Dictionary<int, Vector2>();
        static readonly bool[] down = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
        public static bool GetMouseButtonDown(int b) { return down[b]; }
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }

        // Host API: the touches of the next frame. The first one also drives mouse button 0, as Unity's touch-mouse simulation does.
        public static void SetTouches(params Touch[] list)
        {
            frameTouches = (Touch[])list.Clone();
            for (int i = 0; i < frameTouches.Length; i++)
            {
                Touch t = frameTouches[i];
                if (t.phase == TouchPhase.Moved && t.deltaPosition == Vector2.zero && lastTouch.TryGetValue(t.fingerId, out Vector2 last))
                    frameTouches[i].deltaPosition = t.position - last;
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) lastTouch.Remove(t.fingerId);
                else lastTouch[t.fingerId] = t.position;
            }
            if (frameTouches.Length == 0) return;
            Touch p = frameTouches[0];
            mousePosition = p.position;
            down[0] |= p.phase == TouchPhase.Began;
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetAcceleration(Vector3 a) { acceleration = a; }
        public static void SetGyro(Quaternion attitude) { gyro.attitude = attitude; }

        // Called by the host after each frame: one-frame touches, clicks and key presses end.
        public static void EndFrame()
        {
            // Touches last one frame here, so the host must set a held finger again each frame;
            // Unity keeps reporting a held touch every frame, with phase Stationary or Moved.
            frameTouches = new Touch[0];
            for (int i = 0; i < 3; i++) down[i] = false;
            keysDown.Clear();
        }

        public static void Reset()
        {
            EndFrame();
            lastTouch.Clear();
            mousePosition = acceleration = Vector3.zero;
            gyro = new Gyroscope();
        }
    }
}
