// Stand-in for the Unity engine's renderers (not the engine): plain holders of materials, sprite, color and sorting; no drawing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { _materials = new[] { value }; }
        }

        public Material material
        {
            // Returns the shared material itself in this stub; Unity gives this renderer its own
            // copy on first access.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material[] materials
        {
            get { return sharedMaterials; }
            set { sharedMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
