/*
 * Plays the game through scripted command lists and checks the text screens that come back.
 * screens[k] is read as the state after the k-th command, and screens[0] as the launch screen.
 * Example.Line picks one labelled line from a screen, and Example.Pillar picks a pillar height.
 * RunIn keeps a folder between runs so that saved files carry over.
 */
using System.IO;
using Xunit;

public class GameTests
{
    [Fact]
    public void PlayOpensSelectAndBackReturnsToLobby()
    {
        // Select opens over the lobby, hiding the logo and showing sound as hidden; back removes
        // it again.
        var screens = Example.Run("click play", "click back");
        Assert.Equal("Lobby Select", Example.Line(screens[1], "scenes"));
        Assert.Equal("logo_hide", Example.Line(screens[1], "logo"));
        Assert.Equal("on (hidden)", Example.Line(screens[1], "sound"));
        Assert.Equal("Lobby", Example.Line(screens[2], "scenes"));
        Assert.Equal("on", Example.Line(screens[2], "sound"));
    }

    [Fact]
    public void LevelStartsAtItsLimitsWithTheRightFallingBackToTheLeft()
    {
        // Level 1 is screens[2] and level 2 is screens[5]. Click left in the lobby changes the
        // mode, so level 1 reopened as screens[9] starts with pillars near -4 and the ball at
        // -2.70, instead of pillars near 3 and the ball at 4.30.
        var screens = Example.Run("click play", "click level 1", "click reload", "click play", "click level 2",
            "click reload", "click left", "click play", "click level 1");
        Assert.Equal("Lobby Game", Example.Line(screens[2], "scenes"));
        Assert.Contains("Score=0 Best=0", screens[2]);
        Assert.InRange(Example.Pillar(screens[2], "LeftPillar"), 2.7f, 3.3f);
        Assert.InRange(Example.Pillar(screens[2], "RightPillar"), 2.7f, 3.3f);
        Assert.Equal("0.00 4.30", Example.Line(screens[2], "ball"));
        Assert.Equal("Lobby", Example.Line(screens[3], "scenes"));
        Assert.InRange(Example.Pillar(screens[5], "RightPillar"), 1.7f, 2.3f);
        Assert.InRange(Example.Pillar(screens[9], "LeftPillar"), -4.3f, -3.7f);
        Assert.InRange(Example.Pillar(screens[9], "RightPillar"), -4.3f, -3.7f);
        Assert.Equal("0.00 -2.70", Example.Line(screens[9], "ball"));
    }

    [Fact]
    public void TouchMovesThePillarOfThatHalfWhileHeld()
    {
        // A touch at x 100 lowers the left pillar from about 3 to 1, and one at x 600 lowers the
        // right pillar, so x picks the half; after a one-second wait the left pillar is back near
        // 3.
        var screens = Example.Run("click play", "click level 1", "touch 100 600 2", "wait 1", "touch 600 600 2");
        Assert.InRange(Example.Pillar(screens[3], "LeftPillar"), 0.7f, 1.3f);
        Assert.InRange(Example.Pillar(screens[3], "RightPillar"), 2.7f, 3.3f);
        Assert.InRange(Example.Pillar(screens[4], "LeftPillar"), 2.7f, 3.3f);
        Assert.InRange(Example.Pillar(screens[5], "RightPillar"), 0.7f, 1.3f);
    }

    [Fact]
    public void ItemsScoreOnceAndUnlockOthersByIdx()
    {
        // Item2 gives nothing at score 0, Item1 scores and plays star1, a repeated Item1 adds
        // nothing, and then Item2 counts.
        var screens = Example.Run("click play", "click level 1", "hit Item2", "hit Item1", "hit Item1", "hit Item2");
        Assert.Contains("Score=0", screens[3]);
        Assert.Contains("Score=1", screens[4]);
        Assert.Equal("star1", Example.Line(screens[4], "played"));
        Assert.Contains("Score=1", screens[5]);
        Assert.Contains("Score=2", screens[6]);
    }

    [Fact]
    public void ClearShowsResultSavesAndCountsProgressOnce()
    {
        var folder = Example.NewFolder();
        // Three items clear level 1 (screens[5]); clearing it again leaves the lobby at 1/60,
        // while the save counts both finishes.
        var screens = Example.RunIn(folder, "click play", "click level 1", "hit Item1", "hit Item2", "hit Item3", "click home",
            "click play", "click level 1", "hit Item1", "hit Item2", "hit Item3", "click home");
        Assert.Equal("Lobby Game Result", Example.Line(screens[5], "scenes"));
        Assert.Contains("Cleared=CLEARED ResultScore=3 ResultBest=3", screens[5]);
        Assert.Equal("CLASSIC=1/60", Example.Line(screens[6], "texts"));
        Assert.Equal("CLASSIC=1/60", Example.Line(screens[12], "texts"));
        var saved = File.ReadAllText(Path.Combine(folder, "save", "savedData.sav"));
        Assert.Contains("\"bestScore\": 3", saved);
        Assert.Contains("\"playFinishCount\": 2", saved);
    }

    [Fact]
    public void ObstacleOrFallingEndsTheGameAndBestNeverFalls()
    {
        // Retry restarts at 0 with best 1, and dropping the ball to y -10 fails again without
        // lowering the best.
        var screens = Example.Run("click play", "click level 1", "hit Item1", "hit Obstacle", "click retry", "ball 0 -10");
        Assert.Contains("Failed=FAILED ResultScore=1 ResultBest=1", screens[4]);
        Assert.Equal("over", Example.Line(screens[4], "played"));
        Assert.Equal("Lobby Game", Example.Line(screens[5], "scenes"));
        Assert.Contains("Score=0 Best=1", screens[5]);
        Assert.Contains("Failed=FAILED ResultScore=0 ResultBest=1", screens[6]);
    }

    [Fact]
    public void ResultLeadsToSelectAndReloadToLobby()
    {
        var screens = Example.Run("click play", "click level 1", "ball 0 -10", "click levels", "click level 2", "click reload");
        Assert.Equal("Lobby Select", Example.Line(screens[4], "scenes"));
        Assert.Equal("Lobby Game", Example.Line(screens[5], "scenes"));
        Assert.InRange(Example.Pillar(screens[5], "RightPillar"), 1.7f, 2.3f);
        Assert.Equal("Lobby", Example.Line(screens[6], "scenes"));
        Assert.Equal("bgm2", Example.Line(screens[6], "played"));
    }

    [Fact]
    public void TutorialGuideShowsUntilATouchIsHeldOnce()
    {
        var folder = Example.NewFolder();
        // The guide dismissed by the first run's touch stays hidden in the second run, which
        // shares the folder.
        var screens = Example.RunIn(folder, "click play", "click level 1", "touch 100 600", "ball 0 -10");
        Assert.Contains("Guide=", screens[2]);
        Assert.DoesNotContain("Guide=", screens[3]);
        var next = Example.RunIn(folder, "click play", "click level 1");
        Assert.Equal("Lobby Game", Example.Line(next[2], "scenes"));
        Assert.DoesNotContain("Guide=", next[2]);
    }
}
