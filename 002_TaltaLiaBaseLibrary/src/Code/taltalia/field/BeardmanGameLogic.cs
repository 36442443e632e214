using System.Collections.Generic;
using taltalia.enums;
using taltalia.field.events;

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

        /// <summary>
        /// Обычная фишка (Blue..Dreaminess): с нее начинается линия, собирается в кошелек.
        /// Остальные (стрелка, бомба, молния, молот, бонусы) подходят в линию любого цвета и взрываются.
        /// </summary>
        public static bool IsNormalCell(BeardmanFieldCell cell)
        {
            return IsNormalKind(cell.Kind);
        }

        internal static bool IsNormalKind(ChipKind kind)
        {
            return kind >= ChipKind.Blue && kind <= ChipKind.Dreaminess;
        }

        /// <summary>
        /// Индекс клетки: x и y с единицы, index = x * 10 + y (как CellIndex на клиенте)
        /// </summary>
        public static int CalculateIndex(int x, int y)
        {
            return x * 10 + y;
        }

        /// <summary>
        /// Время проигрывания событий хода на клиенте, мс (паузы TurnEventHandler)
        /// </summary>
        public static int CalculateEventsDelay(List<EvtBase> events)
        {
            int delay = 0;
            System.Type previous = null;
            foreach (EvtBase evt in events)
            {
                System.Type type = evt.GetType();
                if (evt is EvtUsedCell)
                    delay += 110;
                if (type != previous)
                {
                    if (evt is EvtUsedCell)
                        delay += 350;
                    else if (evt is EvtFallTo || (evt is EvtNewCell && previous != typeof(EvtFallTo)))
                        delay += 750;
                    else if (evt is EvtExploded)
                        delay += 1000;
                    else if (evt is EvtReshuffle)
                        delay += 2400;
                }
                previous = type;
            }
            return delay;
        }
    }
}
