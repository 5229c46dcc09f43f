/*
 * Plays the game through Game.Key as typed input would and compares the whole screen line after
 * each key sequence. Before each test the constructor wipes static state that outlives a scene,
 * the object list, the time scale and the score total, and then builds the title again.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays from the title, as a player starting the game does: time running, no points.
public class GameTests
{
    public GameTests()
    {
        Engine.scene.Clear();
        Time.timeScale = 1;
        // total_score is static, so it outlives the scene list cleared above.
        GameManager.total_score = 0;
        Game.Start();
    }

    static string Keys(string keys)
    {
        var screen = "";
        foreach (var key in keys) screen = Game.Key(key);
        return screen;
    }

    [Fact]
    public void PlayLoadsLevel1WhileTheTitleMusicPlaysOn()
    {
        Assert.Equal("Level1 | Points:0 | 0/12 | Level 1 | cell 1,3 | playing: music, background music", Keys("c"));
    }

    [Fact]
    public void AStepScoresAndMovesOneCellButNotIntoAWall()
    {
        Assert.Equal("Level1 | Points:1 | 1/12 | Level 1 | cell 2,3 | playing: music, moving, background music", Keys("cd"));
        // The cell above, 2,4, is wall, so w leaves the screen unchanged.
        Assert.Equal("Level1 | Points:1 | 1/12 | Level 1 | cell 2,3 | playing: music, moving, background music", Keys("w"));
    }

    [Fact]
    public void SteppingBackOntoTheMeltedIceIsGameOver()
    {
        Assert.Equal("Level1 | Points:2 | 2/12 | Game Over | Level 1 | cell 1,3 | playing: music, moving, death", Keys("cda"));
        Assert.Equal(0, Time.timeScale);
        // With timeScale 0 every later frame gets deltaTime 0, and the next key leaves the game
        // lost.
        Assert.StartsWith("Level1 | Points:2 | 2/12 | Game Over", Keys("d"));
    }

    [Fact]
    public void RestartPlaysTheLevelAgainFromNoPoints()
    {
        Keys("cda");
        Assert.Equal("Level1 | Points:0 | 0/12 | Level 1 | cell 1,3 | playing: music, background music", Keys("r"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Level1 | Points:1 | 1/12 | Level 1 | cell 2,3 | playing: music, moving, background music", Keys("d"));
    }

    [Fact]
    public void ThePortalsLeadToLevel2AndThenToTheWin()
    {
        // Three d, then s, three d, s and four d follow the three ice rows to the portal at cell
        // 11,1.
        Keys("cdddsdddsdddd");
        Assert.Equal(12, Object.FindObjectsOfType<GameManager>()[0].keeping_points());
        // The new level appears after one more key; points carry on from 12 while the counter
        // restarts.
        Assert.StartsWith("Level2 | Points:13 | 1/19 |", Keys("d"));
        // 31 is the 12 Level 1 points plus all 19 Level 2 cells, ending on the portal at cell
        // 17,1.
        Assert.Equal("Level2 | Points:31 | 19/19 | You win! | Level 2 | cell 17,1 | playing: music, moving", Keys("dddsddddsddddsdddd"));
        Assert.Equal(0, Time.timeScale);
    }
}
