/*
 * Abstract base for upgrade data sources: subclasses provide per-level data, the current level and
 * the upgrade step. The base fetches current-level data on request and raises its handler fields
 * with itself as the argument.
 */
using UnityEngine;

/// <summary>
/// Прототип класса представляющего источник данных для UpgradeController
/// </summary>
public abstract class UpgradeDataSource : MonoBehaviour{
    public UpgradeProgressHandler onTargetChange;
    public UpgradeProgressHandler onUpgradeStarted;
    public UpgradeProgressHandler onUpgradeFinished;

    /// <summary>
    /// Holds level -1 until currentLevelData first replaces it.
    /// </summary>
    private GenericUpgradeData _currentLevelData = new GenericUpgradeData() { level = -1 } ;

    /// <summary>
    /// Текущие даннные уровня
    /// </summary>
    public GenericUpgradeData currentLevelData() {
        int currentLevel = this.currentLevel();
        // Fetched again on every call, so the result follows the level at call time.
        _currentLevelData = getLevelData(currentLevel);

        return _currentLevelData;
    }

    public abstract void setTarget(object upgradeTarget);
    public abstract GenericUpgradeData getLevelData(int level);
    public abstract bool isUpgradePosibe();
    public abstract void upgrade();
    
    public abstract int currentLevel();

    /// <summary>
    /// An unassigned handler is skipped; otherwise it receives this source.
    /// </summary>
    protected void callHandler(UpgradeProgressHandler h) {
        if (h != null) {
            h(this);
        }
    }
}
