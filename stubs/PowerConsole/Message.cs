// Stand-in for PowerConsole: a console reply, its kind and text.
namespace ProceduralLevel.PowerConsole
{
	public enum EMessageType
	{
		NORMAL,
		ERROR
	}

	public class Message
	{
		public EMessageType Type { get; }
		public string Text { get; }

		public Message(EMessageType type, string text)
		{
			Type = type;
			Text = text;
		}
	}
}
