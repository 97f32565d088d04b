/*
 * Registering a menu, game or credits manager initializes it at once, so work done in those
 * managers' Awake runs inside the call. The static SFX helpers do nothing until an AudioManager is
 * registered, and nothing after Instance is cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives across scenes. Holds the save and achievements, and the managers of the current scene,
/// which register themselves from Awake.
/// </summary>
public class GolfManager : MonoBehaviour
{
	// -------------------------------------------------- PROPERTIES
	public static GolfManager Instance { get; private set; }

	public GameManager Game { get; private set; }
	public MenuManager Menu { get; private set; }
	public AudioManager Audio { get; private set; }
	public SaveManager Save { get; private set; }
	public AchievementsManager Achievements { get; private set; }

	public bool IsHorizontal
	{
		// A square screen counts as horizontal, for example 1080 by 1080.
		get { return Screen.width >= Screen.height; }
	}

	// -------------------------------------------------- UNITY MESSAGES
	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);

		Save = new SaveManager();
		Achievements = new AchievementsManager();
	}

	private void OnDestroy()
	{
		// Cleared only if this object is still the registered instance.
		if (Instance == this)
		{
			Instance = null;
		}
	}

	// -------------------------------------------------- REGISTRATION
	public void RegisterMenu(MenuManager menu)
	{
		Menu = menu;
		menu.Initialize();
	}

	public void RegisterGame(GameManager game)
	{
		// Game is assigned before Initialize, so panels set up during it, such as UIHandPanel, can
		// already read GolfManager.Instance.Game.
		Game = game;
		game.Initialize();
	}

	public void RegisterCredits(CreditsManager credits)
	{
		// The credits manager is initialized but, unlike menu and game, not kept.
		credits.Initialize();
	}

	public void RegisterAudio(AudioManager audio)
	{
		Audio = audio;
	}

	// -------------------------------------------------- AUDIO
	public static void PlaySFX(ESFXType type)
	{
		if (Instance != null && Instance.Audio != null)
		{
			Instance.Audio.PlaySFX(type);
		}
	}

	public static void StopSFX(ESFXType type)
	{
		if (Instance != null && Instance.Audio != null)
		{
			Instance.Audio.StopSFX(type);
		}
	}

	// -------------------------------------------------- SAVE
	public void ClearSaveDataAndReloadGame()
	{
		Save.ClearSaveData();
		// Save data is cleared before the asynchronous load of the scene named "menu" starts.
		SceneManager.LoadSceneAsync("menu");
	}
}
