// Stand-in for the 2D Toolkit (tk2d) sprite library (not the library): plain component holders that keep what the code sets.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string spriteCollectionName;

    public int GetSpriteIdByName(string name)
    {
        // Always gives -1 for any name in this stub, whereas tk2d looks the name up in the
        // collection.
        return -1;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        LowerLeft,
        LowerCenter,
        LowerRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        UpperLeft,
        UpperCenter,
        UpperRight
    }

    public Anchor anchor = Anchor.MiddleCenter;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public string spriteName;

    public void SetSprite(string name)
    {
        // Only the name is stored in this stub: spriteId is left as it was, while tk2d resolves
        // the name to an id.
        spriteName = name;
    }

    public void SetSprite(tk2dSpriteCollectionData collection, string name)
    {
        Collection = collection;
        spriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteCollectionSize
{
    public enum Type
    {
        Explicit,
        PixelsPerMeter
    }

    public Type type;
    public float pixelsPerMeter = 100f;
}

public class tk2dSpriteFromTexture : MonoBehaviour
{
    public tk2dSpriteCollectionSize spriteCollectionSize = new tk2dSpriteCollectionSize();
    public Texture texture;
    public tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.MiddleCenter;

    public void ForceBuild()
    {
    }
}

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
