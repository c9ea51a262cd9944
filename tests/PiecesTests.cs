/*
 * Lays one straight column of pieces in the editor for each test, starts a train on it and steps
 * frames until the train reaches a chosen tile, checking each piece's effect on the way. T gives
 * the tile of a row in column 1. Build lays pieces from the train's row northwards and returns the
 * locomotive. RunUntil advances game time frame by frame up to a limit and returns how long the
 * wait took. BlockOf from HostTest turns the locomotive's current path node into the tile index
 * the asserts compare with.
 */
using System.Linq;
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each kind of piece laid in the editor and passed by a train.</summary>
public class PiecesTests : HostTest
{
    /// <summary>Tile of row r in column 1; a train on row 9 heads north, to lower rows.</summary>
    static int T(int row) { return row * 14 + 1; }

    /// <summary>Lays pieces from row 9 northwards, builds the track and sets the train going at speed 5.</summary>
    static SplineWalker Build(params string[] northwards)
    {
        // Rows are 14 tiles wide, so T(9) is 127 and T(8) is 113; piece i goes on row 9 − i, with
        // the train first, on row 9.
        Engine.RunFrame();
        for (int i = 0; i < northwards.Length; i++) Place(northwards[i], T(9 - i));
        Click("ButtonCreateTrack");
        Engine.RunFrame();
        // A single press gives speed 5.
        Click("TrainSpeedUp");
        // The locomotive is named after its start tile, as in trainLocomotor_127.
        return Walker("trainLocomotor_" + T(9));
    }

    static float RunUntil(System.Func<bool> done, float maxSeconds)
    {
        // The wait is measured in game time, one frame per step, so the returned value can be
        // compared with timed pieces; the test fails if done is still false after maxSeconds.
        float start = Time.time;
        while (!done() && Time.time - start < maxSeconds) Engine.RunFrame();
        Assert.True(done(), "not reached in " + maxSeconds + " s");
        return Time.time - start;
    }

    [Fact]
    public void StationStopsTheTrainThenItGoesOnAndAnEndBlockStopsIt()
    {
        OpenEditor();
        SplineWalker loco = Build("trainRed_train", "station_0", "rail_0", "railEnd_0");
        RunUntil(() => BlockOf(loco) == T(8), 20);
        Assert.Equal(10, loco.speed, 1);
        // The station stops the train on its own tile and logs its door and stopping sounds; the
        // train waits 20 s (±0.5) before moving and then gets back to 5.
        RunUntil(() => loco.speed == 0, 12);
        Assert.Equal(T(8), BlockOf(loco));
        Assert.Contains(Engine.Log, l => l.EndsWith("plays once doors"));
        Assert.Contains(Engine.Log, l => l.EndsWith("plays once stopping"));
        float waited = RunUntil(() => loco.speed > 0, 25);
        Assert.InRange(waited, 19.5f, 20.5f);
        RunUntil(() => loco.speed == 5, 5);

        // railEnd_0 lies on row 6; the train stops on it and is still there 3 s later.
        RunUntil(() => BlockOf(loco) == T(6), 30);
        RunUntil(() => loco.speed == 0, 12);
        Engine.Run(3);
        Assert.Equal(T(6), BlockOf(loco));
        Assert.Equal(0, loco.speed);
    }

    [Fact]
    public void LevelCrossingLowersBothBarriersAndRaisesThemFiveSecondsLaterWithWagons()
    {
        OpenEditor();
        SplineWalker loco = Build("trainRed_train", "levelCrossing_0", "railEnd_0");
        BBRailBarriersController barriers = Comp<BBRailBarriersController>("railBlock_" + T(8));
        // The barriers go down as the train comes, with a goDown trigger and a horn as the last
        // log line; they rise 5 s (±0.1) later with goUp.
        RunUntil(() => barriers.barrierState == BBRailBarriersController.BarrierState.isDown, 20);
        Assert.Equal("goDown", Comp<Animator>("barrier_2").lastTrigger);
        Assert.EndsWith("plays once horn", Engine.Log.Last());
        float down = RunUntil(() => barriers.barrierState == BBRailBarriersController.BarrierState.isUp, 10);
        Assert.InRange(down, 4.9f, 5.1f);
        Assert.Equal("goUp", Comp<Animator>("barrier_1").lastTrigger);
    }

