using UnityEngine;

/// <summary>
/// Structure to store information of a MM Item.
/// </summary>
[System.Serializable]
public class bl_MMItemInfo
{
	public Vector3 Position;
	public Transform Target;
	public bool Interactable;
	public Sprite Sprite;
	public float Size = 12;
	public Color Color = new Color(1,1,1,0.95f);
	public ItemEffect Effect = ItemEffect.Fade;

	/// <summary>
	/// Only one of Position or Target is set here; the other keeps its default.
	/// </summary>
	public bl_MMItemInfo(Vector3 position) { this.Position = position; }
	public bl_MMItemInfo(Transform target) { this.Target = target; }
}
