/*
 * A button that summons one kind of unit for a player. init wires it to the player's move and
 * stone-count events and to the unit profile's count changes, fills the cost labels and icons,
 * then calls UpdateButton to show either the enabled or the disabled variant. The enabled variant
 * shows only during the player's move while the unit is available, affordable and has a positive
 * count. When the count reaches zero the button hides itself, first playing a particle, a sound
 * and a "disapear" animation if it is active. A click requests the unit and a hold opens a unit
 * info panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кнопка запуска юнита
/// </summary>
public class WarriorButton : ContextInfoButton
{
	public Transform container;
	public GameObject enabledButton;
	public GameObject disabledButton;
	public Image enabledIcon;
	public Text enabledBlueLabel;
	public Text enabledGreenLabel;
	public Text enabledPurpleLabel;
	public Text enabledCount;
	public Image disabledIcon;
	public Text disabledBlueLabel;
	public Text disabledGreenLabel;
	public Text disabledPurpleLabel;
	public Text disabledCount;
	public Animator animator;
	public GameObject particlesPrefab;

	private Player mPlayer;
	private WarriorCost cost;
	private BaseUnitProfile unit;
	private bool inMove;		// Может ли делать юнитов игрок
	private bool available; // доступен ли юнит для призыва


	public Player player
	{
		get { return mPlayer; }
	}

	/// <summary>
	/// Инициализация кнопки
	/// </summary>
	/// <param name="p">Атакующий игрок.</param>
	/// <param name="u">Unit profile.</param>
	public void init(Player p, BaseUnitProfile u)
	{
		mPlayer = p;
		unit = u;

		// Only human players get a click handler; the hold handler below is assigned for every
		// player.
		if (player.isHuman) // только в случае если игрок человек то запускаем юнита
			this.OnClick = OnUnitClick;
		mPlayer.OnStartMove += OnPlayerStartMove;
		mPlayer.OnLockMove += OnPlayerLockMove;
		mPlayer.OnEndMove += OnPlayerEndMove;
		unit.OnCountChange += OnUnitCountChanged;
		OnClickTimeOut = OnUnitButtonHold;


		available = unit.count > 0;
		// available is computed once here. With a zero count at init, the labels show a default
		// WarriorCost instead of the unit's cost.
		cost = available ? unit.cost : new WarriorCost();

		mPlayer.OnStonesCountChange += OnPlayerStonesCountChange;

		enabledBlueLabel.text = "" + cost.blue;
		enabledGreenLabel.text = "" + cost.green;
		enabledPurpleLabel.text = "" + cost.purple;

		disabledBlueLabel.text = "" + cost.blue;
		disabledGreenLabel.text = "" + cost.green;
		disabledPurpleLabel.text = "" + cost.purple;

		enabledIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, unit.getIconId());
		disabledIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, unit.getIconId());

		// The Button component is disabled for non-human players, so their buttons cannot be
		// pressed.
		enabledButton.GetComponentInParent<Button>().enabled = player.isHuman;

		// inMove is synced with whose turn it is now, because the subscribed events only report
		// later changes.
		if (mPlayer.game.currentPlayer == mPlayer)
			OnPlayerStartMove();
		else
			OnPlayerEndMove();

		UpdateButton();
	}

	void OnDestroy()
	{
		unit.OnCountChange -= OnUnitCountChanged;
	}

	/// <summary>
	/// Количество юнитов
	/// </summary>
	/// <value>The unit count.</value>
	public int unitCount { get { return unit.count; } }

	public int GetUnitId { get { return unit.Id; } }

	public override bool ignoreScroll
	{
		get { return false; }
	}

	/// <summary>
	/// Акцивация кнопки выбора юнита
	/// </summary>
	void Awake()
	{
		enabledButton.SetActive(false);
		disabledButton.SetActive(false);
	}

	/// <summary>
	/// обновление состояния кнопки
	/// </summary>
	void UpdateButton(bool isForcedisapearEffect = false)
	{
		//случай, когда юнита нет в наличие, скрываем кнопку
		if (!CanCreateUnit())
		{			
			// In the effect path, deactivation is left to the end callback of the "disapear"
			// animator state; without the effect the object is hidden at once.
			if (isForcedisapearEffect && gameObject.activeSelf)
			{
				//Play Effect
				ParticleSystem particle = Instantiate(particlesPrefab).GetComponent<ParticleSystem>();
				particle.transform.position = animator.transform.position;
				particle.Play();
				// The spawned particle object removes itself after its duration.
				Destroy(particle.gameObject, particle.duration);
				animator.enabled = true;
				SoundManager.instance.playEffect(SoundID.warriorButtonDestroy);
				BaseAnimatorEventer behav = animator.GetBehaviour<BaseAnimatorEventer>();
				if (behav != null)
					behav.AddNewCustomState("disapear", (type => 
						{
							if (type == AnimatorEventType.end)
								gameObject.SetActive(false);
						return;
					}));
			} else {
				gameObject.SetActive(false);
			}
			return;
		}


		bool enabled = inMove && available && player.canBuyUnit(unit);
		enabled &= unit.count > 0;



		enabledButton.SetActive(enabled);
		disabledButton.SetActive(!enabled);
		enabledCount.text = unit.count.ToString();
		disabledCount.text = enabledCount.text;
	}

	public bool CanCreateUnit()
	{
		return unit.count > 0;
	}

	/// <summary>
	/// Изменение количества юнитов у игрока
	/// </summary>
	/// <param name="hero">Hero.</param>
	void OnUnitCountChanged(BaseUnitProfile hero)
	{
		UpdateButton(true);
	}

	/// <summary>
	/// Изменения количества камней у игрока
	/// </summary>
	/// <param name="p">P.</param>
	void OnPlayerStonesCountChange(Player p = null)
	{
		UpdateButton(true);
	}

	void OnPlayerStartMove(Player p = null)
	{
		inMove = true;
		UpdateButton(true);
	}

	void OnPlayerLockMove(Player p = null)
	{
		inMove = false;
		UpdateButton(true);
	}

	void OnPlayerEndMove(Player p = null)
	{
		inMove = false;
		UpdateButton(true);
	}

	/// <summary>
	/// Запуск юнита
	/// </summary>
	/// <param name="button">Button.</param>
	public void OnUnitClick(BaseActionButton button)
	{
		// Clicks outside the player's move are ignored, and the unit is requested only when
		// canBuyUnit passes.
		if (!inMove)
			return;

		if (player.canBuyUnit(unit))
			player.requestUnit(unit);
	}

	protected override void OnTimeToShowInfo()
	{
		// Reuses the hold handler set in init, so the timeout opens the same info panel as a long
		// press.
		OnClickTimeOut(this);
	}

	private void OnUnitButtonHold(BaseActionButton button)
	{
		UnitInfoPanel info = InfoPanelsManager.instance.ShowInfoPanel("UnitInfoPanel", container,
		                                                              false, true).GetComponent<UnitInfoPanel>();
		info.unit = unit;
	}
}