    [Fact]
    public void ATunnelBlockIsNamedForTheTunnelCamera()
    {
        OpenEditor();
        SplineWalker loco = Build("trainRed_train", "railTunnel_0", "railEnd_0");
        // The tunnel piece's block carries a tunnel prefix in its name, and the train passes
        // through to row 7.
        Assert.NotNull(Host.Named("tunnelrailBlock_" + T(8)));
        RunUntil(() => BlockOf(loco) == T(7), 30);
    }

    [Fact]
    public void AnUnsetSwitchLeadsStraightOn()
    {
        OpenEditor();
        // A dead end lies on the switch's east neighbour, the turn of railSwich_0, yet with the
        // switch unset the train carries on north to row 7.
        Place("railEnd_1", T(8) + 1);
        SplineWalker loco = Build("trainRed_train", "railSwich_0", "railEnd_0");
        RunUntil(() => BlockOf(loco) == T(7), 40);
    }

    [Theory]
    [InlineData("railSwich_0", false)]
    [InlineData("railSwichInverse_0", true)]
    public void SwitchFlippedFromThePanelSendsTheTrainOntoItsTurn(string piece, bool inverse)
    {
        OpenEditor();
        // railSwich_0 turns east to T(8)+1 (tile 114) and railSwichInverse_0 turns west to T(8)-1
        // (tile 112); each turn ends in a railEnd piece.
        int turnEnd = inverse ? T(8) - 1 : T(8) + 1;
        Place(inverse ? "railEnd_3" : "railEnd_1", turnEnd);
        SplineWalker loco = Build("trainRed_train", piece, "railEnd_0");
        BBRotateRailSwitch control = Comp<BBRotateRailSwitch>("railBlock_" + T(8));
        // New Sprite (1) is the switch arrow on the grid tile; clicking that tile while the track
        // runs flips the switch.
        Transform arrow = Get("base(" + T(8) + ")").transform.Find("New Sprite (1)");
        Assert.True(arrow.GetComponent<SpriteRenderer>().enabled);

        Click("base(" + T(8) + ")");
        // The arrow points left for the normal switch and right for the inverse one, and the
        // block's animator and control sprite change with it.
        Assert.Equal(inverse ? CommonStaticData.arrowRotationRight : CommonStaticData.arrowRotationleft, arrow.rotation);
        Assert.Equal(BBRotateRailSwitch.SwitchState.GoTurn, control.switchState);
        Assert.Equal("goTurn", control.GetComponent<Animator>().lastTrigger);
        Assert.Equal(inverse ? "switchGoTurnInverse" : "switchGoTurn", control.controlCanvas.GetComponentInChildren<Image>().sprite.name);

        RunUntil(() => BlockOf(loco) == turnEnd, 40);
        // A second click sets the switch back: the arrow points down and the control shows the
        // go-ahead sprite.
        Click("base(" + T(8) + ")");
        Assert.Equal(CommonStaticData.arrowRotationDown, arrow.rotation);
        Assert.Equal("switchGoAhead", control.controlCanvas.GetComponentInChildren<Image>().sprite.name);
    }

    [Fact]
    public void ATrainEnteringFromTheTurnBranchSetsTheSwitchToIt()
    {
        OpenEditor();
        // A loop run anticlockwise: the train comes along the top from the east into the switch's turn.
        Place("railSwich_0", 15);
        // railEnd_0 on tile 1 closes the switch's straight way, north of tile 15.
        Place("railEnd_0", 1);
        Place("rail_1", 16, 44);
        Place("curve_1", 17);
        Place("trainRed_train", 31);
        Place("rail_0", 29);
        Place("curve_3", 43);
        Place("curve_2", 45);
        Click("ButtonCreateTrack");
        Engine.RunFrame();
        Speed("TrainSpeedUp", 4);
        SplineWalker loco = Walker("trainLocomotor_31");
        RunUntil(() => BlockOf(loco) == 15, 30);
        // Entering through the turn sets the switch to GoTurn and the ButtonSwitch sprite to
        // match, and the train goes on round to tile 29.
        Assert.Equal(BBRotateRailSwitch.SwitchState.GoTurn, Comp<BBRotateRailSwitch>("railBlock_15").switchState);
        Assert.Equal("switchGoTurn", Comp<Image>("ButtonSwitch").sprite.name);
        RunUntil(() => BlockOf(loco) == 29, 10);
    }

