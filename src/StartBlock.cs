using UnityEngine;

/// <summary> Safe Block where the game starts. </summary>
public class StartBlock : ABlock
{
}
