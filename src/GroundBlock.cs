/// <summary> Plain safe block. </summary>
public class GroundBlock : ABlock
{
}
