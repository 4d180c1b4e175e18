using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashFadesThenAnyKeyLoadsMenuWhoseLevelClickLoadsLevel1()
    {
        Engine.Load("Splash");
        var image = GameObject.Find("SplashImage").GetComponent<SpriteRenderer>();
        Input("75");
        Assert.InRange(image.color.a, 0.45f, 0.55f);
        Input("1 Space", "80");
        Assert.Equal("Splash", Engine.ActiveScene);
        Assert.Contains("PressAnyKey shown", Printed());
        Input("1 Space");
        Assert.Equal("Menu", Engine.ActiveScene);
        Input("click Level1");
        Assert.Contains("scene Level1", Printed());
    }
}
