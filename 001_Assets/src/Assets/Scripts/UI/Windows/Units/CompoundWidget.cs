/// <summary>
/// Passes Init and UpdateView on to every IUnitWidget in the given array, in array order, and keeps
/// the unit it was initialized with.
/// </summary>
public class CompoundWidget : IUnitWidget
{
    private BaseUnitProfile _unit;
    private IUnitWidget[] _widgets;
    public CompoundWidget(IUnitWidget[] widgets)
    {
        _widgets = widgets;
    }

    public void Init(BaseUnitProfile unit)
    {
        _unit = unit;
        for (int i = 0; i < _widgets.Length; i++)
        {
            _widgets[i].Init(unit);
        }
    }

    public void UpdateView()
    {
        for (int i = 0; i < _widgets.Length; i++)
        {
            _widgets[i].UpdateView();
        }
    }
}
