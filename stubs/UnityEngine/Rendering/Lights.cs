// Stand-in for UnityEngine's lights, line and trail renderers and cameras: values are stored; cameras project with real pinhole math.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public bool useWorldSpace = true, loop;
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount
        {
            get => positions.Length;
            set { var p = new Vector3[Mathf.Max(0, value)]; System.Array.Copy(positions, p, Mathf.Min(p.Length, positions.Length)); positions = p; }
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] newPositions) { positionCount = newPositions.Length; System.Array.Copy(newPositions, positions, newPositions.Length); }
        public int GetPositions(Vector3[] result) { int n = Mathf.Min(result.Length, positions.Length); System.Array.Copy(positions, result, n); return n; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f, startWidth = 1f, endWidth = 1f, widthMultiplier = 1f, minVertexDistance = 0.1f;
        public Color startColor = Color.white, endColor = Color.white;
        public bool emitting = true, autodestruct;
        public void Clear() { }
    }

    public class Camera : Behaviour
    {
        public static readonly List<Camera> allCamerasList = new List<Camera>();
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, aspect = 16f / 9f, depth;
        public int pixelWidth = 1920, pixelHeight = 1080, cullingMask = -1;
        public Color backgroundColor = Color.black;
        public static Camera main
        {
            get
            {
                foreach (var c in allCamerasList) if (c && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                foreach (var c in allCamerasList) if (c && c.isActiveAndEnabled) return c;
                return null;
            }
        }
        void OnEnable() { if (!allCamerasList.Contains(this)) allCamerasList.Add(this); }
        void OnDisable() => allCamerasList.Remove(this);

        float Focal => pixelHeight * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.InverseTransformPoint(position);
            float z = Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3(pixelWidth * 0.5f + p.x * Focal / z, pixelHeight * 0.5f + p.y * Focal / z, p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.TransformPoint(new Vector3((position.x - pixelWidth * 0.5f) * position.z / Focal, (position.y - pixelHeight * 0.5f) * position.z / Focal, position.z));
        public Vector3 WorldToViewportPoint(Vector3 position) { var s = WorldToScreenPoint(position); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Ray ScreenPointToRay(Vector3 position)
        {
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, (far - transform.position).normalized);
        }
        public Ray ViewportPointToRay(Vector3 position) => ScreenPointToRay(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
    }
}
