/*
 * Drives the game through its host to check play mode: the track-choice list and its locked rows,
 * playing a chosen layout with its camera, horn, station-panel and block controls, the game-over
 * path to the main menu, the tunnel camera, and the fixed-layout mode. Tests find scene objects by
 * name through inherited helpers. They click buttons and let time pass with Engine.Run or
 * Engine.RunFrame before checking state.
 */
using System.Linq;
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayModeTests : HostTest
{
    /// <summary>
    /// Starts the game and opens the track-choice screen, then lets 0.1 s pass before a test picks
    /// a layout.
    /// </summary>
    void OpenChoice()
    {
        StartGame();
        Click("ButtonPlayGameChooseTheTrack");
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Reads the text shown by the named UI Text component.
    /// </summary>
    static string Text(string name) { return Comp<Text>(name).text; }

    [Fact]
    public void ChoiceListShowsEveryLayoutWithLocksOverRowsTwoToFive()
    {
        StartGame();
        Host.Command("click ButtonPlayGameChooseTheTrack");
        // Typed right after the scene opens: the lock is already drawn over its row.
        Host.Command("click Crossings");
        // The click on the locked row leaves the choice canvas open and spawns no train.
        Assert.NotNull(Host.Named("CanvasTrackChoice"));
        Assert.Null(Host.Named("trainLocomotor_29"));
        Transform content = Get("ContentCreatedassetDataRoot").transform;
        // Seven layout rows; the row at index 2 is Crossings, and its track-type icon is checked
        // only by texture width.
        Assert.Equal(7, content.childCount);
        Assert.Equal("Crossings", content.GetChild(2).Find("TextAssetName").GetComponent<Text>().text);
        Assert.Equal(14, content.GetChild(2).Find("ImageTrackType").GetComponent<RawImage>().texture.width);
        // Rows 2 to 5, four in all, each have a PathWay lock at the same position, and row 1 has
        // none.
        for (int i = 2; i < 6; i++) Assert.Equal(content.GetChild(i).position, Get("PathWay" + i).transform.position);
        Assert.Null(Host.Named("PathWay1"));

        Engine.Toggle(Get("ToggleMoveTrainAtStart"));
        Click("Loop");
        Engine.Run(0.1f);
        Assert.Null(Host.Named("CanvasTrackChoice"));
        Assert.Equal(20, Walker("trainLocomotor_29").speed);
        // The label reads 80 while the walker's speed is 20, so the label does not show the raw
        // speed.
        Assert.Equal("80", Text("TextTrainSpeed"));
        Assert.Equal("trainLocomotor_29", Text("TextTrainName"));
    }

    [Fact]
    public void PlayingTheChosenLayout()
    {
        OpenChoice();
        Engine.Toggle(Get("ToggleMoveTrainAtStart"));
        Click("OneTwo");
        Engine.Run(0.1f);
        SmoothFollow follow = Comp<SmoothFollow>("MainCameraTrainPrefab(Clone)");
        string first = Text("TextTrainName");
        SplineWalker firstTrain = Walker(first);
        // The on-board camera starts active; the button turns it off and enables the following
        // camera.
        Assert.True(firstTrain.cameraOnBoard.activeSelf);
        Click("ButtonCameraOnBoard");
        Assert.False(firstTrain.cameraOnBoard.activeSelf);
        Assert.True(follow.GetComponent<Camera>().enabled);

        Engine.Slide(Get("SliderCameraDistance"), 60);
        Engine.Slide(Get("SliderCameraHeight"), 25);
        Assert.Equal(60, follow.distance);
        Click("ButtonChangeCamera");
        Assert.NotEqual(first, Text("TextTrainName"));
        // The name label switches to another train, and the camera now follows the object with
        // that name.
        Assert.Equal(Get(Text("TextTrainName")).transform, follow.target);
        // For this train only the first two of four wagon images are present.
        Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(i => Host.Named("ImageWagonOnCanvas_" + i) != null));
        Assert.Equal(60, follow.distance);
        Assert.Equal(25, follow.height);

        Click("ButtonPlayHorn");
        Assert.EndsWith("plays once horn", Engine.Log.Last());
        Click("ButtonStationPanel");
        Assert.NotNull(Host.Named("CameraStationPanel"));
        Engine.Run(3);
        // After 3 s, at least one of the two blocks, 127 or 113, shows its sprite.
        Assert.True(Get("base(127)").transform.Find("New Sprite").GetComponent<SpriteRenderer>().enabled
            || Get("base(113)").transform.Find("New Sprite").GetComponent<SpriteRenderer>().enabled);

        Click("base(113)");
        Assert.Equal(DataOnTrainBlock.OneTwoState.oneTwoStateGoSX, Comp<DataOnTrainBlock>("railBlock_113").oneTwoState);

        // When the last train has stopped in an end block, the game is over.
        SplineWalker[] trains = { Walker("trainLocomotor_127"), Walker("trainLocomotor_131") };
        for (int i = 0; i < 2000 && trains.Any(t => t.speed > 0); i++)
        {
            Assert.Null(Host.Named("GameOverPanel"));
            Engine.RunFrame();
        }
        Assert.NotNull(Host.Named("GameOverPanel"));
        Click("ButtonMainmenu");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void ATunnelTurnsTheOnBoardCameraOn()
    {
        OpenChoice();
        Engine.Toggle(Get("ToggleMoveTrainAtStart"));
        Click("Loop");
        Engine.Run(0.1f);
        SplineWalker train = Walker("trainLocomotor_29");
        Click("ButtonCameraOnBoard");
        Assert.False(train.cameraOnBoard.activeSelf);
        while (BlockOf(train) != 16) Engine.RunFrame();
        Assert.True(train.cameraOnBoard.activeSelf);
        Assert.False(Comp<Camera>("MainCameraTrainPrefab(Clone)").enabled);
    }

    [Fact]
    public void FixedModePlaysItsLayoutWithPanelFlipsSpeedAndCamera()
    {
        StartGame();
        Click("ButtonPlayGameManualSetTheTrack ");
        Engine.Run(0.1f);
        // The fixed mode needs no start toggle: the loop train starts at speed 150 and has moved
        // after 0.5 s.
        SplineWalker loop = Walker("trainLocomotor_31"), line = Walker("trainLocomotor_127");
        Assert.Equal(150, loop.speed);
        Vector3 start = loop.transform.position;
        Engine.Run(0.5f);
        Assert.NotEqual(start, loop.transform.position);

        Click("ButtonStationPanel");
        Assert.NotNull(Host.Named("CameraStationPanel"));
        SmoothFollow follow = Comp<SmoothFollow>("MainCameraTrainPrefab(Clone)");
        Transform followed = follow.target;
        Click("ButtonChangeCamera");
        Assert.NotSame(followed, follow.target);
        Click("TrainSpeedDown");
        // The speed button acts on the train the camera now follows, and one press takes it to
        // 145.
        Assert.Equal(145, follow.target.GetComponent<SplineWalker>().speed);

        Click("base(113)");
        Assert.Equal(DataOnTrainBlock.OneTwoState.oneTwoStateGoSX, Comp<DataOnTrainBlock>("railBlock_113").oneTwoState);
        BBRotateRailSwitch control = Comp<BBRotateRailSwitch>("railBlock_15");
        BBRotateRailSwitch.SwitchState before = control.switchState;
        Click("base(15)");
        // Clicking base 15 changes the switch state on railBlock_15.
        Assert.NotEqual(before, control.switchState);

        Click("ButtonBack");
        Assert.Equal("MainMenu", Scene());
    }
}
