/*
 * Checks numeric and ordering rules behind play: the speed curve, the pattern of gap and rise
 * pieces and the debug layout, keeping a higher stored best, the floor on the drink level,
 * background wrapping and roll gravity.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Session
{
    [Fact]
    public void SpeedGrowsWithTheSquareOfPassesUntilTheCap()
    {
        Run("play", "space");
        MainBoxManager boxes = Find<MainBoxManager>("Levelmanager");
        Assert.Equal(7f, boxes.getspeed(10));
        for (int i = 0; i < 24; i++)
        {
            Run("pass");
        }
        Run("wait 1");
        // After 24 passes and one step, speed matches getspeed(23) to two decimals.
        Assert.Equal(boxes.getspeed(23), Number("speed"), 2);
    }

    [Fact]
    public void GapsAndRisesComeInTheirOrder()
    {
        Run("play", "space", "wait 1500");
        LevelManagement level = Find<LevelManagement>("Levelmanager");
        List<string> names = level.obstaclesInScene.Select(piece => piece.name.Replace("(Clone)", "")).ToList();
        int gaps = 0, rises = 0;
        // Stopping 4 before the end keeps the i + 4 lookup in range.
        for (int i = 3; i < names.Count - 4; i++)
        {
            if (names[i] == "GapStart")
            {
                gaps++;
                // With a crane the pattern is GapStart, Empty, Crane, Empty, GapEnd; for example
                // GapStart at 10 with Crane at 12 puts GapEnd at 14, and without a crane at 12.
                int end = names[i + 2] == "Crane" ? i + 4 : i + 2;
                Assert.Equal("Empty", names[i + 1]);
                Assert.Equal("GapEnd", names[end]);
                Assert.True(end == i + 2 || names[i + 3] == "Empty");
            }
            if (names[i].StartsWith("UpStart"))
            {
                rises++;
                Assert.Equal("Up", names[i + 1]);
                Assert.Equal(3, level.ObstacleTypes[i + 1]);
                // A rise stores its height as the rounded y plus 2, so y = 1.0 gives 3.
                Assert.Equal(Mathf.RoundToInt(level.obstaclesInScene[i + 1].transform.position.y) + 2, level.ObstacleHight[i + 1]);
            }
        }
        Assert.True(gaps > 0 && rises > 0);

        int count = names.Count;
        // From here on, debug mode adds only Flat A pieces, each 6 units right of the one before
        // and at its height.
        level.debug = true;
        Run("wait 900");
        for (int i = count; i < level.obstaclesInScene.Count; i++)
        {
            GameObject piece = level.obstaclesInScene[i], before = level.obstaclesInScene[i - 1];
            Assert.Equal("Flat A(Clone)", piece.name);
            Assert.Equal(before.transform.position.x + 6, piece.transform.position.x, 2);
            Assert.Equal(before.transform.position.y, piece.transform.position.y);
        }
        Assert.True(level.obstaclesInScene.Count > count);
    }

    [Fact]
    public void ALowerScoreKeepsTheBest()
    {
        PlayerPrefs.SetInt("Highscore", 1000);
        Run("play", "space", "wait 60", "hit");
        Assert.Equal(("yes", "1000", 1000), (this["dead"], this["best"], PlayerPrefs.GetInt("Highscore", 0)));
    }

    [Fact]
    public void BreadNeverTakesTheLevelBelowZero()
    {
        Run("play", "bread", "bread", "d", "d");
        // Two beers also read 0.40, so the two d presses start from level zero even after two
        // breads.
        Assert.Equal("0.40", this["fisheye"]);
    }

    [Fact]
    public void ABackgroundLayerJumpsTwoWidthsRightPastItsWidth()
    {
        Run("play", "space");
        float before;
        do
        {
            before = Number("bg");
            Run("");
        }
        while (Number("bg") < before);
        Assert.True(before > -38 && before < -37.9);
        // The wrap adds 76, two widths of 38, after one step of 5/60; for example -37.95 becomes
        // about 37.97.
        Assert.Equal(before - 5f / 60 + 76, Number("bg"), 1);
    }

    [Fact]
    public void ARollInTheAirDropsFastUntilLanding()
    {
        Run("play", "space", "leave", "down");
        // A roll in the air sets gravity to 10.00; landing restores 3.00.
        Assert.Equal(("Check", "10.00"), (this["anim"], this["gravity"]));
        Run("land");
        Assert.Equal(("-", "3.00", "yes"), (this["anim"], this["gravity"], this["grounded"]));
    }
}
