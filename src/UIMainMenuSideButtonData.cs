/*
 * Asset data: an icon, a gamepad sprite and a label key.
 */
using UnityEngine;

public class UIMainMenuSideButtonData : ScriptableObject
{
	public Sprite Icon;
	public Sprite Gamepad;
	public string LabelKey;
}
