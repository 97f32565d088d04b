/*
 * Adds nothing to UIButton; UICard and UILevelButton derive from it.
 */
using SolneVel;

public class UIGolfButton : UIButton
{
}
