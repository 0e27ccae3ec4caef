/*
 * Tests the word builder, where letters are dragged from a tray into grid slots g0 to g15 and each
 * four-slot row is checked against the bank's word lists. Deal reads the private FourWords field
 * by reflection and replays until every dealt word is in the bank, so placing a dealt word is sure
 * to count as solved. Rows are scored as they are filled, and the round ends once when the grid is
 * full or the time runs out.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WordBuilderTests
{
    static bool InBank(Scene scene, string word)
    {
        // wordbank2 is indexed by first letter, 'A' at 0, and holds space-separated words.
        return scene.G2.bank.GetComponent<bank>().wordbank2[word[0] - 'A'].Split(' ').Contains(word);
    }

    /// <summary>The four words dealt, dealt again while one is missing from the bank that checks them (BRIO, QINS...).</summary>
    static string[] Deal(Scene scene)
    {
        FieldInfo dealt = typeof(Game2).GetField("FourWords", BindingFlags.Instance | BindingFlags.NonPublic);
        while (!((string[])dealt.GetValue(scene.G2)).All(w => InBank(scene, w))) scene.Run("press replay");
        return (string[])dealt.GetValue(scene.G2);
    }

    static void Place(Scene scene, string word, int row)
    {
        // Letter k of the word goes to slot row*4+k; for example, row 1 uses g4 to g7.
        for (int k = 0; k < 4; k++) scene.Run("drag " + word[k] + " g" + (row * 4 + k));
    }

    static string Row(Scene scene, int row)
    {
        // An empty slot is shown as "_".
        return string.Concat(Enumerable.Range(row * 4, 4).Select(i => scene.Grid.GetChild(i).GetComponent<Slot>().item?.name ?? "_"));
    }

    [Fact]
    public void ARoundOfDraggedLettersIsScoredOnceAndEndsOnce()
    {
        Scene scene = Play.Start();
        scene.Run("press words");
        string[] words = Deal(scene);
        // The tray starts with 18 letters.
        Assert.Equal(18, scene.Tray.Cast<Transform>().Count(t => t.GetComponent<Slot>().item));
        Place(scene, words[0], 0);
        Assert.Equal("solved", scene.G2.points[0].sprite.name);
        // The first rotation of words[1] that is not in the bank; for ABCD the rotations are BCDA,
        // CDAB and DABC.
        string wrong = Enumerable.Range(1, 3).Select(r => words[1].Substring(r) + words[1].Substring(0, r)).First(w => !InBank(scene, w));
        Place(scene, wrong, 1);
        Assert.Equal("not solved", scene.G2.points[1].sprite.name);
        // g0 is already filled, so dropping another letter there leaves row 0 unchanged.
        scene.Run("drag " + words[2][0] + " g0");
        Assert.Equal(words[0], Row(scene, 0));
        // Each letter of row 1 is moved back into an empty tray slot, freeing the row for the
        // right word.
        for (int k = 0; k < 4; k++) scene.Run("drag g" + (4 + k) + " " + scene.Tray.Cast<Transform>().First(t => !t.GetComponent<Slot>().item).name);
        Place(scene, words[1], 1);
        Place(scene, words[2], 2);
        Place(scene, words[3], 3);

        Assert.True(scene.MG.FinishPanel.activeSelf);
        string finish = scene.MG.FinishText.text;
        int found = Regex.Matches(finish, @"\b[A-Z]{4}\b").Count;
        int score = int.Parse(Regex.Match(finish, @"Score: (\d+)").Groups[1].Value);
        Assert.True(words.All(w => finish.Contains(w)));
        // Each dealt word scores 2 and each further four-letter word found scores 32; with 5
        // found, that is 8 + 32 = 40.
        Assert.Equal(4 * 2 + (found - 4) * 32, score);
        Assert.Equal(score, PlayerPrefs.GetInt("Tscore"));
        scene.Run("press menu");
        // After leaving, the long wait must neither reopen the finish panel nor add the score a
        // second time.
        scene.Run("wait 700");
        Assert.False(scene.MG.FinishPanel.activeSelf);
        Assert.Equal(score, PlayerPrefs.GetInt("Tscore"));
    }

    [Fact]
    public void AtTimeOutTheRoundEndsWithTheRowsFoundAndTheNextRoundStartsFromNothing()
    {
        Scene scene = Play.Start();
        scene.Run("press words");
        string word = Deal(scene)[1];
        Place(scene, word, 1);
        // The 600-second wait runs out the round with only row 1 filled, which scores 2.
        scene.Run("wait 600");
        Assert.True(scene.MG.FinishPanel.activeSelf);
        Assert.Equal("You Win! \n Words: \n" + word + "  Score: 2", scene.MG.FinishText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Tscore"));

        scene.Run("press next");
        Assert.False(scene.MG.FinishPanel.activeSelf);
        // The next round starts with an empty grid, and a timeout with nothing placed adds 0.
        Assert.Equal("____", Row(scene, 1));
        scene.Run("wait 600");
        Assert.Equal("You Win! \n Words: \nScore: 0", scene.MG.FinishText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Tscore"));
    }
}
