/// <summary>
/// Sound effects requested through GolfManager.PlaySFX and GolfManager.StopSFX.
/// </summary>
public enum ESFXType
{
	Restart,
	ButtonClick,
	ButtonInvalid,
	ButtonSelect,
	LevelButtonClick,
	Undo,
	SandStop,
	SandLaunch,
	SpringSmall,
	SpringLarge,
	WaterSplash,
	CameraIntro
}
