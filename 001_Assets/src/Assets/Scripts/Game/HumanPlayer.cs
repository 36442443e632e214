/*
 * Runs a local human's turn in the match-chip game. While canMove is set, Update reads the mouse
 * and builds selectedPoses, a path of adjacent chips of one kind. On release it sends any path of
 * three or more to game.doTurn. The draw-line events report each step so the line can be drawn. In
 * campaign mode a HeroAbilities instance is created, and after a short delay the selected hero's
 * abilities wire the ability buttons to OnActiveAbilityUsed. StartMove, LockMove and EndMove
 * switch input on and off; CancelDrag ends a drag and stops chip shaking.
 */
using System;
using System.Collections.Generic;
using taltalia.enums;
using UnityEngine;

/// <summary>
/// Carries the sender and the chip's grid position; OnEndDrawLine always passes Vector2.zero.
/// </summary>
public delegate void HumanPlayerPosEventHandler(HumanPlayer source, Vector2 pos);

public class HumanPlayer : Player
{
    public event HumanPlayerPosEventHandler OnStartDrawLine;
    public event HumanPlayerPosEventHandler OnContinueDrawLine;
    public event HumanPlayerPosEventHandler OnEndDrawLine;

    /// <summary>
    /// Set by StartMove and cleared by LockMove and EndMove; Update does nothing while it is false,
    /// including the ability checks.
    /// </summary>
    private bool canMove = false;
    /// <summary>
    /// True from a press on a chip until release or CancelDrag.
    /// </summary>
    private bool drag = false;
	/// <summary>
	/// Copied from ChipsSettings in Start; chooses 8-neighbour or 4-neighbour adjacency in IsNear.
	/// </summary>
	private bool diagonalMatching;
    /// <summary>
    /// Kind of the first chip in the path; every later normal chip must have this kind.
    /// </summary>
    private ChipKindLocal selectedKind;
    /// <summary>
    /// Ordered path of grid positions, first chip first; cleared at the next press, not by
    /// CancelDrag.
    /// </summary>
    private List<Vector2> selectedPoses = new List<Vector2>();
	GameObject abilityControls; 

	/// <summary>
	/// Created only in Campaign mode and null otherwise, which is why StartMove and
	/// CheckEnemyChipsForSteal test it for null.
	/// </summary>
	HeroAbilities _heroAbilities;

    // Use this for initialization
    private void Start()
    {
        diagonalMatching = ChipsSettings.diagonalMatching;
        if (game.gameMode == GameMode.Campaign)
        {
			_heroAbilities = new HeroAbilities ();
			_heroAbilities.hero = this;
			// Called by method name after 0.2 seconds, so this string must match the method's
			// name.
			Invoke ("DeferredSetAbilitiesEvents", 0.2f);

			
        }
    }

    /// <summary>
    /// For the human player, each hero ability is passed to both Check methods, and each method
    /// ignores types outside its own list. Detected active slots then get their click event,
    /// cooldown and id on the AbilityButton component. A button is shown here only when the hero
    /// cannot steal; if Theft is present, neither button is shown here, and CheckEnemyChipsForSteal
    /// reveals the theft button later. UsePassiveAbilityOnStart runs whether or not the player is
    /// human.
    /// </summary>
    void DeferredSetAbilitiesEvents ()
    {
		if (isHuman) {
			abilityControls = GameObject.Find("AbilitiesControls");
		
			HeroProfile currentHero = Profile.instance.currentSelectedHero;
			
			if (currentHero != null) {

				for (int i = 0; i < currentHero.info.abilities.Length; i++) {
				
					_heroAbilities.CheckActiveAbility (currentHero.abilities [i]);
					_heroAbilities.CheckPassiveAbility (currentHero.abilities [i]);

				}


			
				if (_heroAbilities.isFirstActiveAbilityDetected) {

					AbilityButton.OnFirstAbilityClicked += OnActiveAbilityUsed;
					abilityControls.GetComponent<AbilityButton> ().firstAbilityCD = _heroAbilities.firstActiveAbility.cooldown;
					abilityControls.GetComponent<AbilityButton> ().firstAbilityID = _heroAbilities.firstActiveAbility.id;

					if (!_heroAbilities.canStealChips) {
						abilityControls.GetComponent<AbilityButton> ().firstAbilityBtn.SendMessage ("Show");
					}
				}
				if (_heroAbilities.isSecondActiveAbilityDetected) {
					AbilityButton.OnSecondAbilityClicked += OnActiveAbilityUsed;
					abilityControls.GetComponent<AbilityButton> ().secondAbilityCD = _heroAbilities.secondActiveAbility.cooldown;
					abilityControls.GetComponent<AbilityButton> ().secondAbilityID = _heroAbilities.secondActiveAbility.id;

					if (!_heroAbilities.canStealChips) {
						abilityControls.GetComponent<AbilityButton> ().secondAbilityBtn.SendMessage ("Show");
					}
				}
				
			}


		}

        UsePassiveAbilityOnStart();
    }

