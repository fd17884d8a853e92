// Plain stand-in for the Unity engine's rendering: nothing is drawn. Cameras are switched on and
// off and call their image effects each frame; renderers, materials, meshes and text meshes only
// hold what the scripts set.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return PlayerLoop.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && !c.destroyed && c.CompareTag("MainCamera")); }
        }

        static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();

        // An enabled camera calls OnRenderImage on the enabled behaviours of its GameObject.
        internal static void RenderAll()
        {
            foreach (var cam in PlayerLoop.components.OfType<Camera>().Where(c => c.isActiveAndEnabled && !c.destroyed).ToList())
                foreach (var mb in cam.GetComponents<MonoBehaviour>())
                    if (mb.started && mb.isActiveAndEnabled) PlayerLoop.Send(mb, "OnRenderImage", source, destination);
        }
    }

    public class Material : Object { }
    public class RenderTexture : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv, uv2;
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 1;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public static class StaticBatchingUtility
    {
        /// <summary>Batching is the renderer's work: nothing to do here.</summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
