// Part of the engine stand-in: renderers, materials, lights, particles and cameras, stored and never drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Materials, renderers, lights, particles and cameras only hold their values; nothing is
    /// drawn.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal readonly HashSet<string> keywords = new HashSet<string>();
        public Material() { }
        internal Material Copy()
        {
            var m = new Material { name = name };
            foreach (var p in values) m.values[p.Key] = p.Value;
            m.keywords.UnionWith(keywords);
            return m;
        }
        public Color color { get => values.TryGetValue("_Color", out object v) ? (Color)v : Color.white; set => SetColor("_Color", value); }
        public void SetColor(string n, Color c) => values[n] = c;
        public void SetFloat(string n, float f) => values[n] = f;
        public float GetFloat(string n) => values.TryGetValue(n, out object v) ? (float)v : 0;
        public void EnableKeyword(string k) => keywords.Add(k);
    }

    public class Renderer : Component
    {
        Material m_Material;
        [System.NonSerialized] Renderer m_Owner;
        public bool enabled { get; set; } = true;
        // Each renderer gets its own instance, a clone's included.
        public Material material
        {
            get { if (m_Owner != this) { m_Material = m_Material == null ? new Material() : m_Material.Copy(); m_Owner = this; } return m_Material; }
            set { m_Material = value; m_Owner = this; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Play only sets a flag and emits nothing, and isPlaying stays true until Stop, whereas a
    /// non-looping Unity system stops by itself.
    /// </summary>
    public class ParticleSystem : Component
    {
        bool m_Playing;
        public bool isPlaying => m_Playing;
        public void Play() => m_Playing = true;
        public void Stop() => m_Playing = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        // Pinhole projection over the screen size; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = l.z == 0 ? 1e-5f : l.z;
            return new Vector3(Screen.width * 0.5f + l.x * f / z, Screen.height * 0.5f + l.y * f / z, l.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 p) => cam == null ? (Vector2)p : (Vector2)cam.WorldToScreenPoint(p);
    }
}
