/*
 * Tests the main menu, settings, statistics, ads and exit by starting scenes through Play.Start
 * and feeding them text commands with Run. They check on-screen labels, PlayerPrefs keys and
 * console lines, since ads are reported there as "ad:" and "interstitial" messages. Tests that
 * pass the same folder to two starts check what survives between launches. Console output is
 * redirected before the scene starts so that messages printed during start-up are captured too.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchShowsTheMenuAndASecondStartKeepsWhatTheFirstSaved()
    {
        StringWriter output = new StringWriter();
        // Redirect before Play.Start, or the banner line printed while the scene starts would be
        // missed.
        Console.SetOut(output);
        string folder = Play.NewFolder();
        Scene first = Play.Start(folder);
        // An empty data folder gives these defaults: nickname Player, level 1, score 0, rank
        // NOVICE, 0 coins and a zero best time.
        Assert.Equal(new[] { "Player", "1", "0", "NOVICE", "0", "00:00:00" },
            new[] { first.MG.InputNic.text, first.MG.LevelStat.text, first.MG.ScoreStat.text, first.MG.RangTitle.text, first.MG.MainCoins.text, first.MG.BestTime.text });
        Assert.Contains("ad: banner shown at Bottom", output.ToString());
        Assert.True(first.MS.soundbox.activeSelf);
        // Typing the nickname alone is not enough: pressing nick is what stores it, and pressing
        // sound in settings turns sound off.
        first.Run("type nick Anna");
        first.Run("press nick");
        first.Run("press settings");
        first.Run("press sound");

        // Reusing the folder makes this start read what the first one saved.
        Scene second = Play.Start(folder);
        Assert.Equal("Anna", second.MG.InputNic.text);
        Assert.False(second.MS.soundbox.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void ABuyerWithoutAdsGetsNoBannerButTheFilledMenu()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        string folder = Play.NewFolder();
        // AdAIp(5) on the first start is the purchase that the second start in the same folder
        // must honour.
        Play.Start(folder).MS.AdAIp(5);
        // Clearing the buffer drops the first start's messages, so only the second start's lines
        // are checked.
        output.GetStringBuilder().Clear();
        Scene scene = Play.Start(folder);
        Assert.DoesNotContain("ad:", output.ToString());
        Assert.Equal(new[] { "Player", "1", "NOVICE" }, new[] { scene.MG.InputNic.text, scene.MG.LevelStat.text, scene.MG.RangTitle.text });
    }

    [Fact]
    public void InterstitialsShowAtMostOnceAMinuteAfterTheFirst()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Scene scene = Play.Start();
        scene.Run("press stats");
        // Splitting on n occurrences gives n+1 parts, so dropping the first part leaves exactly
        // one entry when the first stats press showed one interstitial.
        Assert.Single(output.ToString().Split("interstitial")[1..]);
        scene.Run("wait 60");
        scene.Run("press stats");
        // After 60 seconds the next press shows a second one, so the split gives 3 parts and the
        // count is 2.
        Assert.Equal(2, output.ToString().Split("interstitial").Length - 1);
    }

    [Fact]
    public void StatisticsStepThroughTheSavedPerLevelScores()
    {
        Scene scene = Play.Start();
        // Line i of Static.dat holds the score for level i; WriteAllLines writes the null entries
        // as empty lines.
        string[] scores = new string[20];
        scores[2] = "450";
        scores[16] = "9000";
        File.WriteAllLines(Application.persistentDataPath + "/Static.dat", scores);
        scene.Run("press stats");
        // Level 1 is the lower bound, so pressing level- there keeps 1.
        scene.Run("press level-");
        Assert.Equal("1", scene.MG.LevelStat.text);
        scene.Run("press level+");
        Assert.Equal(new[] { "2", "450" }, new[] { scene.MG.LevelStat.text, scene.MG.ScoreStat.text });
        // Twenty presses stop at level 16, which is the upper bound, showing scores[16].
        for (int i = 0; i < 20; i++) scene.Run("press level+");
        Assert.Equal(new[] { "16", "9000" }, new[] { scene.MG.LevelStat.text, scene.MG.ScoreStat.text });
    }

    [Fact]
    public void SoundTogglesAndGatedSettingsOpenThePurchasePanelWithoutAPurchase()
    {
        Scene scene = Play.Start();
        scene.Run("press settings");
        Assert.Equal(new[] { "1", "SOUND ON", "HINT LIGHT OFF", "HINT NUMBER OFF" },
            new[] { scene.MS.LvlChCur.text, scene.MS.SoubdBtn.text, scene.MS.BtnLight.text, scene.MS.BtnNumber.text });
        scene.Run("press sound");
        Assert.Equal("SOUND OFF", scene.MS.SoubdBtn.text);
        Assert.False(scene.MS.soundbox.activeSelf);
        scene.Run("press sound");
        Assert.True(scene.MS.soundbox.activeSelf);
        // Each gated button swaps the settings panel for the purchase panel; close returns to
        // settings before the next button is tried.
        foreach (string gated in new[] { "light", "number", "level+", "pixel" })
        {
            scene.Run("press " + gated);
            Assert.True(scene.MG.InAppPanel.activeSelf);
            Assert.False(scene.MG.SettingsPanel.activeSelf);
            scene.Run("press close");
        }
        // Nothing was bought, so neither hint was stored, Level is still 1 and Skin was never
        // written.
        Assert.Equal(new[] { 0, 0, 1 }, new[] { PlayerPrefs.GetInt("LightHelp"), PlayerPrefs.GetInt("Number"), PlayerPrefs.GetInt("Level") });
        Assert.False(PlayerPrefs.HasKey("Skin"));
    }

    [Fact]
    public void APurchaseUnlocksOnlyTheSettingsItPays()
    {
        Scene scene = Play.Start();
        // AdAIp(1) unlocks both hints but not the level choice, which still opens the purchase
        // panel.
        scene.MS.AdAIp(1);
        scene.Run("press settings");
        scene.Run("press light");
        scene.Run("press number");
        Assert.Equal(new[] { "HINT LIGHT ON", "HINT NUMBER ON" }, new[] { scene.MS.BtnLight.text, scene.MS.BtnNumber.text });
        scene.Run("press level+");
        Assert.True(scene.MG.InAppPanel.activeSelf);

        scene.MS.AdAIp(2);
        scene.Run("press close");
        scene.Run("press level+");
        // Two steps down from 2 stop at 1, the same lower bound as in statistics.
        scene.Run("press level-");
        scene.Run("press level-");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        scene.Run("press level+");
        Assert.Equal("2", scene.MS.LvlChCur.text);
        scene.Run("press stone");
        Assert.True(scene.MG.InAppPanel.activeSelf);

        // Only AdAIp(5) unlocks the stone skin, which is stored as Skin 2.
        scene.MS.AdAIp(5);
        scene.Run("press close");
        scene.Run("press stone");
        Assert.Equal(2, PlayerPrefs.GetInt("Skin"));
        Assert.False(scene.MG.InAppPanel.activeSelf);
    }

    [Fact]
    public void ScrollingMovesTheBarByAStepWithinZeroAndOne()
    {
        Scene scene = Play.Start();
        // Each press moves the bar by 0.25 and the value is clamped: six presses down reach 1.5
        // before clamping to 1, and five presses up from 1 reach -0.25 before clamping to 0.
        scene.Run("press scroll-down");
        Assert.Equal(0.25f, scene.Bar.Bar.value);
        for (int i = 0; i < 5; i++) scene.Run("press scroll-down");
        Assert.Equal(1f, scene.Bar.Bar.value);
        for (int i = 0; i < 5; i++) scene.Run("press scroll-up");
        Assert.Equal(0f, scene.Bar.Bar.value);
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        // Exit ends the whole process, so it runs in a process of its own rather than in this
        // test.
        using (var start = Play.Process(Play.NewFolder()))
        {
            start.StandardInput.WriteLine("press exit");
            start.StandardInput.WriteLine("press stats");
            Assert.True(start.WaitForExit(30000));
            Assert.Equal(0, start.ExitCode);
            // Commands are echoed with a "> " prefix, so the absence of the echo shows that input
            // after exit was never read.
            Assert.DoesNotContain("> press stats", start.StandardOutput.ReadToEnd());
        }
    }
}
