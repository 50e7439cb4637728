/*
 * Tests the Table board, where each move is a four-digit string of source row, source column,
 * target row and target column, sides 1 and 2 fill cells of row, and 0 is empty. They check how
 * moves copy, jump and convert, that illegal moves are refused, and that the easy, normal and hard
 * computer regimes play legally, take the biggest capture and pass when stuck.
 */
using System;
using Xunit;

public class TableTests
{
    /// <summary>Two wolves (1) on row 0 and two vampires (2) on row 7, at the corners.</summary>
    static Table Start()
    {
        Table t = new Table();
        t.row[0, 0] = t.row[0, 7] = 1;
        t.row[7, 0] = t.row[7, 7] = 2;
        return t;
    }

    /// <summary>
    /// Each digit is read by subtracting '0', so "7766" is a move from (7,7) to (6,6); the source
    /// must also hold the given side.
    /// </summary>
    static bool Legal(Table t, string move, int side) =>
        t.row[move[0] - '0', move[1] - '0'] == side && t.isMoveLegal(move[0] - '0', move[1] - '0', move[2] - '0', move[3] - '0');

    [Fact]
    public void AStepCopiesAJumpMovesAndTheTargetsNeighboursChangeSide()
    {
        Table t = Start();
        // A one-square step leaves the wolf at (0,0) in place.
        t.MakeMove("0011");
        Assert.Equal(new[] { 1, 1 }, new[] { t.row[0, 0], t.row[1, 1] });
        Assert.True(t.turn1);
        // A two-square move empties its source.
        t.MakeMove("0002");
        Assert.Equal(new[] { 0, 1 }, new[] { t.row[0, 0], t.row[0, 2] });

        t.row[3, 3] = t.row[3, 4] = 2;
        // The target (2,3) touches the vampires at (3,3) and (3,4), so both become wolves, while
        // the distant (7,7) stays a vampire.
        t.MakeMove("1123");
        Assert.Equal(new[] { 1, 1, 1, 0, 2 }, new[] { t.row[2, 3], t.row[3, 3], t.row[3, 4], t.row[3, 2], t.row[7, 7] });
    }

    [Fact]
    public void IllegalMovesAreRefused()
    {
        Table t = Start();
        Assert.False(t.isMoveLegal(3, 3, 4, 4));
        // Three columns is beyond the two-square reach.
        Assert.False(t.isMoveLegal(0, 0, 0, 3));
        t.row[1, 1] = 2;
        Assert.False(t.isMoveLegal(0, 0, 1, 1));
        // The refused move leaves both the board and turn1 unchanged.
        t.MakeMove("0011");
        Assert.Equal(2, t.row[1, 1]);
        Assert.False(t.turn1);
        Assert.Throws<FormatException>(() => t.MakeMove("a011"));
    }

    [Fact]
    public void EachRegimeReturnsALegalMoveOrPass()
    {
        Func<Table, int, string>[] regimes = { (t, s) => t.ReturnComputerMove_easy(s), (t, s) => t.ReturnComputerMove_normal(s), (t, s) => t.ReturnComputerMove_hard(s) };
        foreach (var regime in regimes)
        {
            Table t = Start();
            Assert.True(Legal(t, regime(t, 2), 2));
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                    t.row[i, j] = 1;
            // The lone vampire has no empty cell to reach, so every regime must answer "pass".
            t.row[4, 4] = 2;
            Assert.Equal("pass", regime(t, 2));
        }
    }

    [Fact]
    public void NormalAndHardTakeTheBiggestCapture()
    {
        Table t = new Table();
        t.row[7, 7] = 2;
        t.row[5, 5] = t.row[5, 6] = t.row[5, 7] = 1;
        // Stepping to (6,6) touches all three wolves on row 5.
        Assert.Equal("7766", t.ReturnComputerMove_normal(2));
        Assert.Equal("7766", t.ReturnComputerMove_hard(2));
        // The capture leaves the wolves no reply.
        Assert.Equal(1f, t.PriceOfMove2(2, new Table.GameMove { from_i = 7, from_j = 7, to_i = 6, to_j = 6 }, t.row));
    }

    [Fact]
    public void ComputerMovesPlayOnTheBoardOrPassTheTurnWhenOnlyTheOpponentCanMove()
    {
        Action<Table, int>[] regimes = { (t, s) => t.MakeComputerMove_easy(s), (t, s) => t.MakeComputerMove_normal(s), (t, s) => t.MakeComputerMove_hard(s) };
        foreach (var regime in regimes)
        {
            Table t = Start();
            regime(t, 2);
            Assert.True(t.turn1);
            // A step raises the vampire count above 2 and a jump empties a corner, so the three
            // values cannot all stay 2.
            Assert.NotEqual(new[] { 2, 2, 2 }, new[] { t.row[7, 0], t.row[7, 7], t.NumberOfSide(2, t.row) });

            Table full = new Table();
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                    full.row[i, j] = 2;
            full.row[0, 0] = 0;
            full.row[7, 7] = 1;
            // The lone wolf at (7,7) cannot reach the only empty cell (0,0), but vampires beside
            // it can, so the regime passes.
            regime(full, 1);
            Assert.True(full.turn1);
            Assert.Equal(1, full.NumberOfSide(1, full.row));
            full.row[0, 0] = 2;
            // With the board full, neither side can move.
            regime(full, 1);
            Assert.True(full.turn1);
        }
    }
}
