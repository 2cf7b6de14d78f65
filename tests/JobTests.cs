/*
 * Drives the example through text commands, one scenario per player-facing behaviour: starting a
 * run, jumping, flipping and rolling from keys, mouse and touch, the drink effects, world growth,
 * score and speed, death and restart, the stored best, and background, camera, bird and item
 * motion. Each test starts from the fresh menu scene that Session sets up. It checks values from
 * the status line, and reads scene objects found by name where a value needs comparing against
 * them.
 */
using System;
using UnityEngine;
using Xunit;

public class JobTests : Session
{
    [Fact]
    public void MenuPlayLoadsTheGameAndQuitEnds()
    {
        Run("play");
        Assert.Equal("1", this["scene"]);
        // Called directly instead of through Run, because Run would fail the test on the false
        // result the in-game scene gives for quit; Begin then reloads the menu, where quit is
        // accepted and sets Host.Quit.
        Assert.False(Example.Run("quit"));
        Example.Begin();
        Run("quit");
        Assert.True(Host.Quit);
    }

    [Theory]
    [InlineData("space")]
    [InlineData("click")]
    [InlineData("tap")]
    public void SpaceClickOrTapStartsARun(string start)
    {
        Run("play");
        // Before a start input the runner idles and the score reads -6.
        Assert.Equal("no", this["started"]);
        Assert.Equal("-6", this["score"]);
        Run(start);
        // Comparing tuples checks all five fields in one assertion, and a mismatch shows every
        // value together.
        Assert.Equal(("yes", "5.00", "hidden", "hidden", "shown"), (this["started"], this["speed"], this["menu"], this["icons"], this["panel"]));
        Run("wait 60");
        Assert.True(int.Parse(this["score"]) > -6);
    }

    [Fact]
    public void KeysJumpBackflipAndRollOnlyFromTheGround()
    {
        // The first space only starts the run; the second is the jump that sets vy to 12.
        Run("play", "space", "space");
        Assert.Equal(("12.00", "playing"), (this["vy"], this["sound"]));
        Run("wait 10", "space", "wait 18");
        Assert.Equal("silent", this["sound"]);
        // Landing comes first because up and down act only on the ground; up gives the same 12
        // upward speed as a jump, plus the flip animation.
        Run("land", "up");
        Assert.Equal(("12.00", "Backflip"), (this["vy"], this["anim"]));
        Run("land", "down");
        // The earlier flip is still listed after the roll, and grounded gravity stays at 3.00,
        // against 10.00 for a roll in the air.
        Assert.Equal(("Check,Backflip", "3.00"), (this["anim"], this["gravity"]));
        // After leaving the ground, space no longer jumps, so vy stays 0.00.
        Run("leave", "space");
        Assert.Equal(("no", "0.00"), (this["grounded"], this["vy"]));
    }

    [Fact]
    public void MouseClickJumpsDragUpFlipsDragDownRolls()
    {
        Run("play", "click");
        // A click both starts the run and jumps, unlike the key, which needs a second press.
        Assert.Equal(("yes", "12.00", "-"), (this["started"], this["vy"], this["anim"]));
        Run("land", "drag up");
        Assert.Equal(("12.00", "Backflip"), (this["vy"], this["anim"]));
        Run("land", "drag down");
        Assert.Equal(("0.00", "Check,Backflip"), (this["vy"], this["anim"]));
        // A held button acts once, not again on every frame it is held.
        Input.mouse = true;
        Run("wait 7");
        Assert.Equal("12.00", this["vy"]);
        // Landing while the button is still held must not start a new jump; after release vy reads
        // 0.00.
        Run("land", "wait 10");
        Input.mouse = false;
        Run("wait 8");
        Assert.Equal("0.00", this["vy"]);
    }

