using System.Collections.Generic;
using UnityEngine;
using LSTools;

/// <summary> Custom class that manages the background of the camera. </summary>
public class CameraBackgroundManager : CachedMonoBehaviour
{
	#region SerializedFields

	// List of planes that make up the background.
	[SerializeField]
	private List<CameraBackgroundPlane> m_Planes;
	#endregion

	#region Fields

	/// <summary> Cached reference to the camera we'll use for reference. </summary>
	private CameraController m_Camera = null;
	#endregion
	
	#region Functions

	/// <summary> Initializes the class. </summary>
	/// <param name="cam"> Camera to follow. </param>
	public void Initialize(CameraController cam)
	{
		// Planes are initialized before any update runs; Update does nothing until a camera is set
		// here.
		m_Camera = cam;

		//Initialize.
		for(int i = 0; i < m_Planes.Count; ++i)
		{
			CameraBackgroundPlane plane = m_Planes[i];

			// Null entries in the list are skipped here and in Update.
			if (plane != null)
			{
				plane.Initialize();
			}
		}
	}

	/// <summary> Free running function at 'every single frame'.</summary>
	private void Update()
	{
		if (m_Camera != null)
		{
			CameraBackgroundPlane plane;

			for(int i = 0; i < m_Planes.Count; ++i)
			{
				plane = m_Planes[i];

				if(plane != null)
				{
					plane.UpdatePosition(m_Camera);
				}
			}
		}
	}
	#endregion
}
