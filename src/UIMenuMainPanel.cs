/*
 * Resets position and size after reparenting, so the main panel fills the area its anchors span.
 */
using SolneVel;
using UnityEngine;

public class UIMenuMainPanel : AUIPanel
{
	public void ResizeAfterReparenting()
	{
		RectTransform rt = this.Transform as RectTransform;
		if (rt != null)
		{
			rt.localPosition = Vector3.zero;
			rt.sizeDelta = Vector2.zero;
		}
	}
}
