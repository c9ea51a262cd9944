// The example host's two play-mode scenes on the ready-made layouts of Layouts.txt.
using System;
using System.Collections.Generic;
using System.IO;
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>The layouts of Layouts.txt, each with a small blank PNG thumbnail.</summary>
    public static BBTracksContainerScriptable Layouts()
    {
        BBTracksContainerScriptable container = ScriptableObject.CreateInstance<BBTracksContainerScriptable>();
        List<BBTracksContainerScriptable.TracksDataContainer> list = new List<BBTracksContainerScriptable.TracksDataContainer>();
        foreach (string raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Layouts.txt")))
        {
            string line = raw.Trim();
            if (line.StartsWith("["))
                list.Add(new BBTracksContainerScriptable.TracksDataContainer
                {
                    trackname = line.Trim('[', ']'), TracksData = new List<string>(), bytes = new Texture2D(14, 10).EncodeToPNG()
                });
            else if (line.StartsWith("base(")) list[list.Count - 1].TracksData.Add(line);
        }
        container.tracksDataList = list.ToArray();
        return container;
    }

    static void BackButton(Transform parent)
    {
        ButtonExit exit = Picture("ButtonBack", parent).gameObject.AddComponent<ButtonExit>();
        exit.gameObject.AddComponent<Button>().onClick.AddPersistentListener(exit, "Exit");
    }

    static void BuildChoice()
    {
        slot = 0;
        DemoGameControllerWithChoice game = Controller().AddComponent<DemoGameControllerWithChoice>();
        game.tracksDataContainer = Layouts();
        game.MainCameraTrainPrefab = (GameObject)Resources.Load("MainCameraTrainPrefab");
        game.CompleteRealBaseTrack = (GameObject)Resources.Load("CompleteRealBaseTrack");
        game.useCheckForGameOver = true;
        game.updateStationPanel = true;
        game.ToPlayTrackDataItemPrefab = Engine.MakeAsset(() =>
        {
            GameObject row = Obj("ToPlayTrackDataItem");
            MessageButton("ButtonPlayTrack", "gotLoadAssetButtonClick", row.transform, Vector3.zero);
            Label("TextAssetName", row.transform, new Vector3(40, 0, 0));
            Ui("ImageTrackType", row.transform, new Vector3(80, 0, 0)).AddComponent<RawImage>();
            return row;
        });

        game.CanvasTrackChoice = Obj("CanvasTrackChoice");
        GameObject content = Obj("ContentCreatedassetDataRoot", game.CanvasTrackChoice.transform);
        content.transform.position = new Vector3(900, 600, 0);
        content.AddComponent<VerticalLayoutGroup>();
        Ui("ToggleMoveTrainAtStart", game.CanvasTrackChoice.transform, null).AddComponent<Toggle>();
        BackButton(game.CanvasTrackChoice.transform);
        GameObject locks = Obj("LockController1");
        LockController1 lockController = locks.AddComponent<LockController1>();
        lockController.FatherLock = content.transform;
        lockController.Lock = Engine.MakeAsset(() =>
        {
            GameObject padlock = Obj("Lock");
            padlock.AddComponent<PosSync>();
            padlock.AddComponent<Image>().sprite = MakeSprite("lock");
            return padlock;
        });

        game.GameCanvas = Obj("GameCanvas");
        Transform canvas = game.GameCanvas.transform;
        for (int i = 0; i < 4; i++) Picture("ImageWagonOnCanvas_" + i, canvas);
        Label("TextTrainSpeed", canvas);
        Label("TextTrainName", canvas);
        foreach (string name in new[] { "ButtonCameraOnBoard", "ButtonChangeCamera", "ButtonStationPanel", "ButtonMainmenu", "ButtonPlayHorn" })
            MessageButton(name, "gotButtonClick", canvas);
        MessageButton("TrainSpeedUp", "gotClickOnTrainSpeed", canvas);
        MessageButton("TrainSpeedDown", "gotClickOnTrainSpeed", canvas);
        Slider distance = NewSlider("SliderCameraDistance", canvas, 10, 100, 40);
        distance.onValueChanged.AddPersistentListener(game, "OnChangeSliderCameraDistance", distance);
        Slider height = NewSlider("SliderCameraHeight", canvas, 2, 60, 15);
        height.onValueChanged.AddPersistentListener(game, "OnChangeSliderCameraHeight", height);
        game.GameOverPanel = Picture("GameOverPanel").gameObject;
        game.GameOverPanel.SetActive(false);

        game.CameraStationPanel = Obj("CameraStationPanel");
        game.CameraStationPanel.AddComponent<Camera>();
        game.CameraStationPanel.SetActive(false);
        game.baseStationController = StationPanel(140);
        game.baseStationController.SetActive(false);
        Obj("FirstOpenGameUI").AddComponent<FirstOpenGameUI>();
    }

    static void BuildFixed()
    {
        slot = 0;
        DemoGameController game = Controller().AddComponent<DemoGameController>();
        game.tracksDataContainer = Layouts();
        game.trackIdxToUseInGame = 5;
        game.MainCameraTrainPrefab = (GameObject)Resources.Load("MainCameraTrainPrefab");
        game.CompleteRealBaseTrack = (GameObject)Resources.Load("CompleteRealBaseTrack");
        game.updateStationPanel = true;
        game.CameraStationPanel = Obj("CameraStationPanel");
        game.CameraStationPanel.AddComponent<Camera>();
        game.CameraStationPanel.SetActive(false);
        game.baseStationController = StationPanel(140);
        foreach (string name in new[] { "ButtonStationPanel", "ButtonChangeCamera", "ButtonMainmenu" }) MessageButton(name);
        MessageButton("TrainSpeedUp", "gotClickOnTrainSpeed");
        MessageButton("TrainSpeedDown", "gotClickOnTrainSpeed");
        BackButton(null);
        Obj("FirstOpenGameUI").AddComponent<FirstOpenGameUI>();
    }
}
