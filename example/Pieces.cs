// The example host's assets: placeholder sprites and the 3D blocks of the track pieces, the base track, the
// train camera and the list rows, registered under the Resources paths the scripts load.
using System;
using System.Collections.Generic;
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;

public static class Pieces
{
    /// <summary>World size of a station tile's block; neighbouring blocks meet at the tile edges.</summary>
    public const float Tile = 64;
    const float H = Tile / 2;

    public static readonly string[] LockedTrains = { "trainBlue_train", "trainGreen_train", "trainYellow_train" };

    /// <summary>Every piece of the palette, in palette order, each with the code that builds its block.</summary>
    static readonly List<(string name, Func<GameObject> build)> pieces = new List<(string, Func<GameObject>)>();
    public static readonly List<string> Palette = new List<string>();

    static Pieces()
    {
        Turns("rail", 2, Straight);
        Turns("curve", 4, Curve);
        Add("trainRed_train", () => Train("trainRed_train"));
        foreach (string locked in LockedTrains) Add(locked, () => Train(locked));
        Add("car", Car);
        Turns("station", 2, Station);
        Turns("levelCrossing", 2, LevelCrossing);
        Turns("railTunnel", 2, Straight);
        Turns("railEnd", 4, End);
        Turns("railSwich", 4, (n, t) => Switch(n, t, false));
        Turns("railSwichInverse", 4, (n, t) => Switch(n, t, true));
        Add("railCross", FlatCrossing);
        Turns("railDoubleToOne", 4, OneTwo);
        Turns("railDouble", 2, DoubleTrack);
        Add("railOverPass", OverPass);
    }

    static void Add(string name, Func<GameObject> build) { pieces.Add((name, build)); Palette.Add(name); }

    /// <summary>One piece for each of the first count quarter turns, named with the turn after the only '_'.</summary>
    static void Turns(string name, int count, Func<string, int, GameObject> build)
    {
        for (int turn = 0; turn < count; turn++) { int t = turn; Add(name + "_" + t, () => build(name + "_" + t, t)); }
    }

    static GameObject Obj(string name, Transform parent = null, string tag = null) { return Host.Obj(name, parent, tag); }

    public static void Register()
    {
        Engine.RegisterAsset("RailAndRoadImages/basePlaneBordered", () => Host.MakeSprite("basePlaneBordered"));
        foreach (var (name, build) in pieces)
        {
            Engine.RegisterAsset("RailAndRoadImages/" + name, () => Host.MakeSprite(name));
            Engine.RegisterAsset("RoadAndTrainPrefabs/" + name, build);
        }
        Engine.RegisterAsset("trainBackgroundSound", () =>
        {
            GameObject go = Obj("trainBackgroundSound");
            go.AddComponent<AudioSource>().clip = new AudioClip("trainLoop");
            return go;
        });
        Engine.RegisterAsset("MainCameraTrainPrefab", () =>
        {
            GameObject go = Obj("MainCameraTrainPrefab");
            go.AddComponent<Camera>();
            SmoothFollow follow = go.AddComponent<SmoothFollow>();
            follow.distance = 40; follow.height = 15; follow.rotationDamping = 3; follow.heightDamping = 3;
            return go;
        });
        Engine.RegisterAsset("CompleteRealBaseTrack", () =>
        {
            GameObject go = Obj("CompleteRealBaseTrack");
            for (int j = 0; j < 140; j++)
            {
                GameObject b = Obj("base_" + j, go.transform);
                b.transform.localPosition = new Vector3(j % 14 * Tile, 0, -(j / 14) * Tile);
                b.AddComponent<MeshRenderer>();
            }
            return go;
        });
        Engine.RegisterAsset("CreatedAssetDataItemCreateRunTime", () =>
        {
            GameObject row = Obj("CreatedAssetDataItemCreateRunTime");
            Obj("TextAssetName", row.transform).AddComponent<Text>();
            GameObject thumb = Obj("ImageTrackType", row.transform);
            thumb.transform.localPosition = new Vector3(40, 0, 0);
            thumb.AddComponent<RawImage>().enabled = false;
            Button load = Host.MessageButton("ButtonLoadAsset", "gotLoadAssetButtonClick", row.transform, new Vector3(80, 0, 0));
            Button delete = Host.MessageButton("ButtonDeleteAsset", "deleteFile", row.transform, new Vector3(120, 0, 0));
            Host.Set(delete.gameObject.AddComponent<SettingDeleteButton>(), "trueName", load.gameObject);
            return row;
        });
        Engine.RegisterAsset("CreatedAssetsItemNodata", () =>
        {
            GameObject row = Obj("CreatedAssetsItemNodata");
            Host.Picture("ImageTrackType", row.transform, Vector3.zero);
            return row;
        });
    }

