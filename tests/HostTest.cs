using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using Xunit;

/// <summary>Tests that play the game through the example host's scenes, as a player would.</summary>
public abstract class HostTest : EngineTest
{
    protected HostTest()
    {
        GameSceneInit.loadSceneName = "MainMenu";
        Host.Setup();
    }

    /// <summary>Starts in the Load scene and waits for the main menu.</summary>
    protected void StartGame()
    {
        Engine.LoadScene(0);
        Engine.Run(1.2f);
    }

    protected void OpenEditor()
    {
        StartGame();
        Click("ButtonCreatePlayMode");
        Engine.RunFrame();
    }

    protected static GameObject Get(string name)
    {
        GameObject go = Host.Named(name);
        Assert.True(go != null, "no active object " + name);
        return go;
    }

    protected static void Click(string name) { Engine.Click(Get(name)); }
    protected static T Comp<T>(string name) { return Get(name).GetComponent<T>(); }
    protected static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

    protected static void Place(string piece, params int[] tiles)
    {
        Click(piece);
        foreach (int t in tiles) Click("base(" + t + ")");
    }

    protected static string TileSprite(int n) { return Comp<SpriteRenderer>("base(" + n + ")").sprite.name; }

    /// <summary>A closed loop of eight tiles round base(30), the train on its west side heading north.</summary>
    protected static void PlaceLoop(string train = "trainRed_train")
    {
        Place("curve_0", 15);
        Place("rail_1", 16, 44);
        Place("curve_1", 17);
        Place("rail_0", 31);
        Place("curve_2", 45);
        Place("curve_3", 43);
        Place(train, 29);
    }

    protected static SplineWalker Walker(string name) { return Comp<SplineWalker>(name); }

    /// <summary>The tile index of the block the walker is on.</summary>
    protected static int BlockOf(SplineWalker w)
    {
        string root = w._pathNodes[w.currentPathNode].transform.root.name;
        return int.Parse(root.Substring(root.LastIndexOf('_') + 1));
    }

    /// <summary>Presses a speed button the given number of times, 2 s apart, as the buttons allow.</summary>
    protected static void Speed(string button, int times)
    {
        for (int i = 0; i < times; i++) { Click(button); Engine.Run(2f); }
    }
}
