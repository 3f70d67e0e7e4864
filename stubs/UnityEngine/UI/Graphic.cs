// Stand-in for the Unity engine's UI graphics (not the engine): Graphic, MaskableGraphic, Image, RawImage, Text and
// VertexHelper as plain holders of what the code sets; no meshes are built or drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VertexHelper : System.IDisposable
    {
        private readonly List<Vector3> _positions = new List<Vector3>();

        public int currentVertCount { get { return _positions.Count; } }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { _positions.Add(position); }
        public void Clear() { _positions.Clear(); }
        public void Dispose() { Clear(); }
    }

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        /// <summary>
        /// Unity's base Graphic returns a white texture here, not null.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }

        /// <summary>
        /// Unity only marks layout, vertices and material dirty for a later canvas rebuild. This
        /// builds a throwaway mesh at once and keeps nothing.
        /// </summary>
        public virtual void SetAllDirty()
        {
            using (VertexHelper vh = new VertexHelper())
            {
                OnPopulateMesh(vh);
            }
        }

        /// <summary>
        /// Unity tweens the CanvasRenderer colour over the duration and leaves color alone. This
        /// sets color at once and ignores duration and ignoreTimeScale, as CrossFadeColor does too.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = color;
            c.a = alpha;
            color = c;
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
        public override Texture mainTexture { get { return sprite != null ? sprite.texture : null; } }

        public void SetNativeSize()
        {
            Sprite shown = overrideSprite != null ? overrideSprite : sprite;
            RectTransform rect = transform as RectTransform;
            if (shown != null && rect != null)
            {
                rect.sizeDelta = shown.rect.size;
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return texture; } }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
    }
}
