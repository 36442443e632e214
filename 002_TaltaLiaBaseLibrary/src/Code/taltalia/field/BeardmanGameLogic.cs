using taltalia.enums;

namespace taltalia.field
{
    public static class BeardmanGameLogic
    {
        /// <summary>
        /// Бонусная фишка: из области bonus chips перечисления ChipKind
        /// </summary>
        public static bool IsBonusCell(BeardmanFieldCell cell)
        {
            return cell.Kind >= ChipKind.BlueBonus && cell.Kind <= ChipKind.BonusChest;
        }
    }
}
