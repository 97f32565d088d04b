/// <summary>
/// State identifiers; PlayVictoryState passes PlayVictory to its base constructor.
/// </summary>
public enum EGameStateID
{
	Load,
	Gameplay,
	Unload,
	PlaySelect,
	PlayExecute,
	PlayVictory,
	PlayForceUndo,
	PlayMenuTransitionState,
	MenuLevelSelect,
	MenuOptions,
	MenuInbento,
	MenuGameTransition,
	MenuQuitConfirm,
	MenuClearSave
}
