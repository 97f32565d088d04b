using UnityEngine;

namespace ProceduralLevel.PowerConsole.Logic
{
	/// <summary> Command that adds a card to the current level's data. Be wary that it won't add the actual hand card if the level is loaded already. </summary>
	public class AddCardCommand : AConsoleCommand
	{
		#region Functions
		public AddCardCommand(ConsoleInstance console)
			: base(console, "addcard", "Creates a new card in hand", false)
		{

		}

		public Message Command(int airValue, int rollValue)
		{
			GolfManager manager = GolfManager.Instance;

			if (manager == null)
			{
				return new Message(EMessageType.ERROR, string.Format("GolfManager not found!"));
			}

			LevelManager lvlMgr = manager.Game.LevelMgr;

			if(lvlMgr == null)
			{
				return new Message(EMessageType.ERROR, string.Format("LevelManager not found!"));
			}

			// The id counter is post-incremented so each added card gets a fresh id.
			lvlMgr.AddCard(new Card(lvlMgr.LastAddedCardID++, airValue, rollValue));

			return new Message(EMessageType.NORMAL, string.Format("Succesfully added card ({0}/{1})", airValue, rollValue));
		}
		#endregion
	}
}
