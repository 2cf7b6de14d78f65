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
        Assert.Equal("no", this["started"]);
        Assert.Equal("-6", this["score"]);
        Run(start);
        Assert.Equal(("yes", "5.00", "hidden", "hidden", "shown"), (this["started"], this["speed"], this["menu"], this["icons"], this["panel"]));
        Run("wait 60");
        Assert.True(int.Parse(this["score"]) > -6);
    }
}
