/*
 * Xunit tests for the menu flow: the splash image fades to about half alpha, a key then shows
 * PressAnyKey, another key loads Menu, and clicking Level1 loads that scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashFadesOutThenAnyKeyLoadsMenu()
    {
        Engine.Load("Splash");
        var image = Find("SplashImage").GetComponent<SpriteRenderer>();
        Input("75");
        Assert.InRange(image.color.a, 0.45f, 0.55f);
        Input("1 Space", "80");
        Assert.Equal("Splash", Engine.ActiveScene);
        Assert.Contains("PressAnyKey shown", Printed());
        Input("1 Space");
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void ClickOnTheLevelLoadsLevel1()
    {
        Engine.Load("Menu");
        Input("5", "click Level1");
        Assert.Equal("Level1", Engine.ActiveScene);
    }
}
