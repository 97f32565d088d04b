using UnityEngine;
using LSTools;

/// <summary> Custom class that handles a single plane in the background parallax array. </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class CameraBackgroundPlane : CachedMonoBehaviour
{
	#region SerializedFields
	/// <summary> Sprite Renderer we'll use reposition. </summary>
	[SerializeField]
	private SpriteRenderer m_Renderer = null;
	#endregion

	#region Fields

	/// <summary> Where this plane is when the game starts. </summary>
	private Vector3 m_InitialPosition = Vector3.zero;
	#endregion

	#region PrivateConstants

	//Value we'll move the planes back by
	private const float OFFSET_VALUE = -0.03f;
	#endregion

	#region UnityMsg
	/// <summary>
	/// Awake fills the renderer at runtime when the serialized reference is empty.
	/// </summary>
	private void Awake()
	{
		//In case the field hasn't been loaded from inspector.
		FindReferences();
	}
	#endregion

	#region Functions

	/// <summary> Initializes the class. </summary>
	public void Initialize()
	{
		//Cache initial position.
		m_InitialPosition = Transform.localPosition;
	}

	/// <summary> Updates the position of the plane based on the camera's. </summary>
	/// <param name="cam"> The camera with the position target. </param>
	public void UpdatePosition(CameraController cam)
	{
		Transform.localPosition = m_InitialPosition + cam.Transform.position * OFFSET_VALUE;
	}

	private void OnValidate()
	{
		FindReferences();
	}

	private void FindReferences()
	{
		if (m_Renderer == null)
		{
			m_Renderer = GetComponent<SpriteRenderer>();
		}
	}
	#endregion
}