    [Fact]
    public void FlatCrossingAndOverpassKeepTheTrainsDirection()
    {
        OpenEditor();
        SplineWalker loco = Build("trainRed_train", "railCross", "railOverPass", "railEnd_0");
        RunUntil(() => BlockOf(loco) == T(8), 20);
        // At the flat crossing the train keeps the vertical path (a node whose name contains
        // pathVert) and sounds the horn; on the overpass it takes pathHigh, then reaches row 6.
        Assert.Contains("pathVert", loco._pathNodes[loco.currentPathNode].name);
        Assert.EndsWith("plays once horn", Engine.Log.Last());
        RunUntil(() => BlockOf(loco) == T(7), 20);
        Assert.Equal("pathHigh", loco._pathNodes[loco.currentPathNode].name);
        RunUntil(() => BlockOf(loco) == T(6), 20);
    }

    [Fact]
    public void OneTwoSendsTheTrainOntoTheSetBranchAndJoinsItAgain()
    {
        OpenEditor();
        SplineWalker loco = Build("trainRed_train", "railDoubleToOne_0", "railDouble_0", "railDoubleToOne_2", "railEnd_0");
        DataOnTrainBlock oneTwo = Comp<DataOnTrainBlock>("railBlock_" + T(8));
        SpriteRenderer panel = Get("base(" + T(8) + ")").transform.Find("New Sprite (1)").GetComponent<SpriteRenderer>();
        // Before any click the tile panel shows oneTwoSXHoriz; after one click the panel shows
        // oneTwoDXHoriz while the block's switch button keeps the SX sprite.
        Assert.Equal("oneTwoSXHoriz", panel.sprite.name);

        Click("base(" + T(8) + ")");
        Assert.Equal(DataOnTrainBlock.OneTwoState.oneTwoStateGoSX, oneTwo.oneTwoState);
        Assert.Equal("open", oneTwo.DX_Anim.lastTrigger);
        Assert.Equal("oneTwoSXHoriz", oneTwo.switchButton.GetComponent<Image>().sprite.name);
        Assert.Equal("oneTwoDXHoriz", panel.sprite.name);

        RunUntil(() => BlockOf(loco) == T(7), 30);
        // On the double rail the train runs 8 units towards negative x from Pieces.Tile, the x it
        // is back on at row 5 after the join.
        Assert.Equal(-8, loco.transform.position.x - Pieces.Tile, 1);
        RunUntil(() => BlockOf(loco) == T(6), 30);
        RunUntil(() => BlockOf(loco) == T(5), 30);
        Assert.Equal(Pieces.Tile, loco.transform.position.x, 1);
    }

    [Fact]
    public void ATrainStopsBehindAnotherAndGoesOnWhenTheWayIsClear()
    {
        OpenEditor();
        // Two trains share one line, on rows 9 and 6, with rails between them and north of them.
        Place("trainRed_train", T(9), T(6));
        Place("rail_0", T(8), T(7), T(5), T(4), T(3));
        Click("ButtonCreateTrack");
        Engine.RunFrame();
        SplineWalker behind = Walker("trainLocomotor_" + T(9)), ahead = Walker("trainLocomotor_" + T(6));
        while (Comp<SmoothFollow>("MainCameraTrainPrefab(Clone)").target != behind.transform) Click("ButtonChangeCamera");
        // The presses here are made with the camera on the rear train, and the later ones, after
        // one more camera change, with it on the other train.
        Speed("TrainSpeedUp", 2);
        // The rear train stops short of the one ahead (less than 60 units in z), stays still for 2
        // s and falls silent.
        RunUntil(() => !behind.canMove, 30);
        Vector3 stopped = behind.transform.position;
        Engine.Run(2);
        Assert.Equal(stopped, behind.transform.position);
        Assert.False(behind.soundController._audioBackground.isPlaying);
        Assert.True(ahead.transform.position.z - behind.transform.position.z < 30 + 30);

        Click("ButtonChangeCamera");
        Speed("TrainSpeedUp", 2);
        // Once the front train moves off, the rear one may move again: its sound resumes and it
        // goes north, to higher z.
        RunUntil(() => behind.canMove, 20);
        Assert.True(behind.soundController._audioBackground.isPlaying);
        Engine.Run(1);
        Assert.True(behind.transform.position.z > stopped.z);
    }
}
