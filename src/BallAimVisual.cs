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
			case EDirection.NE: offset = ABlock.GridToLocal(1, 0); break;
			case EDirection.SW: offset = ABlock.GridToLocal(-1, 0); break;
			case EDirection.SE: offset = ABlock.GridToLocal(0, 1); break;
			case EDirection.NW: offset = ABlock.GridToLocal(0, -1); break;
		}

		transform.localPosition = offset;
	}

	public void SetVisible(bool visible)
	{
		gameObject.SetActive(visible);
	}

	#endregion
}
