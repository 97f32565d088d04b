/*
 * Main menu panel that adds two empty layout placeholders under the button parent before the base
 * class creates its buttons.
 */
using UnityEngine;

public class UIMainMenuVerticalPanel : AUIMainMenuPanel
{
    protected override void InitializeButtons()
    {
        AddButtonSpacing();

        AddButtonSpacing();

        base.InitializeButtons();
    }

    private void AddButtonSpacing()
    {
        // The placeholder has only a RectTransform, so it takes a slot in the parent's layout
        // without drawing anything.
        var go = new GameObject();
        go.AddComponent(typeof(RectTransform));
        go.transform.SetParent(m_ButtonDir);
    }
}
