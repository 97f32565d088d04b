/// <summary> A played move: where the ball was and the card it used. </summary>
public class UndoData
{
	public ABlock PrevPosition { get; private set; }
	public Card Card { get; private set; }

	public UndoData(ABlock prevPosition, Card card)
	{
		PrevPosition = prevPosition;
		Card = card;
	}
}
