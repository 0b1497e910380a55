// Stand-in for 2D Toolkit (tk2d): plain components with the fields that src/ uses. Nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public Vector2 dimensions = new Vector2(50, 50);
    public Color color = Color.white;
}

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value { get; set; }
}

public class tk2dSpriteCollectionData : MonoBehaviour { }