    [Fact]
    public void TouchTapJumpsSwipeUpFlipsSwipeDownRolls()
    {
        Run("play", "tap");
        Assert.Equal(("yes", "12.00"), (this["started"], this["vy"]));
        Run("wait 10", "land", "swipe up");
        Assert.Equal(("12.00", "Backflip"), (this["vy"], this["anim"]));
        Run("land", "swipe down");
        Assert.Equal(("0.00", "Check"), (this["vy"], this["anim"]));
    }

    [Fact]
    public void BeerRaisesTheEffectsAndBreadLowersThem()
    {
        Run("play", "beer", "wait 10");
        string twirl = this["twirl"];
        Run("wait 10");
        Assert.NotEqual(twirl, this["twirl"]);
        // Sampling twice, 10 steps apart, shows the twirl moves over time while staying within 300
        // to 420.
        Assert.InRange(Number("twirl"), 300, 420);
        Run("beer");
        Assert.Equal(("0.40", "off"), (this["fisheye"], this["blur"]));
        // Each d changes the blur reading, first to 0 and then to 1, from off after the second
        // beer.
        Run("d");
        Assert.Equal("0", this["blur"]);
        Run("d");
        Assert.Equal("1", this["blur"]);
        // Two breads bring fisheye back from 0.40 to 0.00.
        Run("bread", "a", "bread", "a");
        Assert.Equal("0.00", this["fisheye"]);
    }

    [Fact]
    public void PiecesAreAddedAsTheWorldMoves()
    {
        Run("play", "wait 120");
        // Before a start only 3 pieces exist; once the world moves, more are added.
        Assert.Equal("3", this["pieces"]);
        Run("space", "wait 300");
        Assert.True(int.Parse(this["pieces"]) > 6);
    }

    [Fact]
    public void PassesRaiseScoreHeightsAndSpeed()
    {
        Run("play", "space", "wait 120");
        // Score is the rounded distance the Starter object has moved left, minus 6; for example
        // Starter at x = -20 gives 20 - 6 = 14.
        Assert.Equal(Mathf.RoundToInt(-GameObject.Find("Starter").transform.position.x - 6).ToString(), this["score"]);
        // The trailing wait lets one step apply the three passes before speed, platform and
        // backdrop are read.
        Run("pass", "pass", "pass", "wait 1");
        LevelManagement level = Find<LevelManagement>("Levelmanager");
        Assert.Equal(("3", "5.18"), (this["passed"], this["speed"]));
        Assert.Equal(level.ObstacleHight[3] - 1, Number("platform"));
        Assert.Equal(level.BackgroundTarget[3] - 1, Number("backdrop"));
    }

    [Fact]
    public void AHitKillsTheRunnerAndKeepsTheBest()
    {
        Run("play", "space", "wait 120", "hit");
        // A hit stops the world (speed 0.00) and hides both the panel and the banner.
        Assert.Equal(("yes", "0.00", "hidden", "hidden"), (this["dead"], this["speed"], this["panel"], this["banner"]));
        Assert.Equal(this["score"], this["best"]);
        Assert.True(int.Parse(this["best"]) > 0);
        // An empty command advances one step, after which the death animation is playing.
        Run("");
        Assert.Equal("Dead", this["anim"]);
    }

    [Fact]
    public void SpaceOrTapRestartsOnlyASecondAfterDeath()
    {
        // Space 10 steps after the hit does not restart.
        Run("play", "space", "wait 60", "hit", "space", "wait 10");
        Assert.Equal("yes", this["dead"]);
        string best = this["best"];
        // About 70 steps after the hit, space restarts and the best is unchanged.
        Run("wait 60", "space", "wait 10");
        Assert.Equal(("no", "no", best), (this["started"], this["dead"], this["best"]));
        // Tap restarts too once 61 steps have passed since the hit.
        Run("space", "wait 60", "hit", "wait 61", "tap", "wait 10");
        Assert.Equal(("no", "no"), (this["started"], this["dead"]));
    }

