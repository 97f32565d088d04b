/*
 * Reads Rewired player 0 and Unity's touch count, and maps the left stick to one of four diagonal
 * directions.
 */
using Rewired;
using UnityEngine;

/// <summary>
/// Rewired action names and the input queries the states share.
/// </summary>
public static class InputManager
{
	public const string ACT_A = "A";
	public const string ACT_B = "B";
	public const string ACT_X = "X";
	public const string ACT_Y = "Y";
	public const string ACT_LB = "LB";
	public const string ACT_RB = "RB";
	public const string ACT_START = "START";
	public const string ACT_SELECT = "SELECT";
	public const string ACT_UP = "UP";
	public const string ACT_DOWN = "DOWN";
	public const string ACT_LEFT = "LEFT";
	public const string ACT_RIGHT = "RIGHT";
	public const string ACT_UNDO = "UNDO";
	public const string ACT_RESTART = "RESTART";

	private const string AXIS_LSTICK_X = "LStickX";
	/// <summary>
	/// The same axis name that CreditsUIManager reads as its scroll axis.
	/// </summary>
	private const string AXIS_LSTICK_Y = "LStickY";
	/// <summary>
	/// A value of exactly 0.5 still counts as inside.
	/// </summary>
	private const float STICK_DEAD_ZONE = 0.5f;

	public static Player GetRewiredPlayer()
	{
		return ReInput.players.GetPlayer(0);
	}

	public static ControllerType GetLastActiveControllerType()
	{
		return ReInput.controllers.GetLastActiveControllerType();
	}

	public static int GetTouchCount()
	{
		return Input.touchCount;
	}

	/// <summary>
	/// The grid directions are diagonals, so both stick axes must leave the dead zone.
	/// </summary>
	public static EDirection GetLStickDirection()
	{
		Player player = GetRewiredPlayer();

		if (player != null)
		{
			float x = player.GetAxis(AXIS_LSTICK_X);
			float y = player.GetAxis(AXIS_LSTICK_Y);

			// For example, x 0.7 and y -0.6 gives SE, while x 0.9 and y 0.3 gives None because y
			// stays inside.
			if (Mathf.Abs(x) > STICK_DEAD_ZONE && Mathf.Abs(y) > STICK_DEAD_ZONE)
			{
				if (y > 0f)
				{
					return x > 0f ? EDirection.NE : EDirection.NW;
				}
				return x > 0f ? EDirection.SE : EDirection.SW;
			}
		}

		// Also returned when there is no Rewired player.
		return EDirection.None;
	}
}
