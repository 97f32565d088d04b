/*
 * A hand card button that keeps its Card, shows it as text and toggles a selection object.
 */
using TMPro;
using UnityEngine;

public class UICard : UIGolfButton
{
    public Card                         Card { get; private set; }

    [SerializeField]
    private TMP_Text                    m_Label = null;

    [SerializeField]
    private GameObject                  m_Selection = null;

    public void SetCard(Card card)
    {
        Card = card;

        if (m_Label != null)
        {
            // The label uses the card's ToString, so card must be non-null when a label is
            // assigned.
            m_Label.text = card.ToString();
        }
    }

    public void SetSelected(bool selected)
    {
        if (m_Selection != null)
        {
            m_Selection.SetActive(selected);
        }
    }
}
