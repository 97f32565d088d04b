/// <summary> One cell of a level layout: "type,height". </summary>
public class BlockData
{
	public int X { get; private set; }
	public int Y { get; private set; }
	public int Type { get; private set; }
	public int Height { get; private set; }

	/// <summary> A missing height stays 0; an item that is not a number makes int.Parse throw. </summary>
	public BlockData(int x, int y, string[] split)
	{
		X = x;
		Y = y;
		Type = int.Parse(split[0]);
		Height = split.Length > 1 ? int.Parse(split[1]) : 0;
	}
}
