/*
 * Builds a scrolling credits list. When shown, it clones a section-title template and a text-block
 * template under the credits parent for each credits section, adds blank spacer blocks and ends
 * with a button for one special level. The list is rebuilt only on first show or after the
 * language changes. Every spawned object is tracked so the next rebuild can destroy it. Optional
 * autoscroll shifts the parent each frame at the speed set through UpdateScrollSpeed. With a
 * gamepad, scrolling near the end focuses the special button, whose level requests are forwarded
 * through OnLevelRequested.
 */
using System.Collections.Generic;
using Assets.SimpleLocalization;
using SolneVel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public class UIMenuCreditsPanel : AUIPanel
{
    public readonly AEvent<LevelData>   OnLevelRequested = new AEvent<LevelData>();

    [SerializeField]
    private CreditsData                 m_CreditsData;

    [SerializeField]
    private bool                        m_Autoscroll;

    [SerializeField]
    private RectTransform               m_CreditsDir;

    [SerializeField]
    private LocalizedTMP_Text           m_SectionNameTemplate = null;

    [SerializeField]
    private TMPro.TMP_Text              m_BlockTemplate = null;

    #region special level
    [Header("Special Level")]
    [SerializeField]
    private LevelData                   m_SpecialLevelData = null;

    [SerializeField]
    private RectTransform               m_LevelButtonContainer = null;

    [SerializeField]
    private UILevelButton               m_LevelButtonTemplate = null;

    [SerializeField]
    protected AudioSource               m_LevelButtonClickSFX   = null;

    /// <summary>
    /// A scroll y at or below this value gives focus to the special level button, as handled in
    /// HandleScrollValueChanged.
    /// </summary>
    [SerializeField]
    private float                       m_SelectSpecialLevelPositionThreshold;
    #endregion

    [System.NonSerialized]
    private List<GameObject>            m_CreditsObjects = new List<GameObject>();

    /// <summary>
    /// Starts empty so the first PrepareCredits always builds. Afterwards it holds the language the
    /// current list was built for.
    /// </summary>
    [System.NonSerialized]
    private string                      m_PrevLanguage = string.Empty;

    private GameObject                  m_SpecialLevelButton;

    /// <summary>
    /// Signed speed in units per second. Positive values raise the credits parent and negative
    /// values lower it.
    /// </summary>
    private float                       m_ScrollSpeed = DEFAULT_SCROLL_SPEED;
    private const float                 DEFAULT_SCROLL_SPEED = 50f;
    private const float                 MAX_SCROLL_SPEED = 1500f;

    protected override bool             m_InitializeVisible
    {
        get
        {
            return false;
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        if (m_SectionNameTemplate != null)
        {
            m_SectionNameTemplate.gameObject.SetActive(false);
        }
        if (m_BlockTemplate != null)
        {
            m_BlockTemplate.gameObject.SetActive(false);
        }
        if (m_LevelButtonContainer != null)
        {
            // The templates are hidden so that only their clones appear among the credits.
            m_LevelButtonContainer.gameObject.SetActive(false);
        }
        if (m_LevelButtonTemplate != null)
        {
            m_LevelButtonTemplate.gameObject.SetActive(false);
        }
    }

    protected override void Update()
    {
		base.Update();

		if (m_Autoscroll)
		{
			UpdateScroll();
		}
    }

    protected override void HandleShow()
    {
        base.HandleShow();
        PrepareCredits();
    }

    private void PrepareCredits()
    {
        if (m_CreditsData != null)
        {
            // When the language is unchanged, the rebuild is skipped and the spawned objects from
            // the earlier show are kept.
            if (string.IsNullOrEmpty(m_PrevLanguage) || m_PrevLanguage != LocalizationManager.Language)
            {
                ClearCredits();

                // The developers are written as a bare block with no section title, unlike the
                // sections that follow.
                InstantiateBlock(m_CreditsData.Developers.GetCredits());
                InstantiateSection(m_CreditsData.Music);
                InstantiateSection(m_CreditsData.Sound);
                InstantiateSection(m_CreditsData.Tools);
                InstantiateSection(m_CreditsData.Localization);
                InstantiateSection(m_CreditsData.Testers);
                InstantiateSection(m_CreditsData.Special);
                InstantiateSection(m_CreditsData.Cats);
                InstantiateSection(m_CreditsData.Assets);

                // Runs of newlines act as vertical spacers between the closing titles and the
                // special button.
                InstantiateBlock("\n\n\n\n\n\n");
                InstantiateSectionName(m_CreditsData.Animals.Name);
                InstantiateBlock("\n\n\n");
                InstantiateSectionName(m_CreditsData.AndYou.Name);
                InstantiateBlock("\n\n\n");
                InstantiateSpecialLevelButton();
                InstantiateBlock("\n\n\n");

                m_PrevLanguage = LocalizationManager.Language;
            }
        }
    }

    private void InstantiateSectionName(string key)
    {
        if (m_SectionNameTemplate != null && !string.IsNullOrEmpty(key))
        {
            // Each spawned object goes into m_CreditsObjects, because ClearCredits destroys only
            // what is listed there.
            var instance = Instantiate(m_SectionNameTemplate, m_CreditsDir);
            instance.SetKey(key);
            instance.gameObject.SetActive(true);
            m_CreditsObjects.Add(instance.gameObject);
        }
    }

    private void InstantiateBlock(string text)
    {
        if (m_BlockTemplate != null && !string.IsNullOrEmpty(text))
        {
            var instance = Instantiate(m_BlockTemplate, m_CreditsDir);
            instance.text = text;
            instance.gameObject.SetActive(true);
            m_CreditsObjects.Add(instance.gameObject);
        }
    }

    private void InstantiateSection(ACreditsSection section)
    {
        if (section != null)
        {
            InstantiateSectionName(section.SectionKey);
            // A section with an empty key still gets its block; only the title is dropped.
            InstantiateBlock(section.GetCredits());
        }
    }

    private void InstantiateSpecialLevelButton()
    {
        if (m_LevelButtonContainer != null && m_LevelButtonTemplate != null && m_SpecialLevelData != null)
        {
            // The container is what gets tracked and later destroyed. The button is created inside
            // it and goes with it.
            var rt = Instantiate(m_LevelButtonContainer, m_CreditsDir);
            rt.gameObject.SetActive(true);
            m_CreditsObjects.Add(rt.gameObject);

            var newButton = Instantiate(m_LevelButtonTemplate, rt);
            newButton.Initialize();
            newButton.SetLevel(m_SpecialLevelData);

            // Entering and selecting run the same handler, which only plays the select sound when
            // no touch is down.
            m_Binder.Bind<UIButton>(newButton.OnEnter, HandleLevelButtonSelected);
            m_Binder.Bind<UIButton>(newButton.OnSelected, HandleLevelButtonSelected);
            m_Binder.Bind<LevelData>(newButton.OnLevelRequested, HandleLevelRequested);
            newButton.gameObject.SetActive(true);

            // HACK: For small button size, make it grow
            var sizeDelta = newButton.RectTransform.sizeDelta;
            sizeDelta.x = 300;
            newButton.RectTransform.sizeDelta = sizeDelta;

            m_SpecialLevelButton = newButton.gameObject;
        }
    }

    private void ClearCredits()
    {
        // Null entries, including objects Unity has already destroyed, are skipped.
        for (int a = 0; a < m_CreditsObjects.Count; a++)
        {
            var obj = m_CreditsObjects[a];
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        m_CreditsObjects.Clear();
    }

    public void UpdateScrollSpeed(float factor)
    {
        // The absolute value of factor sets a speed between 50 and 1500, and its sign sets the
        // direction. 0.5 gives 775 and -1 gives -1500. Because Lerp clamps, 2 still gives 1500. A
        // factor of 0 gives 50, since Mathf.Sign(0) is 1.
        m_ScrollSpeed = Mathf.Lerp(DEFAULT_SCROLL_SPEED, MAX_SCROLL_SPEED, Mathf.Abs(factor)) * Mathf.Sign(factor);
    }

    private void UpdateScroll()
    {
        if (m_CreditsDir != null)
        {
            var pos = m_CreditsDir.localPosition;
            // Scaling by deltaTime keeps the scroll rate independent of frame rate.
            pos.y += Time.deltaTime * m_ScrollSpeed;
            m_CreditsDir.localPosition = pos;
        }
    }

    private void HandleLevelButtonSelected(UIButton button)
    {
        if (InputManager.GetTouchCount() == 0)
        {
            GolfManager.PlaySFX(ESFXType.ButtonSelect);
        }
    }

    private void HandleLevelRequested(LevelData data)
    {
        GolfManager.PlaySFX(ESFXType.LevelButtonClick);
        OnLevelRequested.Invoke(data);
    }

    public void ResizeAfterReparenting()
    {
        RectTransform rt = this.Transform as RectTransform;
        if (rt != null)
        {
            // A zero sizeDelta makes the rect match its anchors, so after reparenting the panel
            // fills the area its anchors span.
            rt.localPosition = Vector3.zero;
            rt.sizeDelta = Vector2.zero;
            rt.localScale = Vector3.one;
        }
    }

    public void HandleScrollValueChanged(Vector2 position)
    {
        // Only gamepad users get automatic focus; other controller types leave the selection
        // alone.
        if (InputManager.GetLastActiveControllerType() != Rewired.ControllerType.Joystick)
        {
            return;
        }

        if (EventSystem.current == null)
        {
            return;
        }

        GameObject curr = EventSystem.current.currentSelectedGameObject;
        // Below the threshold, focus moves to the special button. Scrolling back above the
        // threshold drops focus only if that button still holds it.
        if (position.y <= m_SelectSpecialLevelPositionThreshold)
        {
            if (curr != m_SpecialLevelButton)
            {
                EventSystem.current.SetSelectedGameObject(m_SpecialLevelButton);
            }
        }
        else if (curr == m_SpecialLevelButton)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
