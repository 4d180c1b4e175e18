/*
 * Register maps the three names to their builders, which Engine.Load runs; Program loads Splash
 * first. Splash gives its script both images, the press-any-key one hidden, and "Menu" as the
 * scene to load next. Menu holds one 4 by 2 box with MenuLevel, named Level1 so Program's click
 * command can find it.
 */
using UnityEngine;

/// <summary>The scenes the engine's loader would read from disk, built in code. Art is blank.</summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Level1", Level1);
    }

    static void Splash()
    {
        var image = new GameObject("SplashImage");
        image.AddComponent<SpriteRenderer>().sprite = new Sprite("splash");
        var pressAnyKey = new GameObject("PressAnyKey");
        pressAnyKey.AddComponent<SpriteRenderer>().sprite = new Sprite("press any key");
        pressAnyKey.SetActive(false);
        new GameObject("Splash").AddComponent<Splash>()
            .Set("splashImage", image).Set("pressAnyKeyToStart", pressAnyKey).Set("sceneToLoad", "Menu");
    }

    static void Menu()
    {
        var level = new GameObject("Level1");
        level.AddComponent<Collider2D>().size = new Vector2(4, 2);
        level.AddComponent<MenuLevel>();
    }
}
