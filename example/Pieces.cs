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
        for (int turn = 0; turn < 2; turn++) { int t = turn; Add("rail_" + t, () => Straight("rail_" + t, t)); }
        for (int turn = 0; turn < 4; turn++) { int t = turn; Add("curve_" + t, () => Curve("curve_" + t, t)); }
        Add("trainRed_train", () => Train("trainRed_train"));
        foreach (string locked in LockedTrains) Add(locked, () => Train(locked));
        Add("car", Car);
    }

    static void Add(string name, Func<GameObject> build) { pieces.Add((name, build)); Palette.Add(name); }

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
}
