using UnityEngine;

/// <summary> Colours of a world. </summary>
public class WorldPaletteData : ScriptableObject
{
	public Color BackgroundColor;
}
