// Stand-in for the Unity engine's Font and TextAnchor (not the engine): a plain font asset; no glyphs.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Font : Object
    {
        internal Font() { }
    }
}
