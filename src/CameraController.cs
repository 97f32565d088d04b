/*
 * Drives the level camera through three Cinemachine virtual cameras (intro, game and outro) and
 * the background color of the real camera. Awake sets a default orthographic size by screen
 * orientation, records the game camera's starting local position and seeds both color fields from
 * the camera. SetCameraIntro then places the cameras from the level's camera data, leaves only the
 * intro camera active and turns the game camera on two frames later through a coroutine;
 * SetCameraOutro later activates the outro camera. FixedUpdate eases the background color toward
 * its target, while ForceBackgroundColor snaps it.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using LSTools;
using System.Collections;
using Cinemachine;

/// <summary> Custom class that manages the camera related logic. </summary>
public class CameraController : AModule
{
	#region SerializedFields

	[SerializeField]
	private Camera m_Camera = null;

	[SerializeField]
	private Camera m_ThumbnailCamera = null;

	[SerializeField]
	private PostProcessLayer m_PostLayer = null;

	[Space]
	[SerializeField]
	private CinemachineVirtualCamera m_IntroVCamera = null;

	[SerializeField]
	private CinemachineVirtualCamera m_GameVCamera = null;

	[SerializeField]
	private CinemachineVirtualCamera m_OutroVCamera = null;

	[Space]
	[SerializeField]
	private ParticleSystem m_WorldEndConfetti = null;

	[SerializeField]
	private ParticleSystem m_WorldEndStreakConfetti = null;

	#endregion

	#region Fields

	/// <summary> Target color we'll lerp towards. </summary>
	private Color m_TargetBackgroundColor = new Color();

	/// <summary>
	/// Last color written to the camera; FixedUpdate compares it with the target, so easing stops
	/// once they match.
	/// </summary>
	private Color m_CurrentBackgroundColor = new Color();

	/// <summary>
	/// Handle to the pending delayed activation, kept so a repeated SetCameraIntro can cancel it
	/// first.
	/// </summary>
	private Coroutine m_IntroCoroutine = null;
	#endregion

	#region Constants

	/// <summary>
	/// Base orthographic sizes by orientation; each level's Zoom is added to one of these.
	/// </summary>
	private const float DEFAULT_HORIZONTAL_ZOOM = 6.0f;
	private const float DEFAULT_VERTICAL_ZOOM = 5.0f;

	public const float DEFAULT_THUMBNAIL_ZOOM = 5.0f;

	/// <summary>
	/// Base local Y of the intro and outro cameras; the level's IntroOffset is added, so an offset
	/// of 2 gives 15.
	/// </summary>
	private const float DEFAULT_INTRO_Y_POS = 13.0f;

	/// <summary> Speed at which the colors will be interpolated at. </summary>
	private const float COLOR_LERP_SPEED = 0.03f;

	#endregion
	#region Properties

	public Camera ThumbnailCamera { get { return m_ThumbnailCamera; } }

	/// <summary> Initial position of the game virtual camera. </summary>
	public Vector3 InitialGameCameraPos { get; private set; }
	#endregion

	#region UnityMsgs
	private void Awake()
	{
		SetOrthographicSize(GolfManager.Instance.IsHorizontal ? DEFAULT_HORIZONTAL_ZOOM : DEFAULT_VERTICAL_ZOOM);

		// Recorded once, so each level's offset is applied from this base instead of piling up
		// across levels.
		InitialGameCameraPos = m_GameVCamera.transform.localPosition;

		// Current and target start equal, so FixedUpdate does nothing until a target changes.
		m_CurrentBackgroundColor = m_Camera.backgroundColor;
		m_TargetBackgroundColor = m_Camera.backgroundColor;

		if(m_ThumbnailCamera != null)
		{
			m_ThumbnailCamera.gameObject.SetActive(false);
		}
	}

	private void FixedUpdate()
	{
		FixedUpdateBackgroundColor();
	}
	#endregion

	#region ExtensionOverrides

	protected override void HandleInitialization()
	{

	}

	protected override void HandleUninitialization()
	{
	}
	#endregion
	#region Functions

	/// <summary>
	/// isFromMain snaps the background color instead of easing it; isRestarting suppresses the
	/// intro sound. Vertical layouts use the notch-specific data when PlatformCheck reports a
	/// notch.
	/// </summary>
	public void SetCameraIntro(LevelData data, bool isFromMain, bool isRestarting)
	{
		bool isHorizontal = GolfManager.Instance.IsHorizontal;

		LevelCameraData cameraData = data.HorizontalCameraData;

		if (!isHorizontal)
		{
			cameraData = PlatformCheck.HasCameraNotch == true ? data.VerticalIPXCameraData : data.VerticalCameraData;
		}

		// Only X comes from the offset here; the Y of both cameras is set later by
		// SetCameraPositions.
		SetCameraXPosition(m_IntroVCamera, cameraData.Offset.x);
		SetCameraXPosition(m_OutroVCamera, cameraData.Offset.x);

		// Disabling game and outro leaves the intro camera as the only one of the three active
		// until the coroutine re-enables the game camera.
		m_GameVCamera.gameObject.SetActive(false);
		m_OutroVCamera.gameObject.SetActive(false);

		m_IntroVCamera.gameObject.SetActive(true);

		WorldPaletteData palette = data.GetPalette();

		if (palette != null)
		{
			// Without isFromMain the new color is reached gradually over fixed steps.
			m_TargetBackgroundColor = palette.BackgroundColor;

			if (isFromMain == true)
			{
				ForceBackgroundColor(m_TargetBackgroundColor);
			}
		}

		//Set translation offset.
		Vector3 gameVCamPos = InitialGameCameraPos;

		// Example: a start of (0, 1, z) with offset (2, -1) puts the game camera at (2, 0, z).
		gameVCamPos.x += cameraData.Offset.x;
		gameVCamPos.y += cameraData.Offset.y;
		m_GameVCamera.transform.localPosition = gameVCamPos;

		// Example: vertical with Zoom 1.5 gives 5 + 1.5 = 6.5, applied to all three virtual
		// cameras.
		float viewSize = (isHorizontal ? DEFAULT_HORIZONTAL_ZOOM : DEFAULT_VERTICAL_ZOOM) + cameraData.Zoom;
		SetOrthographicSize(viewSize);

		float initialPos = DEFAULT_INTRO_Y_POS + cameraData.IntroOffset;
		SetCameraPositions(initialPos);

		if(isRestarting == false)
		{
			GolfManager.PlaySFX(ESFXType.CameraIntro);
		}

		// Cancelling a pending run keeps only one activation in flight and restarts the two-frame
		// wait.
		if(m_IntroCoroutine != null)
		{
			StopCoroutine(m_IntroCoroutine);
		}

		m_IntroCoroutine = StartCoroutine(DelayedCameraIntro());
	}

	/// <summary> Small hack to make sure the velocity of the virtual camera gets animated on the initial frame (after it's calculated). </summary>
	private IEnumerator DelayedCameraIntro()
	{
		yield return null;
		yield return null;

		m_GameVCamera.gameObject.SetActive(true);
	}

	private void SetCameraXPosition(CinemachineVirtualCamera cam, float x)
	{
		Vector3 localPos = cam.transform.localPosition;
		localPos.x = x;

		cam.transform.localPosition = localPos;
	}

	private void SetOrthographicSize(float size)
	{
		m_IntroVCamera.m_Lens.OrthographicSize = size;
		m_GameVCamera.m_Lens.OrthographicSize = size;
		m_OutroVCamera.m_Lens.OrthographicSize = size;
	}

	/// <summary>
	/// Reads the intro camera's position, whose X was just set, and writes it to both cameras, so
	/// the outro also takes the intro's X and Z.
	/// </summary>
	private void SetCameraPositions(float yPos)
	{
		//Intro & Exit position
		Vector3 localPos = m_IntroVCamera.transform.localPosition;
		localPos.y = yPos;

		m_IntroVCamera.transform.localPosition = localPos;
		m_OutroVCamera.transform.localPosition = localPos;
	}

	public void SetCameraOutro()
	{
		m_OutroVCamera.gameObject.SetActive(true);
	}

	public void PlayWorldEndConfetti()
	{
		SetConfettiEmission(true);
	}

	public void PauseWorldEndConfetti()
	{
		SetConfettiEmission(false);
	}

	public void StopWorldEndConfetti()
	{
		m_WorldEndConfetti.Stop();
		m_WorldEndStreakConfetti.Stop();
	}

	private void SetConfettiEmission(bool set)
	{
		SetParticleEmission(m_WorldEndConfetti, set);
		SetParticleEmission(m_WorldEndStreakConfetti, set);
	}

	/// <summary>
	/// Play is called only when not already playing; turning emission off keeps the system running,
	/// so existing particles finish instead of vanishing as with Stop.
	/// </summary>
	private void SetParticleEmission(ParticleSystem system, bool set)
	{
		if(system != null)
		{
			if(set == true && system.isPlaying == false)
			{
				system.Play();
			}

			ParticleSystem.EmissionModule emission = system.emission;
			emission.enabled = set;
		}
	}

	/// <summary> Forcefully changes the camera background color. </summary>
	public void ForceBackgroundColor(Color col)
	{
		m_TargetBackgroundColor = col;

		SetBackgroundColor(col);
	}

	/// <summary> Transitions the camera background color regarding the world. </summary>
	private void FixedUpdateBackgroundColor()
	{
		// Unity compares colors approximately, so this check ends the easing once the remaining
		// difference is negligible; each step covers 3% of what is left, e.g. 0 toward 1 gives
		// 0.03, then 0.0591.
		if (m_CurrentBackgroundColor != m_TargetBackgroundColor)
		{
			//Lerp.
			Color lerpedColor = Color.Lerp(m_CurrentBackgroundColor, m_TargetBackgroundColor, COLOR_LERP_SPEED);

			SetBackgroundColor(lerpedColor);
		}
	}

	/// <summary> Sets the current backgorund color of the camera. </summary>
	private void SetBackgroundColor(Color col)
	{
		m_CurrentBackgroundColor = col;
		m_Camera.backgroundColor = m_CurrentBackgroundColor;
	}
	#endregion
}
