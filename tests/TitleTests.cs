/*
 * Checks TapToStart on the title screen. Its text grows in from zero scale and keeps growing, and
 * a tap loads the Menu scene through Engine.sceneBuilder and destroys the component.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void TapToStartShowsItsPulsingTextThenLoadsTheMenu()
    {
        var scene = Host.Scene("Title");
        var text = scene.Add<Text>("Text");
        var tap = scene.Add<TapToStart>("TapToStart");
        tap.text = text;
        string loaded = null;
        // Records the requested scene name instead of building the scene.
        Engine.sceneBuilder = name => loaded = name;
        scene.SetActive(true);

        Assert.Equal(Vector3.zero, text.transform.localScale);
        Host.Run(1.6f);
        float appeared = text.transform.localScale.x;
        Assert.InRange(appeared, 0.89f, 0.95f);
        Host.Run(0.5f);
        Assert.True(text.transform.localScale.x > appeared);

        tap.StartButtonClick();
        Engine.Frames(1);
        Assert.Equal("Menu", loaded);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Unity's bool conversion is false once the component is destroyed.
        Assert.False(tap);
    }
}
