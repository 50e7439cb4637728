/*
 * Drives the board scene through the Play helpers: taps and waits go through Do, then the tests
 * read the number grid tab.row, where 1 is a wolf, 2 a vampire and 0 empty, along with the pieces
 * in characters and the target markers in Hodes1 and Hodes2. Each test opens Game anew, so wolves
 * start on 0,0 and 0,7 and vampires on 7,0 and 7,7.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>With the random numbers of Play, you are the wolf and the computer the vampire.</summary>
public class BoardTests : Play
{
    /// <summary>
    /// Reads a piece's or marker's sprite opacity; the tests take 1 as shown and 0 as hidden.
    /// </summary>
    static float Alpha(GameObject go) => go.GetComponent<SpriteRenderer>().color.a;

    [Fact]
    public void TappingMarksTargetsAStepCopiesAJumpMovesAndTheComputerAnswers()
    {
        Open("Game");
        SetBoard b = Board;
        Do("wait 0.5");
        Do("tap 0 0");
        Assert.Equal("Computer", Text("VampireName"));
        // Hodes1 marks one-square steps and Hodes2 two-square jumps: from 0,0 the step 1,1 and the
        // jump 2,2 light up, while 3,3, three squares away, stays hidden.
        Assert.Equal(1f, Alpha(b.Hodes1[1, 1]));
        Assert.Equal(1f, Alpha(b.Hodes2[2, 2]));
        Assert.Equal(0f, Alpha(b.Hodes2[3, 3]));
        // A sprite name starting with "+" is the selected look; the idle look starts with a
        // lowercase letter, as the loop below checks.
        Assert.StartsWith("+", b.characters[0, 0].GetComponent<SpriteRenderer>().sprite.name);

        Do("tap 1 1");
        // A step copies: the wolf stays on 0,0 and a new one stands on 1,1.
        Assert.Equal(1, b.tab.row[0, 0]);
        Assert.Equal(1, b.tab.row[1, 1]);
        Assert.Equal(0f, Alpha(b.Hodes1[1, 0]));
        Assert.Contains("sound: NewWolf", Log);
        Do("wait 5");
        // Within five seconds the computer has moved, so the opening of exactly two vampires on
        // 7,0 and 7,7 is gone.
        Assert.False(b.tab.row[7, 0] == 2 && b.tab.row[7, 7] == 2 && b.tab.NumberOfSide(2, b.tab.row) == 2);
        Assert.Equal(b.tab.NumberOfSide(2, b.tab.row).ToString(), Text("VampirePoints"));
        Assert.True(b.movetext_you.activeSelf);

        GameObject jumper = b.characters[0, 7];
        bool idled = false;
        // Frames run until the wolf on 0,7 shows its idle sprite again, at most 300 of them,
        // before it is tapped for a jump.
        for (int frame = 0; frame < 300 && !idled; frame++)
        {
            Engine.Frame();
            idled = char.IsLower(jumper.GetComponent<SpriteRenderer>().sprite.name[0]);
        }
        Assert.True(idled);
        Do("tap 0 7");
        Do("tap 2 5");
        // A jump moves: 0,7 empties and 2,5, two squares away, takes the wolf.
        Assert.Equal(0, b.tab.row[0, 7]);
        Assert.Equal(1, b.tab.row[2, 5]);
        Do("wait 1");
        // After a second the jumping object compares equal to null, and the piece on 2,5 stands in
        // front at z -1 with its shadow shown.
        Assert.True(jumper == null);
        GameObject landed = b.characters[2, 5];
        Assert.Equal(1f, Alpha(landed));
        Assert.Equal(-1f, landed.transform.position.z);
        Assert.Equal(1f, landed.GetComponent<appear>().sh.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void EnemyPiecesNextToTheTargetChangeSideOnTheBoard()
    {
        Open("Game");
        SetBoard b = Board;
        // BoardMove plays moves without taps: the wolf copies to 1,1, then the vampire goes from
        // 7,0 by 5,2 and 3,2 to 2,2, beside it.
        b.BoardMove(0, 0, 1, 1);
        b.BoardMove(7, 0, 5, 2);
        b.BoardMove(5, 2, 3, 2);
        b.BoardMove(3, 2, 2, 2);
        // The grid changes at once: 1,1, next to 2,2, turns to a vampire, while 0,0 is not
        // adjacent and stays a wolf; the pieces' names follow after the animation.
        Assert.Equal(2, b.tab.row[1, 1]);
        Assert.Equal(1, b.tab.row[0, 0]);
        Do("wait 2.5");
        Assert.Equal("Vampire", b.characters[1, 1].name);
        Assert.Equal("Wolf", b.characters[0, 0].name);
        Assert.Equal("Wolf", b.characters[0, 7].name);
    }

    [Fact]
    public void AComputerWithNoMovePassesTheTurnBack()
    {
        Open("Game");
        SetBoard b = Board;
        // The last vampire, in its corner, is walled in by wolves.
        b.tab.row[7, 0] = 0;
        // The block from 5,5 to 7,7 is all wolves around the vampire, so no square within two of
        // it is free.
        for (int i = 5; i < 8; i++)
            for (int j = 5; j < 8; j++)
                b.tab.row[i, j] = i == 7 && j == 7 ? 2 : 1;
        Do("tap 0 0");
        Do("tap 1 1");
        Do("wait 3");
        // Still one vampire after three seconds: a copy would have made two, so the computer made
        // no move and the turn came back to the wolf.
        Assert.Equal(1, b.tab.NumberOfSide(2, b.tab.row));
        Assert.True(b.movetext_you.activeSelf);
        Do("tap 0 7");
        Do("tap 1 6");
        Assert.Equal(1, b.tab.row[1, 6]);
        Assert.False(Shown("FinishPopup"));

        // The computer fills the board and is asked once more: it gets "pass" and makes no move.
        UnityEngine.Random.InitState(1);
        Open("Game");
        b = Board;
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
                b.tab.row[i, j] = 2;
        // Only 0,1 and 7,7 are empty; the wolf takes 0,1, which leaves 7,7 as the computer's last
        // free square.
        b.tab.row[0, 0] = 1;
        b.tab.row[0, 1] = b.tab.row[7, 7] = 0;
        Do("tap 0 0");
        Do("tap 0 1");
        Do("wait 6");
        // The computer filled 7,7; with the board full, asking it again must log no error.
        Assert.Equal(2, b.tab.row[7, 7]);
        Assert.DoesNotContain("error", Log);
    }
}
