/*
 * Mirrors the level manager's cards as buttons. An added card clones the hidden template under
 * m_CardDir, a removed card's button is destroyed, and clicks surface as OnCardClicked with the
 * Card. It also tracks a selected card and shows a short flash on invalid plays. m_Cards maps each
 * Card to its button and is the collection everything else walks.
 */
using System.Collections.Generic;
using SolneVel;
using UnityEngine;

public class UIHandPanel : AUIPanel
{
    public readonly AEvent<Card>        OnCardClicked = new AEvent<Card>();

    public Card                         SelectedCard { get; private set; }

    [SerializeField]
    private UICard                      m_CardTemplate = null;

    [SerializeField]
    private RectTransform               m_CardDir = null;

    [SerializeField]
    private GameObject                  m_InvalidFlash = null;

    private readonly Dictionary<Card, UICard>   m_Cards = new Dictionary<Card, UICard>();
    private float                       m_FlashTimer;

    private const float                 FLASH_DURATION = 0.3f;

    public List<Card> SortedCards
    {
        get
        {
            List<Card> cards = new List<Card>(m_Cards.Keys);
            // Returns a fresh list on each call, sorted by Card.CardSorter.
            cards.Sort(new Card.CardSorter());
            return cards;
        }
    }

    public override void Initialize()
    {
        base.Initialize();

        m_CardTemplate.gameObject.SetActive(false);
        SetFlashVisible(false);

        // Needs GolfManager.Instance.Game, which RegisterGame sets before initializing the scene.
        LevelManager levelMgr = GolfManager.Instance.Game.LevelMgr;
        m_Binder.Bind<Card>(levelMgr.OnCardAdded, HandleCardAdded);
        m_Binder.Bind<Card, bool>(levelMgr.OnCardRemoved, HandleCardRemoved);
    }

    protected override void Update()
    {
        base.Update();

        if (m_FlashTimer > 0f)
        {
            // A second FlashInvalid during a flash restarts the full 0.3 seconds.
            m_FlashTimer -= Time.deltaTime;
            if (m_FlashTimer <= 0f)
            {
                SetFlashVisible(false);
            }
        }
    }

    public void SelectCard(Card card, bool skipSFX)
    {
        SelectedCard = card;
        foreach (KeyValuePair<Card, UICard> pair in m_Cards)
        {
            // Passing null deselects every card.
            pair.Value.SetSelected(pair.Key == card);
        }

        if (!skipSFX)
        {
            GolfManager.PlaySFX(ESFXType.ButtonSelect);
        }
    }

    public void FlashInvalid()
    {
        GolfManager.PlaySFX(ESFXType.ButtonInvalid);
        m_FlashTimer = FLASH_DURATION;
        SetFlashVisible(true);
    }

    private void SetFlashVisible(bool visible)
    {
        if (m_InvalidFlash != null)
        {
            m_InvalidFlash.SetActive(visible);
        }
    }

    private void HandleCardAdded(Card card)
    {
        UICard uiCard = Instantiate(m_CardTemplate, m_CardDir);
        uiCard.gameObject.name = "Card" + card.Id;
        uiCard.Initialize();
        uiCard.SetCard(card);
        uiCard.SetSelected(false);
        m_Binder.Bind<UIButton>(uiCard.OnClick, HandleCardButtonClicked);
        uiCard.gameObject.SetActive(true);
        m_Cards[card] = uiCard;
        // Every button is moved to the end in sorted order, so child order follows the sort. With
        // A and C shown and B added last, the loop moves A, then B, then C to the end, giving A,
        // B, C.
        foreach (Card c in SortedCards)
        {
            m_Cards[c].Transform.SetAsLastSibling();
        }
    }

    private void HandleCardRemoved(Card card, bool force)
    {
        UICard uiCard;
        if (m_Cards.TryGetValue(card, out uiCard))
        {
            m_Cards.Remove(card);
            // Unbound before destruction, so the binder keeps no handler for a destroyed button.
            m_Binder.Unbind<UIButton>(uiCard.OnClick, HandleCardButtonClicked);
            Destroy(uiCard.gameObject);
        }

        // Selection is cleared even when the card had no button.
        if (SelectedCard == card)
        {
            SelectedCard = null;
        }
    }

    private void HandleCardButtonClicked(UIButton button)
    {
        // Only UICard buttons are bound to this handler, so the cast holds.
        OnCardClicked.Invoke(((UICard)button).Card);
    }
}
