// Stand-in for the engine's materials, renderers, lights and gizmos: plain state that nothing draws.
// Materials keep the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        internal Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }

        internal override Object CloneAsset() { return new Material(this); }
    }

    public class Renderer : Component
    {
        Material shared;
        [System.NonSerialized] Material instance;

        public bool enabled = true;

        public Material sharedMaterial { get { return shared; } set { shared = value; instance = null; } }

        /// <summary>This renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
                return instance;
            }
            set { shared = instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
