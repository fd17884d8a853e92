// Plain stand-in for the Standard Assets image-effects base: distortion is a renderer's work, and
// no renderer runs here, so RenderDistortion draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        Material _material;
        protected Material material
        {
            get { return _material ?? (_material = new Material { name = GetType().Name }); }
        }
    }

    public static class ImageEffects
    {
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) { }
    }
}
