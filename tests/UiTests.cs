/*
 * Drives a game level through the Play base helpers and checks what the player sees: camera
 * framing, the off-screen marker, the pause and help menus, and the end panel with its score,
 * digits and rank. Each test loads the level, places players or sets GameManager totals, feeds
 * scripted input, and then asserts on scene objects or on the printed log. End skips play by
 * writing the totals directly, so the score tests do not depend on walking to the chest.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : Play
{
    /// <summary>
    /// Names of the rank objects; the score theory asserts that exactly one of them exists after
    /// the end.
    /// </summary>
    static readonly string[] Ranks = { "RankA", "RankB", "RankC", "RankD", "RankS", "RankSS" };

    [Fact]
    public void TheCameraAimsBetweenThePlayersZoomsAndMarksOneOffScreenAndFSwitchesFocus()
    {
        Level();
        Put("Player1", 23);
        Put("Player2", 17);
        Input("200");
        var camera = Camera.main;
        // The players stand at 23 and 17, so the camera should sit at their midpoint of 20.
        Assert.Equal(20, camera.transform.position.x, 1);
        Assert.Equal(5.6f, camera.orthographicSize, 1);
        Put("Player2", -20);
        Input("5");
        Assert.Contains("Player2Indicator shown", Printed());
        // With Player2 moved far left to -20, its marker should sit near the left edge, between 5%
        // and 15% of the viewport width.
        Assert.InRange(camera.WorldToViewportPoint(Find("Player2Indicator").transform.position).x, 0.05f, 0.15f);
        var virtualCamera = camera.GetComponent<CinemachineVirtualCamera>();
        Input("1 F");
        Assert.Same(Find("Player2").transform, virtualCamera.Follow);
        // The second F press comes after a frame without it and is expected to hand focus back to
        // Player1.
        Input("1", "1 F");
        Assert.Same(Find("Player1").transform, virtualCamera.Follow);
    }

    [Fact]
    public void EscapePausesAndTheMenuButtonsAct()
    {
        Level();
        Input("1 Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("PauseMenu shown", Printed());
        float x = At("Player1").x;
        Input("10 D");
        Assert.Equal(x, At("Player1").x);
        Input("click HelpButton");
        Assert.Contains("HelpPanel shown", Printed());
        Input("click CloseHelpButton");
        Assert.Contains("HelpPanel hidden", Printed());
        // Hiding the cursor first lets the next assertion show that Settings is what makes it
        // visible.
        Cursor.visible = false;
        Input("click SettingsButton");
        Assert.True(Cursor.visible);
        var close = Find("CloseButton");
        close.GetComponent<Button>().OnPointerEnter(null);
        Assert.Equal(Color.gray, close.GetComponent<Image>().color);
        // The pointer leaves again before the click, so the hover gray does not carry into the
        // close step.
        close.GetComponent<Button>().OnPointerExit(null);
        Input("click CloseButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("PauseMenu hidden", Printed());
        // A second Escape press, after a frame without it, resumes the game instead of leaving it
        // paused.
        Input("1 Escape", "1", "1 Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("PauseMenu hidden", Printed());
        Input("1", "1 Escape", "click RestartButton");
        Assert.Contains("scene Level1", Printed());
        Input("1", "1 Escape", "click ExitButton");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void AButtonClickedWithoutThePointerOverItDoesNothing()
    {
        Level();
        Input("1 Escape", "1");
        // The click is invoked directly while no pointer is over the button, so no help log line
        // may follow.
        Find("HelpButton").GetComponent<Button>().OnPointerClick(null);
        Input("1");
        Assert.DoesNotContain("Help Button", Printed());
    }

    [Fact]
    public void TheChestsCoinsEndTheGameWithTheScorePanel()
    {
        Level();
        // Starting at 124.5 and holding D for 100 frames walks Player1 through the chest.
        Put("Player1", 124.5f);
        Input("100 D");
        var printed = Printed();
        Assert.Contains("Player has opened the chest", printed);
        Assert.Contains("EndGamePanel shown", printed);
        Assert.Contains("TotalCoins: 3", printed);
        Assert.Contains("TotalDeaths: 0", printed);
        Assert.Matches("TotalTime: \\d+\\.\\d\\d", printed);
        Assert.Equal(4, Regex.Matches(printed, "Digit\\d: \\d").Count);
        Assert.Single(Regex.Matches(printed, "Rank\\w+ shown"));
        Assert.Equal(0, Time.timeScale);
        float timer = GameManager.instance.levelTimer;
        Input("10");
        // Time is frozen once the end is reached, so ten more frames leave the timer where it was.
        Assert.Equal(timer, GameManager.instance.levelTimer);
        Assert.Single(Regex.Matches(printed + Printed(), "sound win"));
        Input("click EndRestartButton", "1");
        Assert.Contains("scene Level1", Printed());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CoinsCountTowardTheEndOnlyAfterTheChestIsOpened()
    {
        Level();
        // Starting at 128.5 picks up the three coins without opening the chest, so the end is not
        // reached.
        Put("Player1", 128.5f);
        Input("60 D");
        Assert.Equal(3, GameManager.instance.totalCoins);
        Assert.False(GameManager.instance.EndGameReached);
    }

    [Fact]
    public void TheEndPanelsExitButtonQuits()
    {
        End(1, 0, 100f);
        Input("click EndExitButton");
        Assert.True(Engine.Quit);
    }

    [Theory]
    [InlineData(85, 0, 20000f, 8500, "RankSS")]
    [InlineData(65, 0, 20000f, 6500, "RankS")]
    [InlineData(45, 0, 20000f, 4500, "RankA")]
    [InlineData(26, 1, 20000f, 2500, "RankB")]
    [InlineData(15, 0, 20000f, 1500, "RankC")]
    [InlineData(14, 0, 100.50251f, 1499, "RankD")]
    public void TheScoreAddsCoinsAndSpeedLessDeathsAndShowsOneRank(int coins, int deaths, float time, int score, string rank)
    {
        End(coins, deaths, time);
        Assert.Equal(score, GameManager.instance.TotalScore);
        Assert.Equal(new[] { rank }, Ranks.Where(r => Find(r) != null));
    }

    [Theory]
    [InlineData(120, 0, 100f, "9999")]
    [InlineData(0, 5, 100f, "0000")]
    [InlineData(2, 0, 100f, "0300")]
    public void TheScoreShowsAsFourDigits(int coins, int deaths, float time, string digits)
    {
        End(coins, deaths, time);
        Assert.Equal(digits, string.Concat(Enumerable.Range(1, 4).Select(i => Find("Digit" + i).GetComponent<TextMeshProUGUI>().text)));
    }

    static void End(int coins, int deaths, float time)
    {
        Level();
        var game = GameManager.instance;
        game.totalCoins = coins;
        game.totalDeaths = deaths;
        game.levelTimer = time;
        // Setting the flag by hand stands in for opening the chest, and one frame then lets the
        // end panel react.
        game.EndGameReached = true;
        Input("1");
    }
}
