/*
 * Drives the match-three board's turn engine directly, with no host running. Board builds a 6 by 6
 * field whose first kinds come from a layout function and whose later chips come from a cycling
 * refill list. Each test plays a line or an ability through OnTurn or OnAbilityCollect, then
 * checks the response's chip count, its ordered events and the board afterwards. The indexes here
 * read as x then y in their digits, so 23 is the cell at x 2, y 3, and a lower y is higher in its
 * column, as the falls show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taltalia.enums;
using taltalia.field;
using taltalia.field.events;
using taltalia.model;
using Xunit;

public class FieldEngineTests
{
    /// <summary>
    /// NoMove indexes this through the parities of x and y: (1,1) gives Red, (1,2) Purple, (2,1)
    /// Green and (2,2) Blue, so any step to a neighbour, diagonal too, flips a parity and with it
    /// the colour.
    /// </summary>
    static readonly ChipKind[] Colors = { ChipKind.Blue, ChipKind.Green, ChipKind.Purple, ChipKind.Red };

    // no two neighbours (diagonals too) share a colour: a board without a move
    static ChipKind NoMove(int x, int y) => Colors[(x % 2) * 2 + y % 2];

    /// <summary>
    /// The fixed seed 7 gives the field's own random choices the same sequence on every run.
    /// </summary>
    static BeardmanGameField Board(Func<int, int, ChipKind> layout, params ChipKind[] refill)
    {
        var field = new BeardmanGameField(6, 6, new Random(7));
        int i = 0;
        // CreateCells asks for one kind per cell, and the counter maps the nth request to row
        // n/6+1 and column n%6+1, so request 8 becomes (2,3); the layout lands right only if the
        // cells are filled in that order.
        field.SetChipKindSourceDelegate(() => { int n = i++; return layout(n / 6 + 1, n % 6 + 1); });
        field.CreateCells();
        int r = 0;
        // Swapped in after CreateCells so that chips made by later turns cycle through refill, and
        // the layout's counter never runs past the 36 cells.
        field.SetChipKindSourceDelegate(() => refill[r++ % refill.Length]);
        return field;
    }

    static List<BeardmanFieldCell> Path(BeardmanGameField field, params int[] indexes) => indexes.Select(field.GetCell).ToList();

    [Fact]
    public void ValidLineIsCollectedIntoTheWalletAndTheColumnFallsAndRefills()
    {
        var field = Board((x, y) => x == 2 && y >= 3 && y <= 5 ? ChipKind.Blue : NoMove(x, y), ChipKind.Red);
        var wallet = new SharedWallet();
        // Read before the turn, because these two chips above the line are expected to land three
        // cells lower, at 25 and 24.
        ChipKind above1 = field.GetCell(21).Kind, above2 = field.GetCell(22).Kind;

        var response = field.OnTurn(Path(field, 23, 24, 25), wallet, true);

        Assert.Equal(3, response.ChipCount);
        Assert.Equal(3, wallet.GetCount(ChipKind.Blue));
        Assert.Equal(ChipKind.Blue, response.ChipStreak);
        Assert.Equal(new[] { 23, 24, 25 }, response.Events.OfType<EvtUsedCell>().Select(e => e.Index));
        // Three cells clear, so 22 and 21 each fall three places, and the three emptied top cells
        // 23, 22 and 21 are refilled, bottom first, with Red.
        Assert.Equal(new[] { "22>25", "21>24" }, response.Events.OfType<EvtFallTo>().Select(e => e.Index + ">" + e.To));
        Assert.Equal(new[] { 23, 22, 21 }, response.Events.OfType<EvtNewCell>().Select(e => e.Index));
        Assert.Equal(above2, field.GetCell(25).Kind);
        Assert.Equal(above1, field.GetCell(24).Kind);
        Assert.All(new[] { 21, 22, 23 }, i => Assert.Equal(ChipKind.Red, field.GetCell(i).Kind));
        Assert.Equal(3 * 110 + 350 + 750, BeardmanGameLogic.CalculateEventsDelay(response.Events));
    }

    [Theory]
    [InlineData(new[] { 23, 24 })]          // shorter than three
    [InlineData(new[] { 23, 25, 24 })]      // 23 and 25 are not neighbours
    [InlineData(new[] { 23, 24, 25, 24 })]  // a cell twice
    [InlineData(new[] { 23, 24, 26 })]      // another colour
    [InlineData(new[] { 11, 23, 24 })]      // a special chip cannot start a line
    public void LineAgainstTheRulesIsRefusedAndLeavesTheBoard(int[] indexes)
    {
        // Only (1,1) holds a special chip, and the rest matches the first test's board, so each
        // case differs from a valid line on the same cells.
        var field = Board((x, y) => x == 1 && y == 1 ? ChipKind.Hammer : x == 2 && y >= 3 && y <= 5 ? ChipKind.Blue : NoMove(x, y), ChipKind.Red);
        var before = field.GetAllCells().Select(c => c.Kind).ToList();
        var wallet = new SharedWallet();

        // A refused line gives null rather than an empty response, and the board must then match
        // its earlier snapshot kind for kind: nothing used, fallen or refilled.
        Assert.Null(field.OnTurn(Path(field, indexes), wallet, true));

        Assert.Equal(before, field.GetAllCells().Select(c => c.Kind));
        Assert.Empty(wallet.chips);
    }

    [Fact]
    public void DiagonalNeighboursAndSpecialChipsContinueALine()
    {
        // Two greens on the diagonal at 11 and 33, with a Hammer between them, make three cells,
        // and the Hammer continues the line instead of breaking it.
        var field = Board((x, y) => (x, y) == (1, 1) || (x, y) == (3, 3) ? ChipKind.Green : (x, y) == (2, 2) ? ChipKind.Hammer : NoMove(x, y), ChipKind.Red);
        Assert.NotNull(field.OnTurn(Path(field, 11, 22, 33), new SharedWallet(), true));
    }

    [Fact]
    public void BombInTheLineExplodesItsSquareAfterTheFall()
    {
        // Two blues, with a Bomb as the line's last cell at 25.
        var field = Board((x, y) => x == 2 && (y == 3 || y == 4) ? ChipKind.Blue : (x, y) == (2, 5) ? ChipKind.Bomb : NoMove(x, y), ChipKind.Red);
        var wallet = new SharedWallet();

        var response = field.OnTurn(Path(field, 23, 24, 25), wallet, true);

        var exploded = Assert.Single(response.Events.OfType<EvtExploded>());
        Assert.Equal(25, exploded.Index);
        Assert.Equal(ChipKind.Bomb, exploded.Kind);
        // These are the eight cells around 25. 24 was in the line, but by the blast it holds the
        // chip that fell into it, and the blast takes that chip too.
        Assert.Equal(new[] { 14, 15, 16, 24, 26, 34, 35, 36 }, exploded.Indexes.OrderBy(i => i));
        // Two blues from the line plus the eight cells of the blast; the Bomb is in neither term.
        Assert.Equal(2 + 8, response.ChipCount);
        // the exploded group follows the first fall, as TurnEventHandler replays it
        int firstExplosion = response.Events.FindIndex(e => e is EvtExploded);
        Assert.True(response.Events.FindIndex(e => e is EvtNewCell) < firstExplosion);
        Assert.NotEqual(ChipKind.Bomb, field.GetCell(25).Kind);
    }

    [Fact]
    public void BonusCellsGetTheirNextKindFromTheTurnConstructor()
    {
        var field = Board((x, y) => x == 2 && (y == 3 || y == 4) ? ChipKind.Blue : (x, y) == (2, 5) ? ChipKind.BlueBonus : NoMove(x, y), ChipKind.Red);
        // Called during the turn with the line's cells, the count of its plain chips (2 here, the
        // BlueBonus left out) and the line's colour. Setting KindNext on the bonus cell makes it
        // stay a bonus of the new kind after it fires.
        field.SetOnTurnConstructor((selected, normalCount, lineKind, events) => {
            Assert.Equal(2, normalCount);
            Assert.Equal(ChipKind.Blue, lineKind);
            var last = selected.Last();
            if (BeardmanGameLogic.IsBonusCell(last))
                last.KindNext = ChipKind.GreenBonus;
        });

        var response = field.OnTurn(Path(field, 23, 24, 25), new SharedWallet(), true);

        // The BlueBonus fires as an explosion of its own kind, and then one EvtNewKind reports its
        // switch to GreenBonus at 25.
        Assert.Equal(ChipKind.BlueBonus, response.Events.OfType<EvtExploded>().Single().Kind);
        var newKind = response.Events.OfType<EvtNewKind>().Single();
        Assert.Equal((25, ChipKind.GreenBonus), (newKind.Index, newKind.Kind));
        Assert.True(BeardmanGameLogic.IsBonusCell(field.GetCell(25)));
    }

    [Fact]
    public void TurnConstructorTurnsTheClearedLastCellIntoABonus()
    {
        var field = Board((x, y) => x == 2 && y >= 3 && y <= 5 ? ChipKind.Blue : NoMove(x, y), ChipKind.Red);
        // By the time the constructor runs, the last cell has been cleared to Empty. Giving it a
        // bonus kind here means it no longer counts as empty when the column falls.
        field.SetOnTurnConstructor((selected, normalCount, lineKind, events) => {
            var last = selected.Last();
            if (last.Kind == ChipKind.Empty) {
                last.Kind = ChipKind.BlueBonus;
                events.Add(new EvtNewKind { Index = last.Index, Kind = last.Kind });
            }
        });

        var response = field.OnTurn(Path(field, 23, 24, 25), new SharedWallet(), true);

        // Index 3 comes right after the three EvtUsedCell events, so the constructor's event
        // precedes every fall.
        Assert.IsType<EvtNewKind>(response.Events[3]);
        Assert.Equal(ChipKind.BlueBonus, field.GetCell(25).Kind);
        // 25 now holds the bonus, so only 23 and 24 are empty, and the chips above fall two places
        // rather than three.
        Assert.Equal(new[] { "22>24", "21>23" }, response.Events.OfType<EvtFallTo>().Select(e => e.Index + ">" + e.To));
    }

    [Fact]
    public void BoardWithoutAMoveIsReshuffledInDisjointPairs()
    {
        // the line is taken and the refill restores a board where no two neighbours match
        var field = Board((x, y) => x == 1 && y <= 3 ? ChipKind.Blue : NoMove(x, y), NoMove(1, 3), NoMove(1, 2), NoMove(1, 1));

        // Column 1 has nothing above the line, so no chip falls. The refill, bottom first, puts
        // NoMove(1,3), (1,2) and (1,1) back into 13, 12 and 11, leaving a board with no move.
        var response = field.OnTurn(Path(field, 11, 12, 13), new SharedWallet(), true);

        var swaps = response.Events.OfType<EvtReshuffle>().ToList();
        // There are 18 swaps whose 36 ends are all distinct, so every cell of the board moves
        // exactly once, as one half of a pair.
        Assert.Equal(18, swaps.Count);
        Assert.Equal(36, swaps.SelectMany(s => new[] { s.Index, s.To }).Distinct().Count());
        var sneaky = response.Events.OfType<EvtSneaky>().SingleOrDefault();
        // An EvtSneaky may or may not occur, but when it does it must be the turn's last event.
        if (sneaky != null)
            Assert.Same(sneaky, response.Events.Last());
        Assert.True(field.HasMove());
    }

    [Fact]
    public void NewBoardWithoutAMoveGetsOne()
    {
        // The layout alone leaves no move, so HasMove passing shows that the board is changed
        // after its cells are made.
        var field = Board(NoMove, ChipKind.Red);
        Assert.True(field.HasMove());
    }

    [Fact]
    public void AbilityCollectTakesAtMostMaxChipsOfAKind()
    {
        var field = Board(NoMove, ChipKind.Red);
        var wallet = new SharedWallet();
        // NoMove puts Green on even x with odd y, which is 9 cells on this board, more than the
        // limit of 2.
        int greens = field.GetAllCells().Count(c => c.Kind == ChipKind.Green);

        var response = field.OnAbilityCollect(ChipKind.Green, wallet, 2);

        Assert.Equal(2, response.ChipCount);
        Assert.Equal(2, wallet.GetCount(ChipKind.Green));
        Assert.Equal(greens - 2, field.GetAllCells().Count(c => c.Kind == ChipKind.Green));
        // No Chest is on the board, so the ability returns null instead of an empty response.
        Assert.Null(field.OnAbilityCollect(ChipKind.Chest, wallet, 2));
    }
}
