/*
 * Plays the track editor scene through its buttons, as a player would: pick a piece from the
 * palette, click grid tiles, then create the track and watch the trains. Assertions read object
 * state after Click, Engine.Run or Engine.RunFrame. Tiles are addressed as base(n), and built
 * blocks as railBlock_n or trainLocomotor_n after the tile index n they came from. Controller
 * looks up the GameController object anew on each use, so it follows scene reloads.
 */
using System.IO;
using System.Linq;
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : HostTest
{
    BBTrainGameController Controller { get { return Comp<BBTrainGameController>("GameController"); } }

    [Fact]
    public void ChosenPieceIsMarkedAndClicksPlaceOrClearIt()
    {
        OpenEditor();
        // Choosing a palette piece tints it green and leaves the default rail_0 white; clicking an
        // empty tile lays the chosen piece, and clicking a filled one clears it.
        Click("curve_0");
        Assert.Equal(Color.green, Comp<Image>("curve_0").color);
        Assert.Equal(Color.white, Comp<Image>("rail_0").color);

        Click("base(3)");
        Assert.Equal("curve_0", TileSprite(3));
        Assert.False(Comp<BBOnCreateBaseController>("base(3)").isEmpty);
        Click("base(3)");
        Assert.Equal("basePlaneBordered", TileSprite(3));
        Assert.True(Comp<BBOnCreateBaseController>("base(3)").isEmpty);
    }

    [Fact]
    public void ASecondCarReplacesTheFirstAndCleanEmptiesTheGrid()
    {
        OpenEditor();
        // Only one car may stand on the grid: laying it on tile 6 takes it off tile 5.
        Place("car", 5, 6);
        Assert.Equal("basePlaneBordered", TileSprite(5));
        Assert.Equal("car", TileSprite(6));

        Place("rail_0", 7);
        Click("ButtonCleanTrack");
        // The grid is 140 tiles, base(0) to base(139).
        Assert.All(Enumerable.Range(0, 140), n => Assert.True(Comp<BBOnCreateBaseController>("base(" + n + ")").isEmpty));
        Assert.Equal("basePlaneBordered", TileSprite(7));

        // A layout made after cleaning builds from the new pieces only.
        PlaceLoop();
        Click("ButtonCreateTrack");
        Engine.Run(0.1f);
        Assert.Equal(BBTrainGameController.RailGameMode.Running, Controller.railGameMode);
        // No block is built for the car that was cleared from tile 6.
        Assert.Null(Host.Named("railBlock_6"));
    }

    [Fact]
    public void ALockedTrainCannotBeChosenButTheFreeOneCan()
    {
        OpenEditor();
        // trainBlue_train is locked: clicking it keeps rail_0, the piece chosen on opening, and
        // gives no green tint.
        Click("trainBlue_train");
        Assert.Equal("rail_0", Controller.currentSelectedTrackPartImage.name);
        Assert.Equal(Color.white, Comp<Image>("trainBlue_train").color);
        Click("trainRed_train");
        Assert.Equal("trainRed_train", Controller.currentSelectedTrackPartImage.name);
    }

    [Fact]
    public void SavedLayoutIsListedLoadedAndDeleted()
    {
        OpenEditor();
        // An empty list shows a placeholder item, and saving with nothing laid writes no file.
        Assert.NotNull(Host.Named("CreatedAssetsItemNodata(Clone)"));
        Click("ButtonSaveRailTrack");
        Assert.Empty(Directory.GetFiles(dataDir));

        Place("curve_0", 3);
        Engine.Type(Get("InputFieldTrackName"), "Loop1");
        Click("ButtonSaveRailTrack");
        Engine.RunFrame();
        // Each filled tile is saved as one line, the tile name and the piece name joined by '#',
        // in a file named RailAndRoad_ plus the typed name; saving also clears the grid and shows
        // that file name.
        Assert.Equal(new[] { "base(3)#curve_0" }, File.ReadAllLines(Path.Combine(dataDir, "RailAndRoad_Loop1")));
        Assert.Equal("basePlaneBordered", TileSprite(3));
        Assert.Equal("RailAndRoad_Loop1", Comp<Text>("TextAssetName").text);

        // While the list is open the grid takes no clicks.
        Click("ButtonOpenCreatedTracks");
        Click("base(5)");
        Assert.Equal("basePlaneBordered", TileSprite(5));
        // Loading lays the tile again, puts the bare name in the field and locks it, and closes
        // the list panel.
        Click("RailAndRoad_Loop1");
        Engine.RunFrame();
        Assert.Equal("curve_0", TileSprite(3));
        Assert.False(Comp<BBOnCreateBaseController>("base(3)").isEmpty);
        Assert.Equal("Loop1", Comp<InputField>("InputFieldTrackName").text);
        Assert.False(Comp<InputField>("InputFieldTrackName").interactable);
        Assert.False(Comp<BBUIDragAndHide>("PanelCreatedTracks").isOpen);

        Click("ButtonOpenCreatedTracks");
        // Clicking RailAndRoad_Loop1#2 deletes the entry: the file is removed and the placeholder
        // returns.
        Click("RailAndRoad_Loop1#2");
        Engine.RunFrame();
        Assert.Empty(Directory.GetFiles(dataDir));
        Assert.NotNull(Host.Named("CreatedAssetsItemNodata(Clone)"));
    }

    [Fact]
    public void WithNoTrainTheMessageSaysSoAndNothingStarts()
    {
        OpenEditor();
        Place("curve_0", 3);
        Click("ButtonCreateTrack");
        // The message is cleared within 6 s, and the mode never leaves Setting.
        Assert.Equal("不能玩，找不到火车或汽车", Comp<Text>("TextMessageOnGameSettings").text);
        Assert.Equal(BBTrainGameController.RailGameMode.Setting, Controller.railGameMode);
        Engine.Run(6f);
        Assert.Equal("", Comp<Text>("TextMessageOnGameSettings").text);
    }

    [Fact]
    public void TheTrainRunsRoundTheLoopFollowedByCameraAndPanel()
    {
        OpenEditor();
        PlaceLoop();
        Click("ButtonCreateTrack");
        Engine.Run(0.1f);
        Assert.Equal(BBTrainGameController.RailGameMode.Running, Controller.railGameMode);
        // Once running, the palette panel is no longer active; the locomotive is named after its
        // start tile 29 and pulls two wagons.
        Assert.Null(Host.Named("PanelTrackPartChoice"));
        SplineWalker loco = Walker("trainLocomotor_29");
        Assert.Equal(2, loco.allLocomotorVagonsList.Count);
        Assert.Same(loco.transform, Comp<SmoothFollow>("MainCameraTrainPrefab(Clone)").target);

        Speed("TrainSpeedUp", 4);
        // Four presses 2 s apart take the speed from 0 to 20, 5 per press.
        Assert.Equal(20, loco.speed);
        var visited = new System.Collections.Generic.HashSet<int>();
        // At most 60 half-second steps (30 s) are allowed to visit the loop's eight tiles; each
        // tile the locomotive is on shows its red marker, except its start tile 29.
        for (int i = 0; i < 60 && visited.Count < 8; i++)
        {
            Engine.Run(0.5f);
            visited.Add(BlockOf(loco));
            SpriteRenderer indicator = Get("base(" + BlockOf(loco) + ")").transform.Find("New Sprite").GetComponent<SpriteRenderer>();
            if (BlockOf(loco) != 29) Assert.True(indicator.enabled && indicator.color == Color.red);
        }
        Assert.Equal(new[] { 15, 16, 17, 29, 31, 43, 44, 45 }, visited.OrderBy(n => n));
        Vector3 behind = loco.transform.position - Get("MainCameraTrainPrefab(Clone)").transform.position;
        // On the ground plane the camera stays 40 units behind, to one decimal place, whatever its
        // height.
        Assert.Equal(40, new Vector3(behind.x, 0, behind.z).magnitude, 1);
        SplineWalker wagon = loco.allLocomotorVagonsList[0].GetComponent<SplineWalker>();
        // The first wagon follows 4 to 12 units from the locomotive.
        Assert.InRange(Vector3.Distance(wagon.transform.position, loco.transform.position), 4f, 12f);
    }

    [Fact]
    public void SpeedChangesOncePerTwoSecondsAndTheTrainIsSilentAtZero()
    {
        OpenEditor();
        PlaceLoop();
        Click("ButtonCreateTrack");
        SplineWalker loco = Walker("trainLocomotor_29");
        // Two presses at the same moment count as one, so the speed is 5, not 10; after 2 s a
        // press takes effect again.
        Click("TrainSpeedUp");
        Click("TrainSpeedUp");
        Assert.Equal(5, loco.speed);
        Assert.True(loco.soundController._audioBackground.isPlaying);
        Engine.Run(2f);
        Click("TrainSpeedUp");
        Assert.Equal(10, loco.speed);
        Assert.True(loco.soundController._audioBackground.isPlaying);
        Engine.Run(2f);
        Speed("TrainSpeedDown", 2);
        Assert.Equal(0, loco.speed);
        // The background sound plays at speeds 5 and 10 and stops once the speed is back at 0.
        Assert.False(loco.soundController._audioBackground.isPlaying);
    }

    [Fact]
    public void CameraChangeStationViewSlidersReloadAndMainMenu()
    {
        OpenEditor();
        PlaceLoop();
        // Tile 31 already holds rail_0 from the loop: the first click clears it and the second
        // lays a train there, so two trains run.
        Place("trainRed_train", 31, 31);
        Click("ButtonCreateTrack");
        Engine.Run(0.1f);
        SmoothFollow follow = Comp<SmoothFollow>("MainCameraTrainPrefab(Clone)");
        Transform first = follow.target;
        Click("ButtonChangeCamera");
        Assert.NotSame(first, follow.target);
        // With two trains, two presses bring the camera back to the first.
        Click("ButtonChangeCamera");
        Assert.Same(first, follow.target);

        Click("ButtonViewStationController");
        Camera overview = Comp<Camera>("cameraSettings");
        // The station view adds an overview camera that clears nothing; its zoom slider sets
        // orthographicSize and its DX slider sets the camera's x.
        Assert.Equal(CameraClearFlags.Nothing, overview.clearFlags);
        Assert.Contains(Engine.Log, l => l.Contains("°°°"));
        Engine.Slide(Get("SliderCameraZoom"), 30);
        Assert.Equal(30, overview.orthographicSize);
        Engine.Slide(Get("SliderCameraZoomMoveDX"), 100);
        Assert.Equal(100, overview.transform.position.x);
        // A second press removes the overview camera.
        Click("ButtonViewStationController");
        Assert.Null(Host.Named("cameraSettings"));

        Click("ButtonReload");
        // Reload returns to Setting mode and takes the trains away; the main menu button changes
        // the scene at once, with no frame run.
        Assert.Equal(BBTrainGameController.RailGameMode.Setting, Controller.railGameMode);
        Assert.Null(Host.Named("trainLocomotor_29"));
        Click("ButtonMainMenu");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void MenusOfTheCreateCanvasAndTheDragHelpers()
    {
        OpenEditor();
        Assert.Equal(new Vector3(2000, 0, 0), Get("Ground").transform.position);
        Vector3 saveWindow = Get("PanelSaveName").transform.position;
        // Editing hides the piece list and lifts the save window by 3000 units; the save-name
        // button puts it back where it was.
        Click("ButtonEditTrack");
        Assert.Null(Host.Named("PanelCreateList"));
        Assert.Equal(saveWindow.y + 3000, Get("PanelSaveName").transform.position.y);
        Click("ButtonSaveName");
        Assert.Equal(saveWindow, Get("PanelSaveName").transform.position);
        Click("ButtonTrackMenu");
        Assert.NotNull(Host.Named("PanelCreateList"));
        // ButtonKeepOut switches ImageKeepOut on and off.
        Click("ButtonKeepOut");
        Assert.NotNull(Host.Named("ImageKeepOut"));
        Click("ButtonKeepOut");
        Assert.Null(Host.Named("ImageKeepOut"));

        Click("ButtonOpenCreatedTracks");
        Vector3 panel = Get("PanelCreatedTracks").transform.position;
        Engine.Drag(Get("PanelCreatedTracks"), 30, -20);
        // Drags add up: (30, -20) and then (-10, 5) leave the panel at (20, -15) from its start.
        Assert.Equal(panel + new Vector3(30, -20, 0), Get("PanelCreatedTracks").transform.position);
        Engine.Drag(Get("PanelCreatedTracks"), -10, 5);
        Assert.Equal(panel + new Vector3(20, -15, 0), Get("PanelCreatedTracks").transform.position);
    }
}
