/*
 * Checks the lobby at launch and under its buttons: execution counting in the save file, the mode
 * arrows, the sound toggle kept in its own settings file, removal of finished click sounds, and
 * the swaying lobby pillars.
 */
using System.IO;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void LaunchOpensLobbyAndCountsExecutions()
    {
        var folder = Example.NewFolder();
        var screen = Example.RunIn(folder)[0];
        Assert.Equal("Lobby", Example.Line(screen, "scenes"));
        Assert.Contains("CLASSIC=0/60", screen);
        Assert.Equal("bgm2 1", Example.Line(screen, "bgm"));
        var first = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(folder, "save", "savedData.sav")));
        Assert.Equal(1, (int)first["executionCount"]);

        // A second launch in the same folder raises executionCount to 2 and keeps the same
        // clientID.
        Example.RunIn(folder);
        var second = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(folder, "save", "savedData.sav")));
        Assert.Equal(2, (int)second["executionCount"]);
        Assert.Equal((long)first["clientID"], (long)second["clientID"]);
    }

    [Fact]
    public void ModeArrowsWrapBothWays()
    {
        // The three modes form a ring: right goes CLASSIC, MOVE, MODE3 and back to CLASSIC, and
        // left from CLASSIC wraps to MODE3; every press plays ui_click.
        var screens = Example.Run("click right", "click right", "click right", "click left");
        Assert.Contains("texts: MOVE=0/60", screens[1]);
        Assert.Contains("texts: MODE3=0/60", screens[2]);
        Assert.Contains("texts: CLASSIC=0/60", screens[3]);
        Assert.Contains("texts: MODE3=0/60", screens[4]);
        for (int i = 1; i < 5; i++) Assert.Equal("ui_click", Example.Line(screens[i], "played"));
    }

    [Fact]
    public void SoundButtonSavesAndIsAppliedAtLaunch()
    {
        var folder = Example.NewFolder();
        var off = Example.RunIn(folder, "click soundOn")[1];
        Assert.Equal("off", Example.Line(off, "sound"));
        Assert.Equal("bgm2 0", Example.Line(off, "bgm"));
        Assert.True(File.Exists(Path.Combine(folder, "save", "soundSettings.cfg")));

        // The second launch reads the saved off state, so no music starts. While sound is off,
        // soundOn changes nothing and plays nothing. soundOff turns sound on, starts bgm2, plays
        // the click and saves bgmActive true.
        var screens = Example.RunIn(folder, "click soundOn", "click soundOff");
        Assert.Equal("off", Example.Line(screens[0], "sound"));
        Assert.Equal("none", Example.Line(screens[0], "bgm"));
        Assert.Equal("off", Example.Line(screens[1], "sound"));
        Assert.Equal("", Example.Line(screens[1], "played"));
        Assert.Equal("on", Example.Line(screens[2], "sound"));
        Assert.Equal("bgm2 1", Example.Line(screens[2], "bgm"));
        Assert.Equal("bgm2 ui_click", Example.Line(screens[2], "played"));
        Assert.Contains("\"bgmActive\": true", File.ReadAllText(Path.Combine(folder, "save", "soundSettings.cfg")));
    }

    [Fact]
    public void FinishedClickIsSwept()
    {
        // The click has played, and no sfx object is left behind once it has finished.
        var screen = Example.Run("click left")[1];
        Assert.Equal("ui_click", Example.Line(screen, "played"));
        Assert.Equal("0", Example.Line(screen, "sfx objects"));
    }

    [Fact]
    public void LobbyPillarsSwayAtTheirLimits()
    {
        // The two waits give screens 0 to 2, half a second apart; the pillar stays within -4.31 to
        // -3.79 on each, yet moves between the first two.
        var screens = Example.Run("wait 0.5", "wait 0.5");
        foreach (var s in screens)
        {
            Assert.InRange(Example.Pillar(s, "LobbyLeftPillar"), -4.31f, -3.79f);
        }
        Assert.NotEqual(Example.Pillar(screens[0], "LobbyLeftPillar"), Example.Pillar(screens[1], "LobbyLeftPillar"));
    }
}