    /// <summary>
    /// The click events are static, so without unsubscribing they would keep calling this object
    /// after it is disabled.
    /// </summary>
    private void OnDisable()
    {

		AbilityButton.OnFirstAbilityClicked -= OnActiveAbilityUsed;
		AbilityButton.OnSecondAbilityClicked -= OnActiveAbilityUsed;
    }

	/// <summary>
	/// Both ability buttons send their ability id here. Only Theft and TrapChips have an effect;
	/// the other cases only log.
	/// </summary>
	void OnActiveAbilityUsed (int abilityID)
    {
        switch ((HeroAbilityType)abilityID)
        {
            case HeroAbilityType.Theft:
			OnTheftAbilityUsed ();

                Debug.LogWarning("OnTheftStateChanged");
                break;

			case HeroAbilityType.TrapChips:
			
			OnTrapAbilityUsed ();


                Debug.LogWarning("OnTrapStateChanged");

                break;

			case HeroAbilityType.WarriorTree:
                Debug.LogWarning("ability WarriorTree pressed");
                break;

			case HeroAbilityType.Fireball:
                Debug.LogWarning("ability Fireball pressed");
                break;

			case HeroAbilityType.LordOfNight:
                Debug.LogWarning("ability LordOfNight pressed");
                break;

			case HeroAbilityType.ArrowRain:
                Debug.LogWarning("ability ArrowRain pressed");
                break;

			case HeroAbilityType.PowerfulShield:
                Debug.LogWarning("ability PowerfulShield pressed");
                break;

			case HeroAbilityType.Net:
                Debug.LogWarning("ability Net pressed");
                break;

			case HeroAbilityType.MarinePunishment:
                Debug.LogWarning("ability MarinePunishment pressed");
                break;

			case HeroAbilityType.Fog:
                Debug.LogWarning("ability Fog pressed");
                break;

			case HeroAbilityType.ExplosiveArrows:
                Debug.LogWarning("ability ExplosiveArrows pressed");
                break;

			case HeroAbilityType.Vortex:
                Debug.LogWarning("ability Vortex pressed");
                break;

            default:
                break;
        }
    }

	/// <summary>
	/// Acts as a toggle: a second tap cancels the armed state. Arming happens only while
	/// game.playerTrapList is empty, and the cancel branch clears only the local flag, not
	/// game.isPlayerCreateTrap.
	/// </summary>
	void OnTrapAbilityUsed ()
	{
		if (_heroAbilities.isCreateTrapTapped) {
			_heroAbilities.isCreateTrapTapped = false;
		} else {
			if (game.playerTrapList.Count == 0) {
				game.isPlayerCreateTrap = true;
				_heroAbilities.isCreateTrapTapped = true;
			}
		}
	}

	void OnTheftAbilityUsed ()
	{

		// The opponent is taken to be game.players[1]. The chip counts it returns from ChipsSteal
		// are added colour by colour to this player's totals.
		Player enemyPlayer = game.players [1];
			if (_heroAbilities.stealChance > 0) {
				WarriorCost kind = enemyPlayer.ChipsSteal (_heroAbilities.stealChance);
				blueCount += kind.blue;
				greenCount += kind.green;
				purpleCount += kind.purple;
			}

	}

       
    public override void StartMove()
    {
		// Resets the trap count before input is enabled for the new move.
		if (_heroAbilities != null) {
			_heroAbilities.ResetValuesToDefault ();
		}

        canMove = true;
        DispatchOnStartMove();
    }

    public override void LockMove()
    {
        canMove = false;
        CancelDrag();
        DispatchOnLockMove();
    }