    // ---------------- blocks ----------------
    static GameObject Block(string name, int turns)
    {
        GameObject root = Obj(name, null, "railBlock");
        root.AddComponent<DataOnTrainBlock>();
        root.transform.rotation = Quaternion.Euler(0, 90 * turns, 0);
        return root;
    }

    /// <summary>A path child with nodes node (0).. at the given local points.</summary>
    public static pathNodes Path(Transform block, string name, Vector3[] points)
    {
        GameObject p = Obj(name, block);
        pathNodes nodes = p.AddComponent<pathNodes>();
        for (int i = 0; i < points.Length; i++)
        {
            GameObject n = Obj("node (" + i + ")", p.transform, "railSingleNode");
            n.transform.localPosition = points[i];
            n.AddComponent<bNode>().myPathNodes = nodes;
            n.AddComponent<MeshRenderer>();
        }
        return nodes;
    }

    public static Vector3[] Line(Vector3 from, Vector3 to, int count)
    {
        Vector3[] points = new Vector3[count];
        for (int i = 0; i < count; i++) points[i] = from + (to - from) * (i / (float)(count - 1));
        return points;
    }

    /// <summary>A quarter circle around centre from the start angle, turning by sweep degrees.</summary>
    public static Vector3[] Arc(Vector3 centre, float radius, float startDeg, float sweepDeg, int count)
    {
        Vector3[] points = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            double a = (startDeg + sweepDeg * i / (count - 1)) * Math.PI / 180;
            points[i] = centre + new Vector3((float)Math.Cos(a) * radius, 0, (float)Math.Sin(a) * radius);
        }
        return points;
    }

    static readonly Vector3 South = new Vector3(0, 0, -H), North = new Vector3(0, 0, H), East = new Vector3(H, 0, 0);

    /// <summary>Turn 0 runs south to north, turn 1 west to east.</summary>
    static GameObject Straight(string name, int turns)
    {
        GameObject root = Block(name, turns);
        Path(root.transform, "path", Line(South, North, 5));
        return root;
    }

    /// <summary>Turn 0 joins the south and east edges; each turn rotates it a quarter clockwise.</summary>
    static GameObject Curve(string name, int turns)
    {
        GameObject root = Block(name, turns);
        Path(root.transform, "path", Arc(new Vector3(H, 0, -H), H, 180, -90, 7));
        return root;
    }

    /// <summary>A south-north straight carrying a locomotive facing north and two wagons behind it.</summary>
    static GameObject Train(string name)
    {
        GameObject root = Block(name, 0);
        pathNodes path = Path(root.transform, "path", Line(South, North, 5));
        DataOnTrainBlock data = root.GetComponent<DataOnTrainBlock>();
        data.isTrainContainer = true;
        GameObject loco = Obj("locomotive", root.transform, "Player");
        loco.transform.localPosition = new Vector3(0, 0, -4);
        SplineWalker walker = loco.AddComponent<SplineWalker>();
        walker.isLocomotor = true;
        walker.startingPathNodes = path;
        walker.trainWheelsAnimations = new Animator[0];
        walker.cameraOnBoard = Obj("CameraOnBoard", loco.transform);
        walker.cameraOnBoard.AddComponent<Camera>();
        walker.cameraOnBoard.SetActive(false);
        BBTrainSoundController sound = loco.AddComponent<BBTrainSoundController>();
        sound.hornClip = new AudioClip("horn");
        sound.goingClip = new AudioClip("going");
        sound.stoppingClip = new AudioClip("stopping");
        sound.doorsClip = new AudioClip("doors");
        loco.AddComponent<AudioSource>();
        loco.SetActive(false);
        data.locomotor = loco;
        data.wagons = new GameObject[2];
        for (int k = 0; k < 2; k++)
        {
            GameObject wagon = Obj("wagon_" + k, root.transform, "trainVagon");
            wagon.transform.localPosition = new Vector3(0, 0, -12 - 8 * k);
            SplineWalker w = wagon.AddComponent<SplineWalker>();
            w.theLocomotor = loco;
            w.startingPathNodes = path;
            w.trainWheelsAnimations = new Animator[0];
            wagon.SetActive(false);
            data.wagons[k] = wagon;
        }
        return root;
    }

    static GameObject Car()
    {
        GameObject root = Block("car", 0);
        Obj("carBody", root.transform).AddComponent<MeshRenderer>();
        return root;
    }

    static GameObject Station(string name, int turns)
    {
        GameObject root = Straight(name, turns);
        root.GetComponentInChildren<pathNodes>().isRailStation = true;
        return root;
    }

    static GameObject LevelCrossing(string name, int turns)
    {
        GameObject root = Straight(name, turns);
        root.GetComponentInChildren<pathNodes>().isRoadCrossBlock = true;
        BBRailBarriersController barriers = root.AddComponent<BBRailBarriersController>();
        barriers.barrierAnim_1 = Obj("barrier_1", root.transform).AddComponent<Animator>();
        barriers.barrierAnim_2 = Obj("barrier_2", root.transform).AddComponent<Animator>();
        return root;
    }

    /// <summary>Turn 0 is open to the south; the track ends short of the north edge.</summary>
    static GameObject End(string name, int turns)
    {
        GameObject root = Block(name, turns);
        Path(root.transform, "path", Line(South, new Vector3(0, 0, H - 4), 5)).isRailEndBlock = true;
        return root;
    }

    static bNode Node(pathNodes path, int node) { return path.transform.Find("node (" + node + ")").GetComponent<bNode>(); }

    static void Mark(pathNodes path, int node, bNode.SwitchBlockSwitchSideType type) { Node(path, node).switchBlockSwitchSideType = type; }

    /// <summary>Turn 0 is entered from the south; it goes on north, or turns east (west when inverse).</summary>
    static GameObject Switch(string name, int turns, bool inverse)
    {
        GameObject root = Block(name, turns);
        pathNodes ahead = Path(root.transform, "pathGoAhead", Line(South, North, 5));
        float side = inverse ? -1 : 1;
        Vector3[] arc = Arc(new Vector3(side * H, 0, -H), H, inverse ? 0 : 180, inverse ? 90 : -90, 7);
        pathNodes turn = Path(root.transform, "pathGoTurn", arc);
        turn._nodeSwitchMode = BBRotateRailSwitch.SwitchState.GoTurn;
        Mark(ahead, 0, bNode.SwitchBlockSwitchSideType.switchSide);
        Mark(turn, 0, bNode.SwitchBlockSwitchSideType.switchSide);
        Mark(ahead, 4, bNode.SwitchBlockSwitchSideType.aloneStraight);
        Mark(turn, 6, bNode.SwitchBlockSwitchSideType.aloneTurn);

        root.AddComponent<Animator>();
        BBRotateRailSwitch control = root.AddComponent<BBRotateRailSwitch>();
        control.isInverseSwitch = inverse;
        control.imageGoAhead = Host.MakeSprite("switchGoAhead");
        control.imageGoTurn = Host.MakeSprite("switchGoTurn");
        control.imageGoTurnInverse = Host.MakeSprite("switchGoTurnInverse");
        control.controlCanvas = Obj("SwitchCanvas", root.transform).AddComponent<Canvas>();
        Image button = Host.Picture("ButtonSwitch", control.controlCanvas.transform, new Vector3(0, 5, 0), control.imageGoAhead);
        button.gameObject.AddComponent<Button>().onClick.AddPersistentListener(control, "goyRailSwitchButton", button.gameObject);
        return root;
    }

    /// <summary>Paths named Oriz (west-east) and Vert (south-north) cross in the middle.</summary>
    static GameObject FlatCrossing()
    {
        GameObject root = Block("railCross", 0);
        pathNodes oriz = Path(root.transform, "pathOriz", Line(new Vector3(-H, 0, 0), East, 5));
        pathNodes vert = Path(root.transform, "pathVert", Line(South, North, 5));
        foreach (int end in new[] { 0, 4 })
        {
            Node(oriz, end).crossStrightRailDirection = bNode.CrossStrightRailDirection.Horizontal;
            Node(vert, end).crossStrightRailDirection = bNode.CrossStrightRailDirection.Vertical;
        }
        return root;
    }

    const float Gauge = 8;

    /// <summary>Turn 0: one track at the south edge parts into _DX (east) and _SX (west) tracks at the north edge.</summary>
    static GameObject OneTwo(string name, int turns)
    {
        GameObject root = Block(name, turns);
        DataOnTrainBlock data = root.GetComponent<DataOnTrainBlock>();
        foreach (var (pathName, x, alone) in new[] { ("path_DX", Gauge, bNode.SwitchBlockSwitchSideType.OneTwoAloneDX), ("path_SX", -Gauge, bNode.SwitchBlockSwitchSideType.OneTwoAloneSX) })
        {
            Vector3[] points = Line(South, new Vector3(x, 0, H), 5);
            points[1] = new Vector3(0, 0, -H / 2);
            pathNodes path = Path(root.transform, pathName, points);
            path.isRailSwitchBlockOneTwo = true;
            Mark(path, 0, bNode.SwitchBlockSwitchSideType.switchSideOneTwo);
            Mark(path, 4, alone);
        }
        data.isDoubleToOneController = true;
        data.DX_Anim = Obj("gate_DX", root.transform).AddComponent<Animator>();
        data.SX_Anim = Obj("gate_SX", root.transform).AddComponent<Animator>();
        data.OneTwoImageDXVert = Host.MakeSprite("oneTwoDXVert");
        data.OneTwoImageSXVert = Host.MakeSprite("oneTwoSXVert");
        data.OneTwoImageDXHoriz = Host.MakeSprite("oneTwoDXHoriz");
        data.OneTwoImageSXHoriz = Host.MakeSprite("oneTwoSXHoriz");
        Image button = Host.Picture("ButtonOneTwo", root.transform, new Vector3(0, 5, 0));
        button.gameObject.AddComponent<Button>().onClick.AddPersistentListener(data, "gotChangeOneTwoSwitch");
        return root;
    }

    /// <summary>Two tracks side by side, Gauge either side of the middle.</summary>
    static GameObject DoubleTrack(string name, int turns)
    {
        GameObject root = Block(name, turns);
        foreach (float x in new[] { Gauge, -Gauge })
            Path(root.transform, "path" + x, Line(new Vector3(x, 0, -H), new Vector3(x, 0, H), 5)).isRailDoubleSimple = true;
        return root;
    }

    /// <summary>A west-east track below a south-north one that rises over it.</summary>
    static GameObject OverPass()
    {
        GameObject root = Block("railOverPass", 0);
        Path(root.transform, "pathLow", Line(new Vector3(-H, 0, 0), East, 5)).isRailOverPassCross = true;
        Vector3[] high = Line(South, North, 5);
        high[1].y = 3; high[2].y = 6; high[3].y = 3;
        Path(root.transform, "pathHigh", high).isRailOverPassCross = true;
        return root;
    }
}
