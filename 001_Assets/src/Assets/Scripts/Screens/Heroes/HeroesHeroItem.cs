/*
 * Shows one hero slot, or the fortress, as a pressable button with a rarity background, icon,
 * stars, level and cooldown fill. Assigning hero moves the level and cooldown subscriptions from
 * the old hero to the new one and redraws the slot. Assigning isFortress switches the slot to the
 * tower icon and tower level. Pressing tints the slot gray and releasing restores white. A long
 * press either goes to OnClickTimeOut for a hero or opens the tower info panel, and OnDestroy
 * drops the hero subscriptions and pointer handlers it made.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroesHeroItem : ContextInfoButton
{
    public GameObject container;
    public GameObject back;
    public GameObject icon;
    public GameObject[] stars;
    public GameObject starsContainer;
    public GameObject selection;
    public Text level;
    public GameObject levelPanel;
    public Image cooldownProgress;

    private bool mSelected;
    private HeroProfile mHero;
    private bool mIsFortress;

    /// <summary>
    /// Setting this only toggles the selection highlight.
    /// </summary>
    public bool selected
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            selection.SetActive( mSelected );
        }
    }

    public HeroProfile hero
    {
        get { return mHero; }
        set
        {
            // Detaches from the previous hero first, so its level and cooldown events no longer
            // update this slot.
            if ( mHero != null )
            {
                mHero.OnLevelChange -= OnHeroLevelChange;
                if ( mHero != null && mHero.cooldownTimeSlot != null )
                {
                    mHero.cooldownTimeSlot.OnTick -= OnHeroCooldownTick;
                    mHero.cooldownTimeSlot.OnComplete -= OnHeroCooldownComplete;
                }
            }

            // The handlers are removed before being added again below, so they never attach twice.
            // They stay off when hero is null, even if isFortress had added them.
            PointerDown -= OnIconPointerDown;
            PointerUp -= OnIconPointerUp;

            mHero = value;

            icon.SetActive( mHero != null );

            if ( mHero != null )
            {
                mHero.OnLevelChange += OnHeroLevelChange;
                PointerDown += OnIconPointerDown;
                PointerUp += OnIconPointerUp;

                back.SetActive(true);
                // The background is chosen by rarity and the icon by the hero info's icon id.
                back.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite( SpriteType.heroBack, mHero.info.rarity );
                icon.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite( SpriteType.heroIcon, mHero.info.getIconId() );

                starsContainer.SetActive( true );

                SetIconColor( Color.white );

                for ( int i = 0; i < stars.Length; i++ )
                {
                    // The number of stars shown is rarity minus 1. Rarity 2 lights star 0, rarity
                    // 4 lights stars 0 to 2, and rarity 1 or lower lights none.
                    stars[ i ].SetActive( ( mHero.info.rarity - 2 ) >= i );                    
                }

                if (cooldownProgress != null)
                {
                    if (mHero.cooldownTimeSlot != null)
                    {
                        mHero.cooldownTimeSlot.OnTick += OnHeroCooldownTick;
                        mHero.cooldownTimeSlot.OnComplete += OnHeroCooldownComplete;

                        cooldownProgress.gameObject.SetActive(true);

                        // Draws the current fill at once instead of waiting for the first tick.
                        OnHeroCooldownTick();
                    }
                    else
                    {
                        cooldownProgress.gameObject.SetActive(false);
                    }


            }

            
            } else
            {
                // An empty slot shows the rarity-0 background.
                back.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.heroBack, 0);

                if (cooldownProgress != null)
                    cooldownProgress.gameObject.SetActive(false);
            }

            UpdateLevelPanel();
        }
    }

    private void OnHeroLevelChange( HeroProfile hero )
    {
        UpdateLevelPanel();
    }

    /// <summary>
    /// The panel is shown whenever there is a hero or the slot is the fortress. When there is a
    /// hero, its level is shown instead of the tower's.
    /// </summary>
    private void UpdateLevelPanel()
    {
        if ( levelPanel == null ) return;

        bool on = ( mHero != null || mIsFortress );
        levelPanel.SetActive( on );

        if ( on )
        {
            if ( mHero != null )
            {
                level.text = mHero.Level.ToString();
            }
            else
            {
                level.text = Profile.instance.tower.Level.ToString();
            }
        }
    }

    public bool isFortress
    {
        get { return mIsFortress; }
        set
        {
            // Clears the pointer handlers it shares with hero, then adds them again only for the
            // fortress.
            PointerDown -= OnIconPointerDown;
            PointerUp -= OnIconPointerUp;

            mIsFortress = value;

            if ( mIsFortress )
            {
                PointerDown += OnIconPointerDown;
                PointerUp += OnIconPointerUp;

              
                // Stars are hidden in both cases. The fortress icon is a sprite chosen by the
                // profile's game type.
                starsContainer.SetActive( false );
                icon.SetActive( true );
                icon.GetComponent<Image>().sprite = SpriteLoader.instance.getFortressSpriteForGameType( Profile.instance.GameType );
            }
            else
            {
                
                starsContainer.SetActive( false );
                icon.SetActive( false );
            }

            UpdateLevelPanel();
        }
    }

    public override bool ignoreScroll
    {
        get { return false; }
    }

    private void Start()
    {
        SetIconColor( Color.white );
    }

    private void OnEnable()
    {
        UpdateLevelPanel();
    }

    private void OnDestroy()
    {
        PointerDown -= OnIconPointerDown;
        PointerUp -= OnIconPointerUp;

        if ( mHero != null )
        {
            mHero.OnLevelChange -= OnHeroLevelChange;
        }

        if ( mHero != null && mHero.cooldownTimeSlot != null )
        {
            mHero.cooldownTimeSlot.OnTick -= OnHeroCooldownTick;
            mHero.cooldownTimeSlot.OnComplete -= OnHeroCooldownComplete;
        }

        mHero = null;
    }

    /// <summary>
    /// Long-press handler. A hero slot needs an OnClickTimeOut listener and is reset to white
    /// first, because the press tinted it gray. The fortress opens TowerInfoPanel unless an info
    /// panel is already shown.
    /// </summary>
    protected override void OnTimeToShowInfo()
    {
        if ( OnClickTimeOut != null && mHero != null )
        {
            SetIconColor( Color.white );
            OnClickTimeOut( this );
        }
        else if ( mIsFortress )
        {
            if ( InfoPanelsManager.instance.IsInfoPanel ) return;

            InfoPanelsManager.instance.ShowInfoPanel( "TowerInfoPanel", gameObject.transform );
        }
    }

    /// <summary>
    /// The default argument lets the hero setter call this without a time slot. The fill runs
    /// opposite to time: a normalizedTime of 0.25 gives a fill of 0.75.
    /// </summary>
    private void OnHeroCooldownTick(TimeSlot timeSlot = null)
    {
        if (mHero != null && mHero.cooldownTimeSlot != null)
        {
            cooldownProgress.fillAmount = 1.0f - mHero.cooldownTimeSlot.normalizedTime;
        }
    }
    
    /// <summary>
    /// Unsubscribes from the finished time slot and hides the fill.
    /// </summary>
    private void OnHeroCooldownComplete(TimeSlot timeSlot)
    {
        if (mHero.cooldownTimeSlot != null)
        {
            mHero.cooldownTimeSlot.OnTick -= OnHeroCooldownTick;
            mHero.cooldownTimeSlot.OnComplete -= OnHeroCooldownComplete;
        }

        cooldownProgress.gameObject.SetActive(false);
    }

    private void OnIconPointerDown( PointerEventData pointerEventData )
    {
        if ( ( mHero != null ) || mIsFortress )
        {
            SetIconColor( Color.gray );
        }
    }

    private void OnIconPointerUp( PointerEventData pointerEventData )
    {
        SetIconColor( Color.white );
    }

    /// <summary>
    /// Tints the level text and every Image under this object, including the back and stars, not
    /// only the icon.
    /// </summary>
    private void SetIconColor( Color newColor )
    {
        if ( level != null )
        {
            level.color = newColor;
        }

        Image[] images = this.gameObject.GetComponentsInChildren<Image>();
        foreach ( Image img in images )
        {
            img.color = newColor;
        }
    }
}