    public override void EndMove()
    {
        canMove = false;
        CancelDrag();

        base.EndMove();
    }

    private void CancelDrag()
    {
        if (!drag)
            return;

        // Stops shaking on every chip, not only those in the path.
        game.stopShakeAllChips();
        drag = false;
    }

	/// <summary>
	/// Runs every frame of this player's move. It picks the theft button from theftButtonIdx and
	/// shows it when the button reports canUse and the enemy holds more than 4 chips in total. For
	/// example, blue 2, purple 2 and green 1 make 5 and show it; 2, 2 and 0 make 4 and do not.
	/// </summary>
	void CheckEnemyChipsForSteal ()
	{
		if (_heroAbilities != null && _heroAbilities.canStealChips) {
			GameObject abilityButton = null;
			if (_heroAbilities.theftButtonIdx == 0) {
				abilityButton = abilityControls.GetComponent<AbilityButton> ().firstAbilityBtn.gameObject;
			} else if (_heroAbilities.theftButtonIdx == 1) {
				abilityButton = abilityControls.GetComponent<AbilityButton> ().secondAbilityBtn.gameObject;
			}

			if (abilityButton.GetComponent<HeroAbilityButton> ().canUse) {
				Player enemyPlayer = game.players [1];
				int enemyCount = enemyPlayer.blueCount + enemyPlayer.purpleCount + enemyPlayer.greenCount;

				if (enemyCount > 4) {
					abilityButton.SendMessage ("Show");
				}
			}
		}
	}
    
