using System;
using UnityEngine;

/// <summary> Camera placement of a level for one screen orientation. </summary>
[Serializable]
public class LevelCameraData
{
	public Vector2 Offset;
	public float Zoom;
	public float IntroOffset;
}
