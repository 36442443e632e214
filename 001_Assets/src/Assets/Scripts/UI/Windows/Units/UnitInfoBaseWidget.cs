/*
 * Base IUnitWidget that stores the unit on Init. Its UpdateView does nothing until a subclass
 * overrides it.
 */
using UnityEngine;

public class UnitInfoBaseWidget : MonoBehaviour, IUnitWidget {

	protected BaseUnitProfile _unit;

    public virtual void Init(BaseUnitProfile unit)
    {
        _unit = unit;
    }

    public virtual void UpdateView()
    {

    }

}
