/*
 * Shows one ability row for a hero: icon, name, level, an enabled or locked background, and an
 * upgrade button labeled with a price or a max-level text. init stores the ability id and the
 * hero. The hero setter moves the OnLevelChange subscription to the new hero and refreshes the
 * row. While the row is enabled it also refreshes on every resource change, so the buttons track
 * what the player can afford. Pressing upgrade either opens the store for the missing resource or
 * performs the upgrade.
 */
using UnityEngine.UI;
using UnityEngine;

public class HeroesSkillsItem : MonoBehaviour
{
    public GameObject disabledBack;
    public Text disabledTitle;

    public GameObject back;
    public Text title;
    public Text level;

    public GameObject disabledUpgradeButton;
    public GameObject upgradeButton;
    public Text upgradeLabel;

    public GameObject disabledIcon;
    public GameObject icon;

    /// <summary>
    /// Must be set before hero, because the hero setter calls UpdateButtons, which reads it. init
    /// keeps this order.
    /// </summary>
    int _abilityId;

    public void init(int abilityId, HeroProfile hero) {
        _abilityId = abilityId;
        this.hero = hero;
        Debug.LogFormat("heroId={0}, abilityId={1}", hero.Id, abilityId);
    }

    HeroProfile mHero = null;
    public HeroProfile hero {
        get { return mHero; }
        set {
            // Detaching from the old hero stops its level changes from refreshing a row that now
            // shows another hero.
            if (mHero != null) {
                mHero.OnLevelChange -= OnHeroLevelChange;
            }
            mHero = value;
            if (mHero != null) {
                mHero.OnLevelChange += OnHeroLevelChange;
            }
            UpdateButtons();
        }
    }

    /// <summary>
    /// The resource subscription follows the enabled state, so a disabled row receives no resource
    /// updates.
    /// </summary>
    void OnEnable()
    {
        Profile.instance.OnResourcesChange += OnResourcesChange;
    }

    void OnDisable()
    {
        Profile.instance.OnResourcesChange -= OnResourcesChange;
    }

    void Start()
    {
        // Both the locked and the normal icon open the same description on a long press.
        ContextInfoButton infoButton = disabledIcon.GetComponent<ContextInfoButton>();
        infoButton.OnClickTimeOut += OnIconHold;
        infoButton = icon.GetComponent<ContextInfoButton>();
        infoButton.OnClickTimeOut += OnIconHold;
        UpdateButtons();
    }

    void OnDestroy()
    {
        if (mHero != null) {
            mHero.OnLevelChange -= OnHeroLevelChange;
        }
        mHero = null;
    }

    void OnHeroLevelChange(HeroProfile hero)
    {
        UpdateButtons();
    }

    void UpdateButtons()
    {
        if (mHero != null) {
            HeroAbilityProfile ability = mHero.getAbility(_abilityId);
            back.SetActive(ability.isEnabled);
            disabledBack.SetActive(!ability.isEnabled);
            icon.GetComponent<Image>().sprite =
				SpriteLoader.instance.getSprite(SpriteType.abilityIcon, _abilityId);
            title.text = ItemText.getHeroAbility(_abilityId);
            level.text = ability.level.ToString();
            HeroAbilityUpgradeStatus upgradeStatus = ability.upgradeStatus;
            // At max level the disabled button shows a fixed label. For any other status the price
            // is shown, and only the enabled status shows the active button.
            if (upgradeStatus == HeroAbilityUpgradeStatus.disabledByMaxLevel) {
                disabledUpgradeButton.SetActive(true);
                upgradeButton.SetActive(false);
                upgradeLabel.text = Strings.instance["MaxLevelUpgrade"];
            } else {
                bool isEnabled = upgradeStatus == HeroAbilityUpgradeStatus.enabled;
                disabledUpgradeButton.SetActive(!isEnabled);
                upgradeButton.SetActive(isEnabled);
                ResourceCount price = ability.upgradePrice;
                upgradeLabel.text = Utils.formatCountText(price.count);
            }
            // Text for the locked background, filled with the hero level from which the ability
            // becomes available.
            disabledTitle.text = string.Format(Strings.instance["UpgradePermisionInfo"], ability.info.enabledFromLevel);
        } else {
            // Without a hero the row is blanked and shows a disabled button labeled "0".
            title.text = string.Empty;
            level.text = string.Empty;
            disabledUpgradeButton.SetActive(true);
            upgradeButton.SetActive(false);
            upgradeLabel.text = "0";
            disabledTitle.text = string.Empty;
        }
    }

    void OnResourcesChange(Profile profile, ResourceKind kind, int delta)
    {
        UpdateButtons();
    }

    public void OnUpgradeButtonClick()
    {
        if (mHero == null) {
            return;
        }
        HeroAbilityProfile ability = mHero.getAbility(_abilityId);
        // A visible disabled button while not at max level opens the store for the price's
        // resource kind. Otherwise upgrade() is tried, and sound plus refresh follow only when it
        // returns true.
        if (disabledUpgradeButton.activeSelf && ability.upgradeStatus != HeroAbilityUpgradeStatus.disabledByMaxLevel) {
            Hint.instance.ShowStoreForResource(ability.upgradePrice.kind);
        }
        else if (ability.upgrade()) {
            SoundManager.instance.playEffect(SoundID.upgradePress);
            UpdateButtons();
        }
    }

    /// <summary>
    /// Does nothing without a hero. Otherwise it opens a description panel anchored to the icon.
    /// </summary>
    void OnIconHold(BaseActionButton button)
    {
        if (mHero != null) {
            InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("DescriptionPanel", icon.transform, false, true);
            DescriptionPanel descriptionPanel = panel.GetComponent<DescriptionPanel>();
            descriptionPanel.title.text = ItemText.getHeroAbility(_abilityId);
            descriptionPanel.description.text = ItemText.getHeroAbilityDescription(_abilityId);
        }
    }
}
