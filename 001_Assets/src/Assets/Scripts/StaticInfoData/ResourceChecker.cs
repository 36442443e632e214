/// <summary>
/// Static checks that classify a raw resource id.
/// </summary>
public static class ResourceChecker
{
    public static bool isValidResource(int resourceId)
    {
        ResourceKind resourceKind = (ResourceKind)resourceId;
        // Accepts 1 through 99, so 0 and 100 both return false. The enum cast leaves the compared
        // integer unchanged.
        return 0 < (int)resourceKind && (int)resourceKind < 100;
    }

    public static bool isSeaBooster(int resourceId)
    {
        // The range is inclusive, so 5700 and 5702 both pass.
        return 5700 <= resourceId && resourceId <= 5702;
    }

    public static bool isUnit(int resourceId)
    {
        return UnitType.isUnit(resourceId);
    }
}