    private void Update()
    {
        if (!canMove)
            return;

		CheckEnemyChipsForSteal ();


        UsePassiveAbilityOnUpdate();

        if (Input.GetMouseButtonDown(0) && !drag)
        {
            // A negative x means the pointer is not over a chip, so the press does not start a
            // drag. Because GetMouseButton is also true on the press frame, the first chip is
            // added further down in this same frame.
            Vector2 pos = game.getTouchedChipPosition();
            if (pos.x >= 0)
            {
                drag = true;
                selectedPoses.Clear();
                game.clearMatchLine();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (drag)
            {
                // Paths shorter than three chips are dropped; longer ones become map indexes and
                // are submitted under this player's userId.
                if (selectedPoses.Count >= 3)
                {
                    var moves = game.map.chipPositionsToIndexes(selectedPoses);
                    
                    game.doTurn(userId, moves);
                }
                CancelDrag();

                // The end event fires whether or not a turn was submitted.
                if (OnEndDrawLine != null)
                    OnEndDrawLine(this, Vector2.zero);
            }
        }

        if (Input.GetMouseButton(0))
        {
            if (drag)
            {
                Vector2 ppos = game.getTouchedChipPosition();

                if (ppos.x >= 0)
                {
                    Vector2 pos = ppos;
                    Chip chip = game.getChip(pos);
                    if (chip != null)
                    {
                        // The path must start on a normal chip; pressing on any other chip cancels
                        // the drag.
                        if (selectedPoses.Count == 0)
                        {
                            if (chip.isNormal)
                            {
                                selectedKind = chip.kind;

                                selectedPoses.Add(pos);
                                game.addChipToMatchLine(pos);
                                game.startShakeChipAtPosition(pos);

                                if (OnStartDrawLine != null)
                                    OnStartDrawLine(this, pos);
                            }
                            else
                            {
                                CancelDrag();
                            }
                        }
                        else
                        {
                            Vector2 prevPos = selectedPoses[selectedPoses.Count - 1];

                            if (IsNear(pos, prevPos))       // если чип сомой
                            {
                                if (!selectedPoses.Contains(pos))    // не был выбран до этого
                                {
                                    // Non-normal chips can join a path of any kind, and they do
                                    // not change selectedKind.
                                    if (chip.kind == selectedKind || !chip.isNormal)
                                    {
                                        selectedPoses.Add(pos);
                                        game.addChipToMatchLine(pos);
                                        game.startShakeChipAtPosition(pos);

                                        if (OnContinueDrawLine != null)
                                            OnContinueDrawLine(this, pos);
                                    }
                                }
                                else if (selectedPoses.Count > 1)
                                {
                                    // его предпоследний в списке
                                    if (selectedPoses[selectedPoses.Count - 2].Equals(pos))
                                    {
                                        // убираем его (последний)
                                        selectedPoses.RemoveAt(selectedPoses.Count - 1);

                                        game.addChipToMatchLine(pos);
                                        game.stopShakeChipAtPosition(prevPos);
                                        if (OnContinueDrawLine != null)
                                            OnContinueDrawLine(this, pos);
                                    }
                                }

                            }
                        }
                    }
                }

            }

        }
            
        
    }

	void CreateTrapIfActivatedAbility ()
	{
	}

    /// <summary>
    /// Two grid positions are near when they differ by one step, with diagonals included only if
    /// diagonalMatching is set. A diagonal step that would cross a segment already in the path is
    /// then rejected.
    /// </summary>
    private bool IsNear(Vector2 pos1, Vector2 pos2)
    {
        bool isNear = false;
        if (diagonalMatching)
        {
            isNear = (pos1.x == pos2.x && pos1.y == pos2.y + 1) || 		// сверху
                (pos1.x == pos2.x - 1 && pos1.y == pos2.y) || 	        // слева
                (pos1.x == pos2.x && pos1.y == pos2.y - 1) || 	        // снизу
                (pos1.x == pos2.x + 1 && pos1.y == pos2.y) || 		    // справа
                (pos1.x == pos2.x + 1 && pos1.y == pos2.y + 1) || 		// сверху справа
                (pos1.x == pos2.x - 1 && pos1.y == pos2.y + 1) || 		// сверху слева
                (pos1.x == pos2.x + 1 && pos1.y == pos2.y - 1) || 		// cнизу справа
                (pos1.x == pos2.x - 1 && pos1.y == pos2.y - 1); 	    // снизу слева
        }
        else
        {
            isNear = (pos1.x == pos2.x && pos1.y == pos2.y + 1) || 		// сверху
                (pos1.x == pos2.x - 1 && pos1.y == pos2.y) || 	        // слева
                (pos1.x == pos2.x && pos1.y == pos2.y - 1) || 	        // снизу
                (pos1.x == pos2.x + 1 && pos1.y == pos2.y); 		    // справа
        }
        // For straight steps IsCross is always false, so this only filters diagonal steps.
        isNear &= !IsCross(pos1, pos2);
        return isNear;
    }

    /// <summary>
    /// For a diagonal step, p1 and p2 are the other two corners of the 2x2 square it spans. The
    /// step crosses the path if those corners sit next to each other in selectedPoses, in either
    /// order. Example: stepping from (1,1) to (2,2) gives corners (2,1) and (1,2). For straight
    /// steps both corners stay at zero, and since the path never holds one position twice, no pair
    /// of path entries matches.
    /// </summary>
    private bool IsCross(Vector2 pos1, Vector2 pos2)
    {
        Vector2 p1 = Vector2.zero;
        Vector2 p2 = Vector2.zero;
        // сверху справа
        if (pos1.x == pos2.x + 1 && pos1.y == pos2.y + 1)
        {
            p1 = new Vector2(pos1.x, pos1.y - 1);
            p2 = new Vector2(pos1.x - 1, pos1.y);
        }
        // сверху слева
        else if (pos1.x == pos2.x - 1 && pos1.y == pos2.y + 1)
        {
            p1 = new Vector2(pos1.x, pos1.y - 1);
            p2 = new Vector2(pos1.x + 1, pos1.y);
        }
        // cнизу справа
        else if (pos1.x == pos2.x + 1 && pos1.y == pos2.y - 1)
        {
            p1 = new Vector2(pos1.x, pos1.y + 1);
            p2 = new Vector2(pos1.x - 1, pos1.y);
        }
        // снизу слева
        else if (pos1.x == pos2.x - 1 && pos1.y == pos2.y - 1)
        {
            p1 = new Vector2(pos1.x, pos1.y + 1);
            p2 = new Vector2(pos1.x + 1, pos1.y);
        }

        for (int i = 0; i < selectedPoses.Count - 1; i++)
        {
            if ((p1.Equals(selectedPoses[i]) && p2.Equals(selectedPoses[i + 1]))
                || (p1.Equals(selectedPoses[i + 1]) && p2.Equals(selectedPoses[i])))
            {
                return true;
            }
        }
        return false;
    }
}
