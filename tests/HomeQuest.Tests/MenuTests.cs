using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsThePlayScreenAfterTheTransition()
    {
        Game.Run("start");
        Assert.True(Scene.Menu.buttonClick.isPlaying);
        Assert.True(Scene.Player.Transitions.activeSelf);
        Assert.True(PLmove.NOworldACTION);
        Game.Then("110");
        Assert.True(Scene.Menu.UIplay.activeSelf);
        Assert.False(Scene.Menu.mainMenu.activeSelf);
        Assert.False(PLmove.Paused);
        Assert.False(PLmove.NOworldACTION);
        Assert.False(Scene.Player.Transitions.activeSelf);
    }
}
