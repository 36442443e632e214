/*
 * Extension helpers that read a BeardmanGameField cell by x and y and test whether a cell is
 * normal, both by calling BeardmanGameLogic.
 */
using taltalia.field;
using taltalia.model;
using taltalia.enums;

public static class BeardmanGameFieldExtensions
{
    public static BeardmanFieldCell getChip(this BeardmanGameField map, int x, int y)
    {
        int index = BeardmanGameLogic.CalculateIndex(x, y);
        return map.GetCell(index);
    }

}

public static class BeardmanFieldCellExtensions
{
    public static bool isNormal(this BeardmanFieldCell chip)
    {
        return BeardmanGameLogic.IsNormalCell(chip);
    }


}
