using UnityEngine;

public static class bl_MiniMapUtils
{
	/// <summary>
	/// Calculate the Mini Map position from a 3D Viewport point.
	/// </summary>
	/// <param name="viewPoint">Object View point</param>
	public static Vector3 CalculateMiniMapPosition(Vector3 viewPoint, RectTransform maxAnchor)
	{
		// Recentres a 0..1 viewport point on the rect's middle; width 200 and x 0.75 give 50.
		viewPoint = new Vector3 (viewPoint.x * maxAnchor.sizeDelta.x - (maxAnchor.sizeDelta.x * 0.5f), viewPoint.y * maxAnchor.sizeDelta.y - (maxAnchor.sizeDelta.y * 0.5f) , 0);
		return viewPoint;
	}

	public static bl_MiniMap GetMiniMap(int id = 0)
	{
		bl_MiniMap[] maps = GameObject.FindObjectsOfType<bl_MiniMap>();
		// Throws when fewer than id+1 minimaps exist in the scene.
		return maps[id];
	}
}
