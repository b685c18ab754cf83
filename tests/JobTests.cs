using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void StartOpensTheMainMenu()
    {
        Fresh.World();
        Assert.Equal(GameState.MainMenu, Fresh.Manager<GameManager>("GameManager").gameState);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(World.errors);
    }
}
