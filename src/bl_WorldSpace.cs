/*
 * Editor gizmo: when selected, it draws a filled and a wire box at the RectTransform's local
 * position, sized from sizeDelta with height 2.
 */
using UnityEngine;

public class bl_WorldSpace : MonoBehaviour {

	[Header ("Use UI editor Tool for scale the wordSpace")]
	public Color GizmoColor = new Color (1,1,1, 0.75f);

	void OnDrawGizmosSelected()
	{
		RectTransform r = this.GetComponent<RectTransform> ();
		Vector3 s = r.sizeDelta;
		Vector3 p = r.localPosition;
		
		Gizmos.color = GizmoColor;
		Gizmos.DrawCube (p, new Vector3 (s.x, 2, s.y));
		Gizmos.DrawWireCube (p, new Vector3 (s.x, 2, s.y));
	}
}
