/*
 * Holds the match-3 grid as a flat list of cells and turns each move into an ordered event list
 * for the client to replay. CreateCells fills every x and y from 1, then makes sure a move exists.
 * OnTurn and OnAbilityCollect change the same cells in place, credit collected chips to the
 * wallet, refill, and end with EnsureMove, so every returned response leaves a field with a move.
 * The hammer rate, allowed kinds and kind source act only on chips created after they are set, so
 * they belong before CreateCells. One Random drives new chips, lightning targets and reshuffles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taltalia.enums;
using taltalia.field.events;
using taltalia.model;
using taltalia.model.holder;

namespace taltalia.field
{
    /// <summary>
    /// Поле матч-3: линия (путь) из соседних клеток, начинается с обычной фишки, дальше фишки того же цвета
    /// или особые (они взрываются). Собранное падает вниз (y растет вниз), сверху появляются новые фишки.
    /// Если хода нет - поле перемешивается, при необходимости подкладывается готовая линия (sneaky).
    /// </summary>
    public class BeardmanGameField
    {
        /// <summary>
        /// Checked only by IsValidLine; HasMove looks for three cells on its own, independent of
        /// this constant.
        /// </summary>
        public const int MinLineLength = 3;

        public Random random;

        private readonly int sizeX;
        private readonly int sizeY;
        private readonly List<BeardmanFieldCell> cells = new List<BeardmanFieldCell>();
        /// <summary>
        /// New chips are drawn from these kinds; kinds[0] is also the colour forced onto a special
        /// first cell when EnsureMove plants a line.
        /// </summary>
        private readonly List<ChipKind> kinds = new List<ChipKind> { ChipKind.Blue, ChipKind.Green, ChipKind.Purple, ChipKind.Red };
        /// <summary>
        /// A percentage: 0 or less never gives a hammer, and 100 or more always does.
        /// </summary>
        private int hammerRate;
        /// <summary>
        /// When set, it supplies every new chip in place of CreateRandomCell, so the hammer rate
        /// and allowed kinds are ignored.
        /// </summary>
        private Func<ChipKind> chipKindSource;
        /// <summary>
        /// Called by OnTurn with the resolved line, its count of normal cells, the line's kind and
        /// the event list, after collection and before refill, so it sees collected cells as Empty
        /// and can append events.
        /// </summary>
        private Action<List<BeardmanFieldCell>, int, ChipKind, List<EvtBase>> onTurnConstructor;

        public BeardmanGameField(int sizeX, int sizeY, Random random)
        {
            this.sizeX = sizeX;
            this.sizeY = sizeY;
            // A null Random falls back to an unseeded one.
            this.random = random ?? new Random();
        }

        /// <summary>Вероятность (%) появления молота вместо новой фишки</summary>
        public void SetHammerAppearRate(int rate)
        {
            hammerRate = rate;
        }

        /// <summary>Разрешить обычные фишки этих видов (кроме синей, зеленой, фиолетовой и красной)</summary>
        public void AllowCellType(params ChipKind[] allowed)
        {
            // Kinds outside the normal range and kinds already listed are skipped, so repeating a
            // kind adds it only once.
            foreach (ChipKind kind in allowed)
                if (BeardmanGameLogic.IsNormalKind(kind) && !kinds.Contains(kind))
                    kinds.Add(kind);
        }

        public void SetChipKindSourceDelegate(Func<ChipKind> source)
        {
            chipKindSource = source;
        }

        public void SetOnTurnConstructor(Action<List<BeardmanFieldCell>, int, ChipKind, List<EvtBase>> constructor)
        {
            onTurnConstructor = constructor;
        }

        public ChipKind CreateRandomCell()
        {
            // Example: a rate of 15 gives a hammer when Next(100) returns 0 to 14, 15 chances in
            // 100; otherwise each allowed kind is equally likely.
            if (hammerRate > 0 && random.Next(100) < hammerRate)
                return ChipKind.Hammer;
            return kinds[random.Next(kinds.Count)];
        }

        private ChipKind NextKind()
        {
            return chipKindSource != null ? chipKindSource() : CreateRandomCell();
        }

        public void CreateCells()
        {
            cells.Clear();
            // Cells are listed column by column; the index is x*10 + y, so (2,3) gets 23, and
            // GetCell and Refill find cells by it.
            for (int x = 1; x <= sizeX; x++)
                for (int y = 1; y <= sizeY; y++)
                    cells.Add(new BeardmanFieldCell { Index = BeardmanGameLogic.CalculateIndex(x, y), X = x, Y = y, Kind = NextKind() });
            // Reshuffle or planted-line events at creation are discarded; callers see only the
            // final cells.
            EnsureMove(new List<EvtBase>());
        }

        public BeardmanFieldCell GetCell(int index)
        {
            // Linear search; an unknown index gives null, which OnTurn treats as an invalid path.
            return cells.Find(c => c.Index == index);
        }

        /// <summary>Снимок поля для отправки (клетки поля меняются следующими ходами)</summary>
        public List<BeardmanFieldCell> GetAllCells()
        {
            return cells.Select(c => new BeardmanFieldCell { Index = c.Index, X = c.X, Y = c.Y, Kind = c.Kind, BonusLevel = c.BonusLevel, Trap = c.Trap }).ToList();
        }

        /// <summary>
        /// Ход: путь клеток. null, если путь не по правилам (при checkPath).
        /// </summary>
        public CellResponseHolder OnTurn(List<BeardmanFieldCell> path, SharedWallet wallet, bool checkPath)
        {
            // Path cells are used only for their Index; each is replaced by the field's own cell,
            // so any kind or position sent with the path is ignored.
            List<BeardmanFieldCell> line = path == null ? null : path.Select(c => c == null ? null : GetCell(c.Index)).ToList();
            // Without checkPath, any nonempty path of existing cells is accepted, even one cell
            // long or of mixed kinds.
            if (line == null || line.Count == 0 || line.Contains(null) || (checkPath && !IsValidLine(line)))
                return null;

            // The first cell sets the line's kind even when it is special, which can happen only
            // with checkPath off.
            ChipKind lineKind = line[0].Kind;
            var response = new CellResponseHolder { ChipStreak = lineKind };
            response.MatchedChipKinds.Add(lineKind);

            // Special cells are not collected here; they explode after the refill, and Refill
            // rewrites these indexes as the chips fall, so Explode finds them at their new cells.
            var specials = new List<int>();
            foreach (BeardmanFieldCell cell in line)
            {
                response.Events.Add(new EvtUsedCell { Index = cell.Index, Kind = cell.Kind });
                // A trap is reported once with the cell's current state and then cleared from the
                // cell.
                if (cell.Trap != null)
                {
                    if (response.Traps == null)
                        response.Traps = new List<BeardmanFieldCell>();
                    response.Traps.Add(new BeardmanFieldCell { Index = cell.Index, X = cell.X, Y = cell.Y, Kind = cell.Kind, Trap = cell.Trap });
                    cell.Trap = null;
                }
                if (BeardmanGameLogic.IsNormalCell(cell))
                    Collect(cell, wallet, response);
                else
                    specials.Add(cell.Index);
            }

            if (onTurnConstructor != null)
                onTurnConstructor(line, line.Count - specials.Count, lineKind, response.Events);

            // Refill runs before Explode so specials fall first: a bomb at (3,2) above two
            // collected chips at (3,3) and (3,4) drops to (3,4), and its blast is centred there.
            Refill(response.Events, specials);
            Explode(specials, wallet, response);
            EnsureMove(response.Events);
            return response;
        }

        /// <summary>Сбор способностью: до max фишек вида kind (max &lt;= 0 - все). null, если таких нет.</summary>
        public CellResponseHolder OnAbilityCollect(ChipKind kind, SharedWallet wallet, int max)
        {
            // List order is column by column, top first, so a max cut keeps the leftmost columns'
            // cells.
            List<BeardmanFieldCell> found = cells.Where(c => c.Kind == kind).ToList();
            if (found.Count == 0)
                return null;
            if (max > 0 && found.Count > max)
                found = found.GetRange(0, max);

            var response = new CellResponseHolder();
            response.MatchedChipKinds.Add(kind);
            foreach (BeardmanFieldCell cell in found)
            {
                response.Events.Add(new EvtUsedCell { Index = cell.Index, Kind = cell.Kind });
                Collect(cell, wallet, response);
            }
            // Nothing explodes here; every matching cell is collected directly, whatever its kind.
            Refill(response.Events, new List<int>());
            EnsureMove(response.Events);
            return response;
        }

        private bool IsValidLine(List<BeardmanFieldCell> line)
        {
            // Distinct compares references, which works because the cells were mapped to the
            // field's own instances; any repeated cell fails the line.
            if (line.Count < MinLineLength || line.Distinct().Count() != line.Count || !BeardmanGameLogic.IsNormalCell(line[0]))
                return false;
            for (int i = 1; i < line.Count; i++)
                if (!CanContinue(line[0].Kind, line[i - 1], line[i]))
                    return false;
            return true;
        }

        /// <summary>
        /// Neighbours include diagonals. A special cell continues any line, but a normal cell must
        /// match the line's first kind, not the previous cell's kind.
        /// </summary>
        private static bool CanContinue(ChipKind lineKind, BeardmanFieldCell from, BeardmanFieldCell to)
        {
            return from != to && Math.Abs(from.X - to.X) <= 1 && Math.Abs(from.Y - to.Y) <= 1
                && (to.Kind == lineKind || !BeardmanGameLogic.IsNormalCell(to));
        }

        private void Collect(BeardmanFieldCell cell, SharedWallet wallet, CellResponseHolder response)
        {
            if (wallet != null)
                wallet.Add(cell.Kind);
            response.ChipCount++;
            cell.Kind = ChipKind.Empty;
            cell.BonusLevel = 0;
        }

        /// <summary>Взрыв особых фишек линии: EvtExploded, затем новые виды (KindNext), падение и новые фишки</summary>
        private void Explode(List<int> specials, SharedWallet wallet, CellResponseHolder response)
        {
            if (specials.Count == 0)
                return;
            var newKinds = new List<EvtBase>();
            foreach (int index in specials)
            {
                BeardmanFieldCell cell = GetCell(index);
                // Computed while the special still holds its kind; the special itself is never
                // among its targets.
                List<int> indexes = AffectedBy(cell);
                response.Events.Add(new EvtExploded { Index = index, Kind = cell.Kind, Indexes = indexes });
                foreach (int i in indexes)
                {
                    BeardmanFieldCell hit = GetCell(i);
                    // Only normal, non-empty cells are collected; specials caught in a blast do
                    // not chain and keep their kind.
                    if (BeardmanGameLogic.IsNormalCell(hit) && hit.Kind != ChipKind.Empty)
                        Collect(hit, wallet, response);
                }
                // KindNext None, the default, empties the cell; any other value turns the special
                // into that chip, reported after all the explosions.
                cell.Kind = cell.KindNext;
                cell.KindNext = ChipKind.None;
                if (cell.Kind == ChipKind.None)
                {
                    cell.Kind = ChipKind.Empty;
                    cell.BonusLevel = 0;
                }
                else
                    newKinds.Add(new EvtNewKind { Index = index, Kind = cell.Kind });
            }
            response.Events.AddRange(newKinds);
            // A second refill fills the holes left by the blasts, and its events come after the
            // new kinds.
            Refill(response.Events, new List<int>());
        }

        /// <summary>Клетки под ударом: бомба - квадрат 3x3, стрелка - строка и столбец, молния - 5 случайных обычных фишек</summary>
        private List<int> AffectedBy(BeardmanFieldCell bonus)
        {
            IEnumerable<BeardmanFieldCell> hit;
            switch (bonus.Kind)
            {
                case ChipKind.Bomb:
                    // At an edge the square is cut: a bomb at (1,1) hits 3 cells.
                    hit = cells.Where(c => Math.Abs(c.X - bonus.X) <= 1 && Math.Abs(c.Y - bonus.Y) <= 1);
                    break;
                case ChipKind.Arrow:
                    // On a 6x6 field that is 10 cells, the row and column minus the arrow.
                    hit = cells.Where(c => c.X == bonus.X || c.Y == bonus.Y);
                    break;
                case ChipKind.Lightning:
                    // Sorted by random keys and then limited to five; fewer are hit when the field
                    // has fewer normal chips.
                    hit = cells.Where(c => BeardmanGameLogic.IsNormalCell(c) && c.Kind != ChipKind.Empty).OrderBy(c => random.Next()).Take(5);
                    break;
                default:
                    hit = Enumerable.Empty<BeardmanFieldCell>();
                    break;
            }
            return hit.Where(c => c != bonus).Select(c => c.Index).ToList();
        }

        /// <summary>Падение фишек в пустые клетки (EvtFallTo) и новые сверху (EvtNewCell). tracked - индексы, которые следуют за фишками.</summary>
        private void Refill(List<EvtBase> events, List<int> tracked)
        {
            // Falls are added as they happen, column by column, while new chips are gathered
            // separately and appended after all falls, so the client plays every fall before any
            // spawn.
            var newCells = new List<EvtBase>();
            for (int x = 1; x <= sizeX; x++)
            {
                // 'to' is the lowest free row. Scanning up from the bottom keeps the chips in
                // order: with rows 5 and 6 empty in a 6-row column, 4 falls to 6, 3 to 5, 2 to 4
                // and 1 to 3, and rows 2 and 1 get new chips.
                int to = sizeY;
                for (int y = sizeY; y >= 1; y--)
                {
                    BeardmanFieldCell from = GetCell(BeardmanGameLogic.CalculateIndex(x, y));
                    if (from.Kind == ChipKind.Empty)
                        continue;
                    if (to != y)
                    {
                        BeardmanFieldCell target = GetCell(BeardmanGameLogic.CalculateIndex(x, to));
                        target.Kind = from.Kind;
                        target.KindNext = from.KindNext;
                        target.BonusLevel = from.BonusLevel;
                        target.Trap = from.Trap;
                        from.Kind = ChipKind.Empty;
                        from.KindNext = ChipKind.None;
                        from.BonusLevel = 0;
                        from.Trap = null;
                        // The trap and KindNext move with the chip, and the source is fully
                        // cleared.
                        events.Add(new EvtFallTo { Index = from.Index, To = target.Index });
                        int t = tracked.IndexOf(from.Index);
                        if (t >= 0)
                            tracked[t] = target.Index;
                    }
                    to--;
                }
                // New chips come from NextKind, so the hammer rate or kind source applies to
                // refills too.
                for (int y = to; y >= 1; y--)
                {
                    BeardmanFieldCell cell = GetCell(BeardmanGameLogic.CalculateIndex(x, y));
                    cell.Kind = NextKind();
                    newCells.Add(new EvtNewCell { Index = cell.Index, Kind = cell.Kind });
                }
            }
            events.AddRange(newCells);
        }

        /// <summary>Есть ли линия из трех клеток</summary>
        public bool HasMove()
        {
            // Three distinct cells: a is normal, b neighbours a and matches its kind or is
            // special, and c neighbours b, is not a, and matches a's kind or is special. With n
            // cells this makes up to n^3 CanContinue checks.
            foreach (BeardmanFieldCell a in cells.Where(BeardmanGameLogic.IsNormalCell))
                foreach (BeardmanFieldCell b in cells.Where(c => CanContinue(a.Kind, a, c)))
                    if (cells.Any(c => c != a && CanContinue(a.Kind, b, c)))
                        return true;
            return false;
        }

        /// <summary>Нет хода: перемешать парами (EvtReshuffle), если и после этого нет - подложить линию (EvtSneaky, последним)</summary>
        private void EnsureMove(List<EvtBase> events)
        {
            if (HasMove())
                return;
            // Pairs taken in random order swap only kind and bonus level, so traps and KindNext
            // stay where they are; with an odd cell count the last cell keeps its chip.
            List<BeardmanFieldCell> order = cells.OrderBy(c => random.Next()).ToList();
            for (int i = 0; i + 1 < order.Count; i += 2)
            {
                BeardmanFieldCell a = order[i], b = order[i + 1];
                ChipKind kind = a.Kind;
                int level = a.BonusLevel;
                a.Kind = b.Kind;
                a.BonusLevel = b.BonusLevel;
                b.Kind = kind;
                b.BonusLevel = level;
                events.Add(new EvtReshuffle { Index = a.Index, To = b.Index });
            }
            if (HasMove())
                return;
            // first is the first normal cell in list order, or cells[0] turned into kinds[0] when
            // no cell is normal.
            BeardmanFieldCell first = cells.FirstOrDefault(BeardmanGameLogic.IsNormalCell) ?? cells[0];
            if (!BeardmanGameLogic.IsNormalCell(first))
                first.Kind = kinds[0];
            // second neighbours first and third neighbours second; their previous kinds, specials
            // included, are overwritten.
            BeardmanFieldCell second = cells.First(c => c != first && Math.Abs(c.X - first.X) <= 1 && Math.Abs(c.Y - first.Y) <= 1);
            BeardmanFieldCell third = cells.First(c => c != first && c != second && Math.Abs(c.X - second.X) <= 1 && Math.Abs(c.Y - second.Y) <= 1);
            second.Kind = third.Kind = first.Kind;
            events.Add(new EvtSneaky { Indexes = new List<int> { first.Index, second.Index, third.Index }, Kind = first.Kind });
        }
    }
}
