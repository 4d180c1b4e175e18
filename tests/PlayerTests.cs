/*
 * Xunit tests for the players in Level1: walking, facing, jumping, climbing, coin pickups, the key
 * and door, the sandwich, and death with respawn. They check positions, Rigidbody2D values,
 * GameManager.instance.totalDeaths and the printed log, which Printed empties on each read.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void EachPlayerMovesTurnsJumpsFromTheGroundAndClimbs()
    {
        Level();
        var body = Find("Player1").GetComponent<Rigidbody2D>();
        Input("10 D");
        Assert.Equal(1, At("Player1").x, 1);
        // D moves only Player1, so Player2 must still be at its start of -2.
        Assert.Equal(-2, At("Player2").x, 3);
        Input("2 A");
        // Walking left with A flips localScale.x to -1.
        Assert.Equal(-1, Find("Player1").transform.localScale.x);
        Input("1 Space");
        Assert.True(body.velocity.y > 0);
        Assert.Contains("sound jump", Printed());
        // A second Space three steps later, while still in the air, must print no jump sound.
        Input("3", "1 Space");
        Assert.DoesNotContain("sound jump", Printed());
        Input("60");
        Assert.Contains("sound land", Printed());
        Input("10 RightArrow");
        // RightArrow moves Player2 from -2 to about -1, as D moved Player1 to 1 over the same 10
        // steps.
        Assert.Equal(-1, At("Player2").x, 1);

        Put("Player1", 28);
        // At x 28, holding W must climb above 1.5 with gravityScale 0; S then drops more than 0.3,
        // and walking off with D restores 2.5.
        Input("1", "20 W");
        float top = At("Player1").y;
        Assert.True(top > 1.5f);
        Assert.Equal(0, body.gravityScale);
        Input("1", "5 S");
        Assert.True(At("Player1").y < top - 0.3f);
        Input("1", "30 D");
        Assert.Equal(2.5f, body.gravityScale);
    }

    [Fact]
    public void CoinsCountOnTheHudAndTheirEffectsPlayThenGo()
    {
        Level();
        Input("50 D");
        Assert.Contains("CoinsText: 1", Printed());
        Assert.Null(Find("Coin1"));
        float y = At("FloatingCoin").y;
        Input("20");
        Assert.NotEqual(y, At("FloatingCoin").y);
        // FloatingCoin bobs: its y changes over 20 steps but stays within 0.5 to 2.5.
        Assert.InRange(At("FloatingCoin").y, 0.5f, 2.5f);

        Put("Player1", 10);
        Input("10 D", "2");
        var printed = Printed();
        Assert.Contains("CoinsText: 2", printed);
        Assert.Contains("sound coin", printed);
        // The effect appears at the coin's x of about 11, and its holder must be gone 50 steps
        // later.
        Assert.Equal(11, At("SolidCoinEffect").x, 1);
        Input("50");
        Assert.Null(Find("SolidCoinEffectHolder"));
    }

    [Fact]
    public void TheDoorOpensOnlyForThePlayerHoldingTheKey()
    {
        Level();
        // Without the key the door at 17.5 stays; after the key at 14 is picked up, the same walk
        // opens it and hides both Door and KeyUI.
        Put("Player1", 17.5f);
        Input("10 D");
        Assert.NotNull(Find("Door"));
        Put("Player1", 14);
        Input("10 D");
        var printed = Printed();
        Assert.Contains("KeyUI shown", printed);
        Assert.Contains("sound pickup", printed);
        Assert.Null(Find("GoldenKey"));
        Put("Player1", 17.5f);
        Input("10 D");
        printed = Printed();
        Assert.Contains("sound door open", printed);
        Assert.Contains("Door hidden", printed);
        Assert.Contains("KeyUI hidden", printed);
    }

    [Fact]
    public void TheSandwichShowsOnTheHudAndIsEaten()
    {
        Level();
        Put("Player1", 23);
        Input("10 D");
        var printed = Printed();
        Assert.Contains("SandwichUI shown", printed);
        Assert.Contains("sound eat", printed);
        Assert.Null(Find("Sandwich"));
    }

    [Fact]
    public void ADeathCountsShowsAnIconFreezesThePlayerThenRespawnsIt()
    {
        Level();
        Put("Player1", 100, 1);
        Input("2");
        var printed = Printed();
        Assert.Contains("sound death", printed);
        Assert.Contains("DeathsText: 1", printed);
        Assert.Equal(1, GameManager.instance.totalDeaths);
        var deathPoint = At("Player1");
        // The respawn icon is placed at the x where Player1 died.
        Assert.Equal(deathPoint.x, At("RespawnIcon(Clone)").x);
        Input("50 D");
        // While dead, holding D must not move Player1; 55 steps later it is back at x 0 and the
        // icon is gone.
        Assert.Equal(deathPoint, At("Player1"));
        Input("55");
        Assert.Equal(0, At("Player1").x, 2);
        Assert.Null(Find("RespawnIcon(Clone)"));
    }

    [Fact]
    public void ASecondTouchWhileRespawningCountsNoDeath()
    {
        Level();
        // Touching the hazard again during the respawn must still leave only one death counted.
        Put("Player1", 100);
        Input("2");
        Put("Player1", 95);
        Input("2");
        Put("Player1", 100);
        Input("2");
        Assert.Equal(1, GameManager.instance.totalDeaths);
    }
}
