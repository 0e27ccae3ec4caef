/*
 * Tests the sliding puzzle in its word, classic and demo modes, along with pause, replay, hints
 * and how markers and labels change with level. Board.LaySolved places the tiles solved with the
 * gap at the bottom right, so one or two taps on a tile next to the gap finish a game. Tiles are
 * named "row-col" by their solved place, and Board.Row reads a board row back as those names.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    [Fact]
    public void AWordPuzzleAtTheSavedLevelIsWonAndPromotes()
    {
        string folder = Play.NewFolder();
        // The first start sets the data path; Static.dat is then written so that the second start
        // loads it.
        Play.Start(folder);
        string[] earlier = new string[20];
        earlier[5] = "777";
        File.WriteAllLines(Application.persistentDataPath + "/Static.dat", earlier);
        Scene scene = Play.Start(folder);
        scene.Run("press play");
        MainGame mg = scene.MG;
        Assert.Equal("1", mg.getLvl.text);
        for (int i = 0; i < 4; i++) Assert.Equal(i + 1 + " " + scene.MS.slova[i], scene.MS.PointNumber[i].text);
        // Sprite names are a letter followed by a digit; at level 1, row 0 ends in 1 and row 1
        // ends in 4.
        Assert.Equal(scene.MS.slova[0][0] + "1", mg.go[0].image.sprite.name);
        Assert.Equal(scene.MS.slova[1][0] + "4", mg.go[4].image.sprite.name);
        // Exactly one of the 16 cells is empty.
        Assert.Single(Enumerable.Range(0, 16), i => mg.Boxs[i / 4, i % 4] == null);

        Board.LaySolved(mg);
        float speed = mg.AnimSpeed;
        mg.AnimSpeed = 500;
        // After these two taps only 3-2 has moved into the gap, and go[14] sits at the column-3,
        // row-3 cell coordinates (220, -220).
        scene.Run("tile 3-2");
        scene.Run("tile 3-1");
        Assert.Equal("3-0 3-1 . 3-2", Board.Row(mg, 3));
        Assert.Equal(new Vector3(220, -220), mg.go[14].transform.localPosition);
        mg.AnimSpeed = speed;
        // Tile 0-0 is not next to the gap, so the row stays the same; the next tap on 3-2 moves it
        // back and solves the board.
        scene.Run("tile 0-0");
        Assert.Equal("0-0 0-1 0-2 0-3", Board.Row(mg, 0));
        scene.Run("tile 3-2");

        Assert.True(mg.FinishPanel.activeSelf);
        Assert.False(mg.GamePanel.activeSelf);
        Assert.Equal("solved", mg.point[3].sprite.name);
        // Level 1 scores 6000, which is also the total on a fresh folder, and the level rises to
        // 2.
        Assert.Equal("New Level 2\nCurrent score: 6000\nTotal score: 6000\n", mg.FinishText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(PlayerPrefs.GetFloat("bestTime") > 0);
        string[] saved = File.ReadAllLines(Application.persistentDataPath + "/Static.dat");
        Assert.Equal(new[] { "6000", "777" }, new[] { saved[1], saved[5] });
    }

    [Fact]
    public void RowMarkersAndHintLabelsHideByLevelWithoutTheLightHint()
    {
        Scene scene = Play.Start();
        PlayerPrefs.SetInt("Level", 2);
        scene.Run("press play");
        // At level 2 only the first two row markers are shown.
        Assert.Equal(new[] { true, true, false, false }, scene.MG.point.Select(p => p.gameObject.activeSelf));
        Assert.Equal("3 " + scene.MS.slova[2], scene.MS.PointNumber[1].text);
        PlayerPrefs.SetInt("LightHelp", 1);
        PlayerPrefs.SetInt("Level", 4);
        scene.Run("press pause");
        scene.Run("press replay");
        // With the light hint on, level 4 shows every marker, and the fourth label has two spaces
        // instead of a number.
        Assert.All(scene.MG.point, p => Assert.True(p.gameObject.activeSelf));
        Assert.Equal("  " + scene.MS.slova[1], scene.MS.PointNumber[3].text);
        // The digit after the first letter of each row's first tile: rows 0 and 2 use 3 and 4, and
        // rows 1 and 3 share either 1 or 2.
        string[] colours = new[] { 0, 4, 8, 12 }.Select(i => scene.MG.go[i].image.sprite.name.Substring(1)).ToArray();
        Assert.Equal("3", colours[0]);
        Assert.Equal("4", colours[2]);
        Assert.Equal(colours[1], colours[3]);
        Assert.Contains(colours[1], new[] { "1", "2" });

        PlayerPrefs.SetInt("Level", 7);
        scene.Run("press pause");
        scene.Run("press replay");
        string[] w = scene.MS.slova;
        // At level 7 the labels list the words in reverse, and only the last one is numbered.
        Assert.Equal(new[] { w[3], w[2], w[1], "1 " + w[0] }, scene.MS.PointNumber.Select(t => t.text));
        // The four words have 15 letters in total, one per tile; for each of 100 starts, the first
        // 15 tiles carry those letters in word order.
        for (int row = 0; row < 100; row++)
        {
            scene.MG.StartGame(new[] { 1, row });
            Assert.Equal(string.Concat(scene.MS.slova), string.Concat(scene.MG.go.Take(15).Select(b => b.image.sprite.name[0])));
        }
    }

    [Fact]
    public void ASwipeSlidesTheOneTileBesideTheGapFromItsSide()
    {
        Scene scene = Play.Start();
        scene.Run("press play");
        Board.LaySolved(scene.MG);
        scene.Run("tap");
        // Nothing lies right of or below the bottom-right gap, so swiping left and then up changes
        // nothing.
        scene.Run("swipe left");
        scene.Run("swipe up");
        Assert.Equal("3-0 3-1 3-2 .", Board.Row(scene.MG, 3));
        // A swipe slides the tile on the opposite side of the gap in the swipe's direction, so
        // three right swipes move the gap to column 0.
        for (int i = 0; i < 3; i++) scene.Run("swipe right");
        Assert.Equal(". 3-0 3-1 3-2", Board.Row(scene.MG, 3));
        scene.Run("swipe left");
        Assert.Equal("3-0 . 3-1 3-2", Board.Row(scene.MG, 3));
        // Swiping down pulls 2-1 from above into the gap at row 3, column 1; swiping up pushes it
        // back.
        scene.Run("swipe down");
        Assert.Equal("2-0 . 2-2 2-3", Board.Row(scene.MG, 2));
        scene.Run("swipe up");
        Assert.Equal("2-0 2-1 2-2 2-3", Board.Row(scene.MG, 2));
        Assert.Equal("3-0 . 3-1 3-2", Board.Row(scene.MG, 3));
    }

    [Fact]
    public void TheClassicPuzzleShowsNumbersAndTheBestTimeAndIsWon()
    {
        Scene scene = Play.Start();
        // 3725 seconds is 1 h 2 min 5 s, shown as 01:02:05.
        PlayerPrefs.SetFloat("bestTime", 3725);
        scene.Run("press classic");
        Assert.Equal(Enumerable.Range(1, 15).Select(i => i.ToString()), scene.MG.go.Take(15).Select(b => b.image.sprite.name));
        Assert.Equal(new[] { "Best time:", "01:02:05" }, new[] { scene.MS.PointNumber[0].text, scene.MS.PointNumber[1].text });
        Assert.False(scene.MG.CoinsIcon.activeSelf || scene.MG.BTNHint.activeSelf);
        Board.LaySolved(scene.MG);
        // 2-3 moves down into the gap and back, so the under-a-second time replaces the stored
        // 3725.
        scene.Run("tile 2-3");
        scene.Run("tile 2-3");
        Assert.True(scene.MG.FinishPanel.activeSelf);
        Assert.True(PlayerPrefs.GetFloat("bestTime") < 1);
    }

    [Fact]
    public void TheDemoPlaysItselfToTheWin()
    {
        Scene scene = Play.Start();
        scene.Run("press demo");
        Assert.Equal(new[] { "GOES", "WELL", "WITH", "JOY" }, scene.MS.slova);
        scene.Run("wait 5");
        Assert.True(scene.MG.FinishPanel.activeSelf);
        Assert.StartsWith("You Win!", scene.MG.FinishText.text);
        for (int i = 0; i < 15; i++) Assert.Equal(i / 4 + "-" + i % 4, scene.MG.Boxs[i / 4, i % 4].name);
    }

    [Fact]
    public void PauseStopsTheClockAndReplayAndMenuWorkOnlyWhilePaused()
    {
        Scene scene = Play.Start();
        scene.Run("press play");
        scene.Run("tap");
        scene.Run("wait 2");
        scene.Run("press pause");
        // Paused, the timer text stays the same while a tile tap still moves the tile.
        string paused = scene.MG.timer_p.text;
        Board.LaySolved(scene.MG);
        scene.Run("tile 3-2");
        Assert.Equal("3-0 3-1 3-2 .", Board.Row(scene.MG, 3));
        scene.Run("wait 3");
        Assert.Equal(paused, scene.MG.timer_p.text);
        scene.Run("press pause");
        scene.Run("wait 2");
        Assert.NotEqual(paused, scene.MG.timer_p.text);
        // Menu has no effect unless the game is paused, and replay resets the score to 0.
        scene.Run("press menu");
        Assert.True(scene.MG.GamePanel.activeSelf);
        scene.Run("press pause");
        scene.Run("press replay");
        Assert.Equal("0", scene.MG.Score_T.text);
        scene.Run("press pause");
        scene.Run("press menu");
        Assert.True(scene.MG.MainMenu.activeSelf && !scene.MG.GamePanel.activeSelf);

        scene.Run("press play");
        Board.LaySolved(scene.MG);
        scene.Run("tile 3-2");
        scene.Run("tile 3-2");
        // Next starts a new game from the finish panel; menu from the finish panel shows the
        // stored total score in statistics.
        scene.Run("press next");
        Assert.True(scene.MG.GamePanel.activeSelf && !scene.MG.FinishPanel.activeSelf);
        Board.LaySolved(scene.MG);
        scene.Run("tile 3-2");
        scene.Run("tile 3-2");
        scene.Run("press menu");
        Assert.True(scene.MG.MainMenu.activeSelf && !scene.MG.FinishPanel.activeSelf);
        Assert.Equal(PlayerPrefs.GetInt("Tscore").ToString(), scene.MG.ScoreStat.text);
    }

    [Fact]
    public void AHintShowsTheRowMarkersFor100CoinsAndCostsNothingWithFewer()
    {
        Scene scene = Play.Start();
        // Level 3 hides all markers by default; 99 coins is below the 100 a hint costs, so nothing
        // changes.
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("Coints", 99);
        scene.Run("press play");
        scene.Run("press hint");
        Assert.All(scene.MG.point, p => Assert.False(p.gameObject.activeSelf));
        Assert.Equal(99, PlayerPrefs.GetInt("Coints"));
        PlayerPrefs.SetInt("Coints", 150);
        // With 150 coins, the hint shows all markers and leaves 150 - 100 = 50.
        scene.Run("press hint");
        Assert.All(scene.MG.point, p => Assert.True(p.gameObject.activeSelf));
        Assert.Equal("50", scene.MG.coinsInGame.text);
        Assert.Equal(50, PlayerPrefs.GetInt("Coints"));
    }
}
