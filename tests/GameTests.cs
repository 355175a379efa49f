/*
 * Drives the whole game through scripted input and simulated time, checking what the camera prints
 * and what the map controller reports. The constructor captures standard error, where played
 * sounds show up as "sound: name" lines. It then zeroes every axis, starts the game and lets 0.08
 * seconds pass. Each test acts through Press, Hold and Wait, and reads back through Screen, Cell,
 * Map and Hp. Input, Console and the controllers' instance fields are shared static state, which
 * is why parallel test runs are disabled.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter errors = new StringWriter();

    public GameTests()
    {
        Console.SetError(errors);
        // Axis values live in static Input and would carry over from the previous test, so each
        // one is reset before Start.
        foreach (string axis in new[] { "Horizontal1", "Vertical1", "X1", "Y1", "Horizontal2", "Vertical2", "X2", "Y2" })
        {
            Input.SetAxis(axis, 0);
        }
        Start();
        Wait(0.08f);
    }

    static void Press(string button)
    {
        // The 0.04 seconds that follow let the game handle the press before the test reads any
        // state.
        Input.PressButton(button);
        Wait(0.04f);
    }

    /// <summary>
    /// At the heroes' four cells a second, holding an axis at 1 for 0.5 s moves a hero two cells.
    /// The axis is then released and 0.02 s more pass.
    /// </summary>
    static void Hold(string axis, float value, float seconds)
    {
        Input.SetAxis(axis, value);
        Wait(seconds);
        Input.SetAxis(axis, 0);
        Wait(0.02f);
    }

    static string Screen()
    {
        StringWriter screen = new StringWriter();
        TextWriter console = Console.Out;
        // Render prints the frame to Console.Out, so output is redirected for the call and
        // restored afterwards. The frame holds walls, cells, label text and one "name (x,y)
        // hp/max" line per object with a slider.
        Console.SetOut(screen);
        Camera.main.Render();
        Console.SetOut(console);
        return screen.ToString();
    }

    static char Cell(int x, int y)
    {
        // The printed grid has a wall border, so map cell (x,y) sits at column x+1 of row 9-y. For
        // example, (4,4) is column 5 of row 5, where '1' stands at the start.
        return Screen().Split('\n')[9 - y][x + 1];
    }

    /// <summary>
    /// In these tests 101, 103, 104 and 105 mark the cold Saber, Assasin, Mage and tower, 2xx marks
    /// warm pieces, and 0 marks an empty cell.
    /// </summary>
    static int[,] Map => MapController.instance.VerboseMap();

    static HPManager Hp(int x, int y)
    {
        return MapController.instance.ObjectMap()[x, y].GetComponent<HPManager>();
    }

    [Fact]
    public void StartBuildsTheBoardTheBasesAndTheTowers()
    {
        string[] rows = Screen().Split('\n');
        Assert.Equal(new string('#', 18), rows[0]);
        Assert.Equal(new string('#', 18), rows[10]);
        // Cold base at x=0, warm base at x=14 and heroes at x=4 and x=11, all printed on row 5,
        // which is y=4.
        Assert.Equal("#C...1......2..W.#", rows[5]);
        Assert.Equal("#...t........T...#", rows[2]);
        Assert.Equal("#...t........T...#", rows[8]);
        Assert.Equal(100, Map[1, 5]);
        Assert.Equal(200, Map[15, 3]);
        Assert.Contains("Cold Base(Clone) (0,4) 30/30", rows);
        Assert.Contains("Warm Base(Clone) (14,4) 30/30", rows);
        Assert.Contains("Cold ArcherTower(Clone) (3,1) 15/15", rows);
        Assert.Contains("Warm ArcherTower(Clone) (12,7) 15/15", rows);
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal((7.5f, 4f, -10f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void GoldStartsAtFifteenAndGrowsOneASecond()
    {
        Assert.Contains("Cold gold: Gold: 15", Screen());
        // Two seconds raise each side's gold from 15 to 17.
        Wait(2);
        Assert.Contains("Cold gold: Gold: 17", Screen());
        Assert.Contains("Warm gold: Gold: 17", Screen());
    }

    [Fact]
    public void TheLeftStickMovesEachHeroFourCellsASecond()
    {
        Hold("Horizontal1", 1, 0.5f);
        Hold("Vertical2", -1, 0.5f);
        // The cold hero went from (4,4) two cells right and the warm hero from (11,4) two cells
        // down.
        Assert.Equal('1', Cell(6, 4));
        Assert.Equal('2', Cell(11, 2));
    }

    [Fact]
    public void QuickSpawnPlacesThePieceOnTheHerosCellForItsCost()
    {
        // _Y1 places a cold Saber and _B2 a warm piece, costing 5 and 8: 15-5=10 and 15-8=7.
        Press("_Y1");
        Press("_B2");
        Assert.Equal(101, Map[4, 4]);
        Assert.Equal(202, Map[11, 4]);
        Assert.Contains("Cold gold: Gold: 10", Screen());
        Assert.Contains("Warm gold: Gold: 7", Screen());
    }

    [Fact]
    public void TheBuildingBoardShowsThePickedPieceAndPlacesIt()
    {
        // Holding X1 opens the cold hero's board at (4,5) and shows the picked kind without
        // placing anything.
        Input.SetAxis("X1", -1);
        Wait(0.1f);
        Assert.Equal('<', Cell(4, 5));
        Assert.Contains("Cold name: Mage(AOE)", Screen());
        Input.SetAxis("X1", 0);
        Input.SetAxis("Y1", -1);
        Wait(0.1f);
        Assert.Equal('v', Cell(4, 5));
        string screen = Screen();
        foreach (string line in new[] { "name: Assasin(Blink)", "hp: HP: 5", "dmg: Dmg: 2", "range: Range: 1", "cost: Cost: 10" })
        {
            Assert.Contains("Cold " + line, screen);
        }
        // SpawnKey1 places the kind picked on the board, here the Assasin, code 103.
        Press("SpawnKey1");
        Assert.Equal(103, Map[4, 4]);
        Input.SetAxis("Y1", 0);
        Wait(0.1f);
        Assert.DoesNotContain("Cold name", Screen());
        Assert.Equal('o', Cell(4, 5));
        // Once released, the board shows 'o', then hides after its one-second boardDisappearTime,
        // leaving the ground '.'.
        Wait(1.1f);
        Assert.Equal('.', Cell(4, 5));
    }

    [Fact]
    public void PiecesStepTowardTheEnemyAndAttackWhatTheyReach()
    {
        Press("_Y1");
        // The Saber first steps from (4,4) to (5,4). Twelve more seconds let it hit the warm base,
        // whose 30 HP must fall but stay at least 20.
        Wait(1.2f);
        Assert.Equal(0, Map[4, 4]);
        Assert.Equal(101, Map[5, 4]);
        Wait(12);
        Assert.InRange(Hp(14, 4).CurrentHP(), 20, 29);
        Assert.Contains("sound: saber_attack", errors.ToString());
    }

    [Fact]
    public void ABlockedPieceSidesteps()
    {
        // This puts the cold hero at (2,1), beside the cold tower at (3,1), so the Saber's step is
        // blocked and it moves up or down instead.
        Hold("Horizontal1", -1, 0.5f);
        Hold("Vertical1", -1, 0.75f);
        Press("_Y1");
        Assert.Equal(101, Map[2, 1]);
        Wait(1.2f);
        Assert.Equal(0, Map[2, 1]);
        Assert.True(Map[2, 0] == 101 || Map[2, 2] == 101);
    }

    [Fact]
    public void TowersNeverMove()
    {
        Wait(3);
        Assert.Equal(105, Map[3, 1]);
        Assert.Equal(205, Map[12, 7]);
    }

    [Fact]
    public void AnAssasinBlinksBesideTheFarthestEnemyInItsRow()
    {
        // The warm hero places a Saber at (9,4). The cold Assasin placed at (4,4) then lands on
        // one of the four cells beside it.
        Hold("Horizontal2", -1, 0.5f);
        Press("_Y2");
        Press("_A1");
        Wait(0.5f);
        Assert.Equal(201, Map[9, 4]);
        Assert.Contains(103, new[] { Map[8, 4], Map[10, 4], Map[9, 3], Map[9, 5] });
        Wait(1.8f);
        Assert.Contains("sound: assasin_attack", errors.ToString());
        GameObject assasin = SpawnController.instance.GetChessList(true).Last();
        Assert.Equal("Beam", assasin.transform.GetChild(1).GetComponent<MeshRenderer>().sortingLayerName);
    }

    [Fact]
    public void AMageHurtsEveryEnemyInRangeOnceAnAttack()
    {
        // The heroes end at (6,4) and (8,4), and four seconds of income pay for the Mage. Two warm
        // Sabers then stand at (8,4) and (8,5).
        Hold("Horizontal1", 1, 0.5f);
        Hold("Horizontal2", -1, 0.75f);
        Wait(4);
        Press("_X1");
        Press("_Y2");
        Hold("Vertical2", 1, 0.25f);
        Press("_Y2");
        Assert.Equal((104, 201, 201), (Map[6, 4], Map[8, 4], Map[8, 5]));
        Wait(0.8f);
        Assert.Contains("sound: mage_attack", errors.ToString());
        // Sabers start at 10 HP, so 9 on each means each was hit exactly once. The first two warm
        // entries are left out of the check.
        Assert.All(SpawnController.instance.GetChessList(false).Skip(2), piece => Assert.Equal(9, piece.GetComponent<HPManager>().CurrentHP()));
    }

    [Fact]
    public void ADeadPieceLeavesABlastFreesItsCellAndPaysHalfItsCost()
    {
        // _B1 places a cold piece with 4 HP. Less than a second has passed, so warm gold going
        // from 15 to 19 is half of a cost of 8.
        Press("_B1");
        Hp(4, 4).Hurt(4);
        Wait(0.04f);
        Assert.Equal(0, Map[4, 4]);
        Assert.Contains("Warm gold: Gold: 19", Screen());
        GameObject blast = GameObject.all.Single(g => g.name == "Death blast(Clone)");
        // Blue follows from the (0,0,1) colour MainScene gives cold pieces.
        Assert.Equal(Color.blue, blast.GetComponent<ParticleSystem>().main.startColor);
        Wait(0.6f);
        Assert.DoesNotContain(blast, GameObject.all);
    }

    [Fact]
    public void SlidersShowHpOutOfMaxAndASaberShowsItsBarOnceFadedIn()
    {
        Hp(0, 4).Hurt(5);
        Press("_Y1");
        Assert.Contains("Cold Base(Clone) (0,4) 25/30", Screen());
        // A newly placed Saber is absent from the printout until it has faded in, by which time it
        // stands at (5,4).
        Assert.DoesNotContain("Cold Saber", Screen());
        Wait(1.2f);
        Assert.Contains("Cold Saber(Clone) (5,4) 10/10", Screen());
    }

    [Fact]
    public void AFallenBaseEndsTheGameAndAnyKeyStartsAfresh()
    {
        Press("_Y1");
        Hp(14, 4).Hurt(30);
        Wait(0.1f);
        Assert.Contains("End text: Cold won!", Screen());
        Assert.Equal(Color.blue, GameController.instance.endText.color);
        // The Saber is still on (4,4) two seconds after the win, so pieces do not act while the
        // end panel shows.
        Wait(2);
        Assert.Equal(101, Map[4, 4]);

        // anyKey starts a fresh round: the panel is gone, gold is back to 15, and the cold base is
        // full again, so 30 damage ends this round in a warm win.
        Press("anyKey");
        Assert.DoesNotContain("End text", Screen());
        Assert.Contains("Cold gold: Gold: 15", Screen());
        Wait(0.1f);
        Hp(0, 4).Hurt(30);
        Wait(0.1f);
        Assert.Contains("End text: Warm won!", Screen());
        Assert.Equal(Color.red, GameController.instance.endText.color);
    }

    [Fact]
    public void TheMusicStartsAfterItsWaitTime()
    {
        // Counting the constructor's 0.08 s, 0.88 s have passed, under the one-second waitTime;
        // 0.2 s more crosses it.
        Wait(0.8f);
        Assert.DoesNotContain("sound: bgm", errors.ToString());
        Wait(0.2f);
        Assert.Contains("sound: bgm", errors.ToString());
    }

    [Fact]
    public void ARefusedSpawnPlacesNothingAndCostsNothing()
    {
        // The Mage costs more than the 15 gold held. The second _Y1 on the same cell charges
        // nothing. The Assasin is refused at (8,4) even though 11 gold covers its cost of 10.
        Press("_X1");
        Assert.Equal(0, Map[4, 4]);
        Press("_Y1");
        Press("_Y1");
        Assert.Contains("Cold gold: Gold: 10", Screen());
        Hold("Horizontal1", 1, 1);
        Press("_A1");
        Assert.Equal(0, Map[8, 4]);
        Assert.Equal(3, SpawnController.instance.GetChessList(true).Count);
        Assert.Contains("Cold gold: Gold: 11", Screen());
    }
}
