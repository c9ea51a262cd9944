/*
 * Checks the static helpers of CommonStaticData directly, with no scene loaded: text parsing,
 * arrow rotation, switching a button on and off, and saving and loading textures.
 */
using GallaDex.TrackAndTrainFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommonStaticDataTests : EngineTest
{
    [Fact]
    public void TextHelpersCutBetweenCharsAndKeepOnlyAsciiLettersAndDigits()
    {
        // The text between '(' and ')' of a saved tile line is taken, so "base(12)#rail_0" gives
        // "12"; RemoveNonAlphanumeric drops the space, '_', '!' and the accented é.
        Assert.Equal("12", CommonStaticData.getValueBetweenChar('(', ')', "base(12)#rail_0"));
        Assert.Equal("MyTrack1", CommonStaticData.RemoveNonAlphanumeric("My Track_1!é"));
    }

    [Fact]
    public void ArrowsTurnAsToldOrTheOppositeWayInReverseMode()
    {
        Transform arrow = new GameObject("arrow").transform;
        // Reverse mode turns arrows the opposite way: Up gives Down and Left gives Right.
        CommonStaticData.rotateTransform(CommonStaticData.RotateState.Right, arrow, false);
        Assert.Equal(CommonStaticData.arrowRotationRight, arrow.rotation);
        CommonStaticData.rotateTransform(CommonStaticData.RotateState.Up, arrow, true);
        Assert.Equal(CommonStaticData.arrowRotationDown, arrow.rotation);
        CommonStaticData.rotateTransform(CommonStaticData.RotateState.Left, arrow, true);
        Assert.Equal(CommonStaticData.arrowRotationRight, arrow.rotation);
    }

    [Fact]
    public void SetButtonSwitchesTheButtonAndItsMessageSender()
    {
        GameObject go = new GameObject("ButtonSaveRailTrack");
        Button button = go.AddComponent<Button>();
        BBUIButtonMessageForUUI sender = go.AddComponent<BBUIButtonMessageForUUI>();
        // The click message is expected on an object tagged GameController, and the test sees it
        // only through Recorder.got.
        GameObject receiver = new GameObject("receiver") { tag = "GameController" };
        Recorder recorder = receiver.AddComponent<Recorder>();

        CommonStaticData.setButton(go, false);
        Assert.False(button.interactable);
        Assert.False(sender.enabled);
        // With the button off, a click delivers nothing to the receiver.
        Engine.Click(go);
        Assert.Null(recorder.got);

        CommonStaticData.setButton(go, true);
        Engine.Click(go);
        Assert.Same(go, recorder.got);
        // A null button is accepted without throwing.
        CommonStaticData.setButton(null, true);
    }

    class Recorder : MonoBehaviour
    {
        public GameObject got;
        /// <summary>
        /// Reached by its name, gotButtonClick, with the clicked button's GameObject as the
        /// argument, so it may stay private.
        /// </summary>
        void gotButtonClick(GameObject go) { got = go; }
    }

    [Fact]
    public void TexturesAreSavedAsPngAndLoadedBackWithTheirSize()
    {
        // A 3×2 texture saved as "thumb" comes back 3 wide and 2 high; an unknown name gives null,
        // not an exception.
        CommonStaticData.saveTexure("thumb", new Texture2D(3, 2));
        Texture2D loaded = CommonStaticData.getTextureFromFile("thumb");
        Assert.Equal(3, loaded.width);
        Assert.Equal(2, loaded.height);
        Assert.Null(CommonStaticData.getTextureFromFile("missing"));
    }
}
