/*
 * Sets up a local arena match on a BeardmanGameField. It supports three modes: a normal game, a
 * sea game with bonus chips, and a game fed by a preset chip sequence. CreateField copies the
 * static mode settings into instance fields, configures chip generation, and allows the extra cell
 * types. The constructor then sets the turn timer and, for sea games, installs a turn constructor
 * that turns long matches into bonus chips. Both of these read _field and the instance copies that
 * CreateField prepares.
 */
using System.Collections.Generic;
using ixdatra.model;
using taltalia.cms.server;
using taltalia.@field;
using taltalia.enums;
using System.Linq;
using ixdatra.service;
using taltalia.@field.events;
using UnityEngine;

public class LocalArenaGame : ArenaGame {

  public static bool isNormalGame;
  public static ChipKind[] chipSequencePreset;
  
  public bool _isNormalGame;
  public ChipKind[] _chipSequencePreset;

  private SeaGameBonusHelper _seaGameHelper;
  private int _presetPosition;
  private BeardmanGameField _field;

  private Fighter _fighter1;
  private Fighter _fighter2;

  public LocalArenaGame(Fighter f1, Fighter f2, ArenaPool pool, ArenaGameType gameOverType)
    : base(f1, f2, pool) {
    gameType = gameOverType;

    _fighter1 = f1;
    _fighter2 = f2;

    initTurnDurationAndActivePlayer();
    initTurnConstructor();
  }

  /// <summary>
  /// Sea and preset games get a 1000000-second round, which in practice means no timer, and always
  /// start with the first fighter; unlockTurnTimer puts the saved value back.
  /// </summary>
  private void initTurnDurationAndActivePlayer() {
    if (_isNormalGame == false || _chipSequencePreset != null) {
      CMS.config.ArenaRoundDurationSec = 1000000;
      restoreActiveFighter();
    }
    else {
      CMS.config.ArenaRoundDurationSec = CMSDataHolder.ArenaRoundDurationSec;
    }
  }

  public void unlockTurnTimer() {
    if (CMS.config.ArenaRoundDurationSec != CMSDataHolder.ArenaRoundDurationSec) {
      CMS.config.ArenaRoundDurationSec = CMSDataHolder.ArenaRoundDurationSec;
    }
  }

  public void restoreActiveFighter() {
    active = _fighter1;
  }
  
  /// <summary>
  /// The statics are copied here so the rest of the instance reads a consistent snapshot.
  /// </summary>
  protected override BeardmanGameField CreateField(int sizeX, int sizeY) {
    _isNormalGame = isNormalGame;
    _chipSequencePreset = chipSequencePreset;

    _field = new BeardmanGameField(sizeX, sizeY, null);
    configureField(_field);
    fillFieldWithChips(_field);

    return _field;
  }

  private void configureField(BeardmanGameField field) {
    _seaGameHelper = _isNormalGame ? null : new SeaGameBonusHelper(new[] {3, 4, 5});
    if (_chipSequencePreset != null) {
      _presetPosition = 0;
      // Preset kinds are handed out in order. For a preset of length 3, calls one to three return
      // entries 0 to 2. The fourth call removes this delegate and returns a random cell, so later
      // draws are random.
      field.SetChipKindSourceDelegate(() => {
        if (_presetPosition < _chipSequencePreset.Length)
          return _chipSequencePreset[_presetPosition++];
        field.SetChipKindSourceDelegate(null);
        return field.CreateRandomCell();
      });
    }
  }

  private void initTurnConstructor() {
    if (!_isNormalGame) {
      // Only sea games install this, and configureField creates _seaGameHelper for exactly those
      // games. A bonus goes on the last selected cell: an empty cell gets the kind at once plus an
      // event, and an existing bonus cell gets the kind through KindNext without an event.
      _field.SetOnTurnConstructor((selectedCells, normalCellsCount, lineKind, eventList) => {
        int bonusLevel = _seaGameHelper.detectBonusLevel(normalCellsCount);
        if (bonusLevel > 0 && lineKind != ChipKind.Chest) {
          lineKind = _seaGameHelper.transformKindToBonus(lineKind);
          var cell = selectedCells.Last();
          if (cell.Kind == ChipKind.Empty) {
            cell.Kind = lineKind;
            cell.BonusLevel = bonusLevel;
            eventList.Add(new EvtNewKindForShipGame {Index = cell.Index, Kind = cell.Kind, BonusLevel = bonusLevel});
          }
          else if (BeardmanGameLogic.IsBonusCell(cell)) {
            cell.KindNext = lineKind;
            cell.BonusLevel = bonusLevel;
          }
        }
      });
    }
  }
  
  /// <summary>
  /// With a preset, the pool has no chips and a hammer rate of 0. A missing scene is logged only
  /// for normal games.
  /// </summary>
  public static ArenaPool makeArenaPool(int sceneId) {
    int hammerRate = 0;
    List<ChipKind> kindList = new List<ChipKind>();
    if (chipSequencePreset != null) {
      
    } else {
      CMSSceneChips scene;
      if (CMS.Instance().GetScenes().TryGetValue(sceneId, out scene)) {
        hammerRate = scene.HammerRate;
        kindList.AddRange(scene.chips);
      }
      else if (isNormalGame) {
        Debug.LogError("chips not found for sceneId=" + sceneId);
      }
    }

    return new ArenaPool {
      ID = sceneId,
      HammerRate = hammerRate,
      Chips = kindList
    };
  }

  /// <summary>
  /// This reads the static preset, not the instance copy. A normal game without a preset allows no
  /// extra types.
  /// </summary>
  private void fillFieldWithChips(BeardmanGameField field) {
    List<ChipKind> chips = new List<ChipKind>();

    if (chipSequencePreset != null) {
      getChipsFromPreset(chipSequencePreset, chips);
    }
    else if(!isNormalGame)
    {
      chips.Add(ChipKind.RedSpecial);
      chips.Add(ChipKind.Chest);
    }

    for (int i = 0; i < chips.Count; i++) {
      field.AllowCellType(chips[i]);
    }
  }

  /// <summary>
  /// Removes duplicates but keeps the order of first appearance, so {A, B, A} gives {A, B}.
  /// </summary>
  private static void getChipsFromPreset(ChipKind[] preset, List<ChipKind> chips) {
    for (int i = 0; i < preset.Length; i++) {
      if (!chips.Contains(preset[i]))
        chips.Add(preset[i]);
    }
  }
}
