/*
 * Checks the Load scene and the main menu's buttons through HostTest's scene helpers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void StartFillsTheBarThenOpensTheMainMenuWithTheAdWrapperAndTimer()
    {
        Engine.LoadScene(0);
        Engine.Run(0.5f);
        // Half a second in, the Load bar is past 0.2 and the Load scene is still active; by 1.2 s
        // the main menu is open and the wrapper's AdSwitch has been called.
        Assert.True(Comp<Slider>("Slider").value > 0.2f);
        Assert.Equal("Load", Scene());

        Engine.Run(0.7f);
        Assert.Equal("MainMenu", Scene());
        Assert.Contains("[android] AdSwitch()", Engine.Log);
        Engine.Run(1f);
        // GameTimeController._Time has counted about one second by then.
        Assert.True(GameTimeController._Time > 0.9);
    }

    /// <summary>
    /// The third row's button name ends with a space and is passed to Click as written.
    /// </summary>
    [Theory]
    [InlineData("ButtonCreatePlayMode", "createTrackScenePlayMode")]
    [InlineData("ButtonPlayGameChooseTheTrack", "CreateGameUsingCreatedTrackAndChoice")]
    [InlineData("ButtonPlayGameManualSetTheTrack ", "CreateGameUsingCreatedTrack")]
    public void EachMenuButtonOpensItsScene(string button, string scene)
    {
        StartGame();
        Click(button);
        Assert.Equal(scene, Scene());
    }

    [Fact]
    public void TheEditorPictureAndTheSoundButtonToggle()
    {
        StartGame();
        Click("ButtonViewCreateTrackEditor");
        Assert.NotNull(Host.Named("ImageTrackEditor"));
        Click("ButtonViewCreateTrackEditor");
        Assert.Null(Host.Named("ImageTrackEditor"));

        Click("ButtonSound");
        // The sound button switches AudioListener.volume between 0 and 1 and its sprite between
        // soundOff and soundOn.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", Comp<Image>("ButtonSound").sprite.name);
        Click("ButtonSound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("soundOn", Comp<Image>("ButtonSound").sprite.name);
    }
}
