// Stand-in for TextMesh Pro (TMPro, not the package): TMP_Text and TextMeshProUGUI hold what the code writes; no layout
// or mesh.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = string.Empty;

        public virtual string text { get { return _text; } set { _text = value ?? string.Empty; } }
        public float fontSize { get; set; } = 36f;
        public bool enableAutoSizing { get; set; }
        public Material fontSharedMaterial { get; set; }
        public Material fontMaterial
        {
            get { return fontSharedMaterial ?? (fontSharedMaterial = new Material(Shader.Find("TextMeshPro/Distance Field"))); }
            set { fontSharedMaterial = value; }
        }

        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
