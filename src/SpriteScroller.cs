using UnityEngine;

/// <summary> Slides a sprite in a loop, e.g. the surface of water. </summary>
public class SpriteScroller : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer m_Renderer = null;

	private float m_Offset = 0f;

	private const float SPEED = 0.1f;
	private const float LENGTH = 0.25f;

	/// <summary> Neighbouring blocks start at different points so their sprites join up. </summary>
	public void Initialize(ABlock block)
	{
		m_Offset = ABlock.GridToLocal(block.X, block.Y).x * LENGTH;
	}

	private void Update()
	{
		if (m_Renderer != null)
		{
			float x = (Time.time * SPEED + m_Offset) % LENGTH;
			m_Renderer.transform.localPosition = new Vector3(x, x * -0.5f, 0f);
		}
	}
}
