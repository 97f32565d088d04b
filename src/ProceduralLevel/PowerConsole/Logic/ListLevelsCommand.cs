/*
 * Console command that checks GolfManager and then LevelManager, returning an error message if
 * either is null, and otherwise joins the names of the non-null levels in the current level list.
 */
using System.Text;
using UnityEngine;

namespace ProceduralLevel.PowerConsole.Logic
{
	/// <summary> Command that lists all loadable level names from the current level list. </summary>
	public class ListLevelsCommand : AConsoleCommand
	{
		#region Functions
		public ListLevelsCommand(ConsoleInstance console)
			: base(console, "listlevels", "Lists all available level names", false)
		{

		}

		public Message Command()
		{
			GolfManager manager = GolfManager.Instance;

			if (manager == null)
			{
				return new Message(EMessageType.ERROR, string.Format("GolfManager not found!"));
			}

			LevelManager lvlMgr = manager.Game.LevelMgr;

			if (lvlMgr == null)
			{
				return new Message(EMessageType.ERROR, string.Format("LevelManager not found!"));
			}

			LevelList list = lvlMgr.LevelList;

			StringBuilder levels = new StringBuilder();
			levels.Append("Level names: ");

			// Each name gets a trailing ", ", so two levels a and b give "Level names: a, b, ".
			for (int i = 0; i < list.Levels.Count; ++i)
			{
				LevelData level = list.Levels[i];
				if (level != null)
				{
					levels.Append(level.name).Append(", ");
				}
			}

			return new Message(EMessageType.NORMAL, levels.ToString());
		}
		#endregion
	}
}
