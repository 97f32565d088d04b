using System.Collections.Generic;
using UnityEngine;

/// <summary> Block prefabs, indexed by the type number of the level layout. </summary>
public class BlockList : ScriptableObject
{
	public List<ABlock> Blocks = new List<ABlock>();

	public ABlock this[int index]
	{
		get { return Blocks[index]; }
	}
}
