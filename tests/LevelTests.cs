/*
 * Xunit tests that load Level1 through Play.Level, place players with Put, drive the scene with
 * input lines and then check positions, angles, component state and the printed log of sounds and
 * of objects shown or hidden. Printed empties the captured output on each read, so a
 * DoesNotContain check sees only what was printed since the previous read. The tests cover the
 * crusher, the swinging obstacle, the elevator, the levers and exit door, the lift cage, the
 * wheel, the pressure block and the exit fade.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void TheCrusherDropsToItsTargetRisesAndSoundsOnlyWithAPlayerInRange()
    {
        Level();
        Input("230");
        // With precision 2, Assert.Equal rounds both values to two decimals, so the crusher must
        // rest within about 0.005 of 0.5.
        Assert.Equal(0.5f, At("Crusher").y, 2);
        Input("100");
        Assert.True(At("Crusher").y > 0.5f);
        Assert.DoesNotContain("sound crush", Printed());
        // Until now no player was near, so no crush sound was printed; with Player1 at 104.5 the
        // next drop must print it.
        Put("Player1", 104.5f);
        Input("520");
        Assert.Contains("sound crush", Printed());
    }

    [Fact]
    public void TheSwingingObstacleKeepsSwingingAndSwooshesNearAPlayer()
    {
        Level();
        Input("300");
        Assert.DoesNotContain("sound swoosh", Printed());
        // Player1 at x 112 is near the obstacle, so the swoosh sound must now appear.
        Put("Player1", 112);
        Input("1000");
        Assert.Contains("sound swoosh", Printed());
        float widest = 0;
        for (int i = 0; i < 250; i++)
        {
            Input("1");
            float angle = Find("SwingingObstacle").transform.eulerAngles.z;
            // eulerAngles.z is kept in 0 to 360, so the smaller of angle and 360 minus angle is
            // the swing away from zero on either side: 310 gives 50, and 40 gives 40.
            widest = System.Math.Max(widest, System.Math.Min(angle, 360 - angle));
        }
        Assert.True(widest > 50, "swings to " + widest);
    }

    [Fact]
    public void TheElevatorRisesWithAPlayerAndGoesBackDownWhenTheLastOneLeaves()
    {
        Level();
        // Both players stand on the elevator at 37.6 and 38.5, so it must rise to y 3.9, turn the
        // gear and print the elevator sound.
        Put("Player1", 37.6f);
        Put("Player2", 38.5f);
        var gear = Find("ElevatorGear").transform;
        Input("60");
        Assert.Equal(3.9f, At("Elevator").y, 2);
        Assert.NotEqual(0, gear.eulerAngles.z);
        Assert.Contains("sound elevator", Printed());
        // Player2 walks right one step at a time, and the elevator must stay at 3.9 on each of the
        // 30 steps.
        for (int i = 0; i < 30; i++)
        {
            Input("1 RightArrow");
            Assert.Equal(3.9f, At("Elevator").y, 2);
        }
        // Player1 then walks off with D, after which the elevator must be back at -0.1 with its
        // vertical velocity zeroed.
        Input("30 D", "60");
        Assert.Equal(-0.1f, At("Elevator").y, 2);
        Assert.Equal(0, Find("Elevator").GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void BothLeversOnTogetherOpenTheDoorAndShowTheExit()
    {
        Level();
        Put("Player1", 48);
        Put("Player2", 51);
        // E and Return share one input line, so both levers are switched in the same step and
        // LevelExit must be shown.
        Input("2", "1 E Return", "1");
        var printed = Printed();
        Assert.Contains("LevelExit shown", printed);
        // Exactly two lever sounds are expected, one for each lever.
        Assert.Equal(2, Regex.Matches(printed, "sound lever").Count);
        Assert.Equal("exit door open", Find("ExitDoor").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ALeverSwitchesItselfOffAfterAMomentSoOneAtATimeShowsNoExit()
    {
        Level();
        Put("Player1", 48);
        Put("Player2", 51);
        var lever = Find("Lever1").GetComponent<LeverInteraction>();
        // Only E is pressed, so one lever goes on; it is still on after 30 more steps and off
        // after 10 after that, so a later Return lights only the other lever and the exit stays
        // hidden.
        Input("2", "1 E", "30");
        Assert.True(lever.GetIsOn());
        Input("10");
        Assert.False(lever.GetIsOn());
        Input("1 Return", "1");
        Assert.DoesNotContain("LevelExit shown", Printed());
    }

    [Fact]
    public void TheLiftCageOpensWhileBothTurnersAreHeldAndStaysLocked()
    {
        Level();
        Put("Player1", 64);
        Put("Player2", 68);
        var cage = Find("LiftCage").GetComponent<Animator>();
        // After 90 steps of both turners held the cage is not yet fully open; 20 more complete it,
        // and the lock sound must follow.
        Input("2", "90 E Return");
        Assert.False(cage.GetBool("isFullyOpen"));
        Input("20 E Return", "2");
        Assert.True(cage.GetBool("isFullyOpen"));
        var printed = Printed();
        Assert.Contains("sound cage", printed);
        Assert.Contains("sound cage lock", printed);
        Input("100");
        Assert.True(cage.GetBool("isFullyOpen"));
    }

    [Fact]
    public void TheLiftCageClosesWhenATurnerIsLetGoEarly()
    {
        Level();
        Put("Player1", 64);
        Put("Player2", 68);
        var cage = Find("LiftCage").GetComponent<Animator>();
        Input("2", "50 E Return");
        // About half open after 50 steps; holding only E for 20 must lower Progress, and 60 steps
        // with nothing held must bring it to 0.
        Assert.InRange(cage.GetFloat("Progress"), 0.4f, 0.6f);
        Input("20 E");
        Assert.InRange(cage.GetFloat("Progress"), 0.2f, 0.45f);
        Input("60");
        Assert.Equal(0, cage.GetFloat("Progress"));
        Assert.False(cage.GetBool("isFullyOpen"));
        // With Player2 moved away to x 20, Player1 must still be at 68 at the end, even with D
        // held alongside E, and Progress must stay 0.
        Put("Player2", 20);
        Input("1 E", "40 D E", "120 E");
        Assert.Equal(68, At("Player1").x, 1);
        Assert.Equal(0, cage.GetFloat("Progress"));
    }

    [Fact]
    public void HoldingInteractTurnsTheWheelAndLettingGoLocksIt()
    {
        Level();
        Put("Player2", 74);
        var wheel = Find("Wheel");
        // Player2 at 74 holds Return for 20 steps to turn the wheel; after letting go, the angle
        // must not change, rotation is frozen and the sound is stopped.
        Input("2", "20 Return");
        Assert.NotEqual(0, wheel.transform.eulerAngles.z);
        Assert.Contains("sound wheel", Printed());
        Input("2");
        float angle = wheel.transform.eulerAngles.z;
        Input("10");
        Assert.Equal(angle, wheel.transform.eulerAngles.z);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, wheel.GetComponent<Rigidbody2D>().constraints);
        Assert.False(wheel.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void APushedBlockSoundsAndOneThatFallsIsReplacedAtTheSpawnPoint()
    {
        Level();
        // Player1 at (81.5, 1.5) pushes right; the original PressureBlock must be gone and a clone
        // with the same tag must stand at x 81.
        Put("Player1", 81.5f, 1.5f);
        Input("40 D");
        Assert.Contains("sound block", Printed());
        Assert.Null(Find("PressureBlock"));
        Assert.Equal(81, At("PressureBlock(Clone)").x, 2);
        Assert.Equal("PressureBlock", Find("PressureBlock(Clone)").tag);
    }

    [Fact]
    public void BothPlayersInTheExitFadeOutMoveToTheSpawnPointAndFadeBack()
    {
        Level();
        Put("Player1", 48);
        Put("Player2", 51);
        Input("2", "1 E Return", "1");
        // Only Player1 is in the exit at 54, so no fade starts; once Player2 reaches 55.2 the
        // black screen must be shown.
        Put("Player1", 54);
        Input("20");
        Assert.DoesNotContain("BlackScreen shown", Printed());
        Put("Player2", 55.2f);
        Input("10");
        Assert.Contains("BlackScreen shown", Printed());
        Input("100");
        // After the fade every Player-tagged object must be within 1 of x 62.
        Assert.True(GameObject.FindGameObjectsWithTag("Player").All(p => System.Math.Abs(p.transform.position.x - 62) < 1));
        Input("110");
        Assert.Contains("BlackScreen hidden", Printed());
        // Both players back in the exit after the black screen is hidden must start the fade
        // again.
        Put("Player1", 54);
        Put("Player2", 55.2f);
        Input("10");
        Assert.Contains("BlackScreen shown", Printed());
    }
}
