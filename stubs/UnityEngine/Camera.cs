// Stand-in for UnityEngine.Camera (Unity engine): perspective/orthographic projection on the stand-in Screen, no drawing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled)
                    {
                        list.Add(c);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Both are always the whole Screen in this stub, and so is aspect. Unity's pixelWidth and
        /// pixelHeight follow the camera's viewport rect, which this stub has no field for.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            if (h == 0f)
            {
                return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, p.z);
            }
            float x = p.x / (h * aspect);
            float y = p.y / h;
            return new Vector3((x + 1f) * 0.5f * pixelWidth, (y + 1f) * 0.5f * pixelHeight, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = position.x / pixelWidth * 2f - 1f;
            float y = position.y / pixelHeight * 2f - 1f;
            Quaternion rot = transform.rotation;
            if (orthographic)
            {
                Vector3 o = new Vector3(x * orthographicSize * aspect, y * orthographicSize, nearClipPlane);
                return new Ray(transform.position + rot * o, rot * Vector3.forward);
            }
            float h = HalfHeight(1f);
            Vector3 d = new Vector3(x * h * aspect, y * h, 1f);
            return new Ray(transform.position + rot * (d * nearClipPlane), rot * d);
        }
    }
}
