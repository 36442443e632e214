/*
 * Runs a healer's state machine, one step per OnUnitAI tick. It looks for wounded allies, requests
 * the ability for up to two of them, then waits in STATE_WAIT_FOR_COMMAND. OnExecution then either
 * starts a HEALING_DELAY cooldown or, on resurrection, returns straight to searching. States 4 and
 * 5 are reached through processWaiting but have no case in OnUnitAI, so only OnExecution moves the
 * unit out of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class ResurrectionAbility : UnitAbility
{
		private const int STATE_SEARCH_UNIT_TO_HEAL = 0;
		private const int STATE_DELAY_BETWEEN_HEALS = 1;
		
		private const int STATE_WAIT_FOR_COMMAND = 2;

		private const int STATE_WAIT_FOR_GOTO_BASE = 4;
		private const int STATE_IDLE_AT_BASE = 5;

		private const int COMMAND_NONE = 0;
		private const int COMMAND_HEAL = 1;
		private const int COMMAND_GOTO_BASE = 2;
		private const int COMMAND_IDLE = 3;

		private const int SUBPARAM_HEALING = 1;
		private const int SUBPARAM_RESURRECTION = 2;

		private const float HEALING_DELAY = 3f;
		
		/// <summary>
		/// Seconds of cooldown left after a heal; counted down by Time.deltaTime on each AI tick.
		/// </summary>
		private float _delayLeft;
		
		private int _state;
		private int _waitingCommandId;
		
		private List<SharedUnitTarget> _targets = new List<SharedUnitTarget>();

		protected override void OnInitialize()
		{
				base.OnInitialize();
				unit.OnUnitAI += OnUnitAI;				
		}
		
		private void OnUnitAI()
		{
				switch (_state) {
				case STATE_SEARCH_UNIT_TO_HEAL:
						_targets.Clear();
						detectUnitsToHeal(_targets);
						if(_targets.Count > 0) {
								Debug.LogFormat("<b>UNITS FOUND</b>");
								// Switching state before sending the request stops later ticks
								// from searching again. COMMAND_HEAL has no case in
								// processWaiting, so the state holds until OnExecution.
								waitForCommand(COMMAND_HEAL);
								SendRequestAbility(_targets, true);
						}
						break;
				case STATE_WAIT_FOR_COMMAND:
						processWaiting();
						break;
				case STATE_DELAY_BETWEEN_HEALS:
						// For example, 3 s of delay with 0.5 s ticks reaches zero on the sixth
						// tick, and searching resumes on the following one.
						_delayLeft -= Time.deltaTime;
						if (_delayLeft <= 0)
								_state = STATE_SEARCH_UNIT_TO_HEAL;
						break;
				} 
		}

		public void waitForCommand(int commandId)
		{
				_waitingCommandId = commandId;
				_state = STATE_WAIT_FOR_COMMAND;
		}

		public void processWaiting()
		{
				switch (_waitingCommandId) {
				case COMMAND_IDLE:
						if (unit.state == UnitState.idleWithoutRun) {
								_state = STATE_IDLE_AT_BASE;
						}
						break;
				case COMMAND_GOTO_BASE:
						if (unit.state == UnitState.gotoBase) {
								_state = STATE_WAIT_FOR_GOTO_BASE;
						}
						break;
				}
		}

		protected override void OnExecution(AbilityEvent a)
		{
				// Clears any pending command; a SubParam other than 1 or 2 changes nothing else.
				_waitingCommandId = COMMAND_NONE;
				
				switch (a.SubParam) {
				case SUBPARAM_HEALING:
						_delayLeft = HEALING_DELAY;
						_state = STATE_DELAY_BETWEEN_HEALS;
						
						unit.PlayCustomState("SpecialHeal");
						Debug.LogFormat("<b>ABILITY EXECUTED: delay={0}</b>", HEALING_DELAY);
						break;
				case SUBPARAM_RESURRECTION:
						_state = STATE_SEARCH_UNIT_TO_HEAL;
						
						// Resurrection plays "death" and goes back to searching with no cooldown.
						unit.PlayCustomState("death");
						break;
				}
		}

		private void detectUnitsToHeal(List<SharedUnitTarget> targets)
		{
				var totalTarget = 2;
				
				// Considers allies within 1000 units whose healthFactor is below 0.75.
				var friends = unit.currentRace.GetAllNearestAliedUnit(transform.position, 1000f);
				if (friends != null) {
						var wounded = new List<DynamicUnit> (friends).FindAll (friend => friend.healthFactor < 0.75f);
						targets.AddRange(wounded.ConvertAll (u => makeAbilityTarget (unit, u)));
						
						// Randomly drops entries until two remain; for example, 5 wounded allies
						// lose 3 random ones.
						while (targets.Count > totalTarget) {
								var index = Random.Range (0, targets.Count);
								targets.RemoveAt (index);
						}
				}
		}
}
