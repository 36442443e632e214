/// <summary>
/// Holds a map together with a building's adventure state, as given to the constructor.
/// </summary>
public class BuildingSelectionData
{
    public BaseMap parent;
    public AdventureState OnMapBuildingState;

    public BuildingSelectionData(BaseMap parent, AdventureState OnMapBuildingState)
    {
        this.OnMapBuildingState = OnMapBuildingState;
        this.parent = parent;
    }
}
