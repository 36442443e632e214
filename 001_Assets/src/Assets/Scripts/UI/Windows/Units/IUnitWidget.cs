/// <summary>
/// A widget given a BaseUnitProfile through Init, with UpdateView to redraw it.
/// </summary>
public interface IUnitWidget
{
    void Init(BaseUnitProfile unit);
    void UpdateView();
}
