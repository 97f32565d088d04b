/*
 * Console command that loads a level by name after checking GolfManager, LevelManager, the level
 * list lookup and GameFlow in turn; each missing step returns an error message and loads nothing.
 */
using UnityEngine;

namespace ProceduralLevel.PowerConsole.Logic
{
	/// <summary> Command that loads a level based on its name. </summary>
	public class LoadLevelCommand : AConsoleCommand
	{
		#region Functions
		public LoadLevelCommand(ConsoleInstance console)
			: base(console, "loadlevel", "Loads a level based on its name", false)
		{

		}

		public Message Command(string name)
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

			// A null result means no level with this name is in the list.
			LevelData lvl = lvlMgr.LevelList.GetLevel(name);

			if(lvl == null)
			{
				return new Message(EMessageType.ERROR, string.Format("Level not found in LevelList!"));
			}

			GameFlow flow = manager.Game.Flow;

			if (flow == null)
			{
				return new Message(EMessageType.ERROR, string.Format("GameFlow not found!"));
			}

			// Unlike the credits scene, which passes false and true, this call passes false for
			// both flags.
			flow.LoadLevel(lvl, false, false);

			return new Message(EMessageType.NORMAL, string.Format("Succesfully loaded level {0}.", lvl.name));
		}
		#endregion
	}
}
