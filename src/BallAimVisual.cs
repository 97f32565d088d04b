using UnityEngine;

/// <summary> Marker that shows where the ball is aimed. </summary>
public class BallAimVisual : MonoBehaviour
{
	#region Functions

	/// <summary> Places the marker on the neighbouring tile in dir. </summary>
	public void SetDirection(EDirection dir)
	{
		Vector3 offset = Vector3.zero;
		switch (dir)
		{
			case EDirection.NE: offset = new Vector3(0.5f, -0.25f, 0f); break;
			case EDirection.SW: offset = new Vector3(-0.5f, 0.25f, 0f); break;
			case EDirection.SE: offset = new Vector3(-0.5f, -0.25f, 0f); break;
			case EDirection.NW: offset = new Vector3(0.5f, 0.25f, 0f); break;
		}

		transform.localPosition = offset;
	}

	public void SetVisible(bool visible)
	{
		gameObject.SetActive(visible);
	}

	#endregion
}
