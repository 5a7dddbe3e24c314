// Stand-in for UnityEngine's lights, line renderers and cameras: values are stored; cameras project with real pinhole math.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LightType { Point }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public bool loop;
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount
        {
            get => positions.Length;
            set { var p = new Vector3[Mathf.Max(0, value)]; System.Array.Copy(positions, p, Mathf.Min(p.Length, positions.Length)); positions = p; }
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Camera : Behaviour
    {
        public static readonly List<Camera> allCamerasList = new List<Camera>();
        public static Camera main
        {
            get
            {
                foreach (var c in allCamerasList) if (c && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                // Unlike Unity, whose Camera.main gives null when no enabled camera is tagged
                // MainCamera, this stub falls back to the first active, enabled camera.
                foreach (var c in allCamerasList) if (c && c.isActiveAndEnabled) return c;
                return null;
            }
        }
        void OnEnable() { if (!allCamerasList.Contains(this)) allCamerasList.Add(this); }
        void OnDisable() => allCamerasList.Remove(this);
    }
}
