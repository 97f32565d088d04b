/// <summary> Aim directions on the grid: NE x+1, SW x-1, SE y+1, NW y-1. </summary>
public enum EDirection
{
	None,
	NE,
	NW,
	SE,
	SW
}
