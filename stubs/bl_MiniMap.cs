// Stand-in for the UGUI MiniMap asset: the minimap behaviour of the scene and the item effects.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
}

public enum ItemEffect
{
    Fade,
}