    [Fact]
    public void KeysResetTheBestTogglePanelAndQuit()
    {
        // Seeded after the Session constructor has zeroed it, so the menu loads 7.
        PlayerPrefs.SetInt("Highscore", 7);
        Run("play");
        Assert.Equal("7", this["best"]);
        Run("r");
        // The -1 default tells a missing key apart from a stored 0.
        Assert.Equal(("0", 0), (this["best"], PlayerPrefs.GetInt("Highscore", -1)));
        Run("s");
        Assert.Equal("shown", this["panel"]);
        Run("s");
        Assert.Equal("hidden", this["panel"]);
        Run("escape");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void BackgroundScrollsFollowsTheBackdropAndStopsAtDeath()
    {
        Run("play", "wait 30");
        Assert.Equal("0.00", this["bg"]);
        Run("space", "wait 60");
        // About 5 units of travel in 60 steps at the starting speed 5.
        Assert.InRange(Number("bg"), -5.2, -4.8);
        Run("wait 900");
        // Passes are added, up to 30, until the backdrop target leaves -1.00.
        for (int i = 0; i < 30 && this["backdrop"] == "-1.00"; i++)
        {
            Run("pass");
        }
        Run("wait 120");
        // Compared to one decimal place.
        Assert.Equal(Number("backdrop"), GameObject.Find("Background").transform.position.y, 1);
        Run("hit", "wait 1");
        string bg = this["bg"];
        Run("wait 30");
        // The background stops moving once the runner is dead.
        Assert.Equal(bg, this["bg"]);
    }

    [Fact]
    public void CameraFollowsAndZoomsUntilDeath()
    {
        Run("play", "wait 30");
        // Before a start the camera holds zoom 5 and offset 3.
        Assert.Equal(("5.00", "3.00"), (this["zoom"], this["camx"]));
        Run("space", "wait 60");
        Assert.True(Number("zoom") > 5.3 && Number("camx") < 0.5);
        // The offsets grow until they round to the scene's: 3 ahead of the player, 1 below it.
        Run("wait 500");
        Assert.Equal(2.5, Number("camx"), 1);
        Assert.Equal(0.5, GameObject.Find("Main Camera").transform.position.y, 1);
        Run("hit", "wait 1");
        (string, string) view = (this["zoom"], this["camx"]);
        Run("wait 30");
        Assert.Equal(view, (this["zoom"], this["camx"]));
    }

    [Fact]
    public void TheBirdFliesOffOnceTheWorldBringsItClose()
    {
        Run("play", "wait 200");
        Assert.Equal("1", this["birds"]);
        Run("space", "wait 200");
        Assert.Equal("0", this["birds"]);
    }

    [Fact]
    public void TheItemBobs()
    {
        Run("play");
        bool up = false, down = false;
        // Twenty samples, 10 steps apart, must include at least one rise and one fall.
        for (int i = 0; i < 20; i++)
        {
            float y = Number("item");
            Run("wait 10");
            up |= Number("item") > y;
            down |= Number("item") < y;
        }
        Assert.True(up && down);
    }

    [Fact]
    public void TheBannerShowsOnlyWhileARunIsLive()
    {
        Run("play");
        Assert.Equal("hidden", this["banner"]);
        Run("space");
        Assert.Equal("shown", this["banner"]);
        Run("hit");
        Assert.Equal("hidden", this["banner"]);
    }

    [Fact]
    public void HighscoreShowsTheStoredBestHidesIconsAndResets()
    {
        PlayerPrefs.SetInt("Highscore", 9);
        Run("play");
        Highscore highscore = Find<Highscore>("Highscore");
        // The stored 9 shows on the highscore text, and the icons stay shown until the run starts.
        Assert.Equal(("9", "shown"), (highscore.bestscore.text, this["icons"]));
        Run("space");
        Assert.Equal("hidden", this["icons"]);
        Run("r");
        Assert.Equal("0", highscore.bestscore.text);
    }
}
