using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void TwoPlayersBuildTheSameWordsAndAFinishAndANewGameReachTheOther()
    {
        StringBuilder hostScreen = new StringBuilder();
        using (Process host = Play.Process(Play.NewFolder()))
        {
            // The output event fires on another thread, so appends and reads share a lock on the
            // builder.
            host.OutputDataReceived += (o, e) => { lock (hostScreen) hostScreen.AppendLine(e.Data); };
            host.BeginOutputReadLine();
            Func<string> hostOutput = () => { lock (hostScreen) return hostScreen.ToString(); };
            // Takes the last four "WordN: d word" entries in their printed order, which are the
            // words most recently shown by the host.
            Func<string[]> hostWords = () => Regex.Matches(hostOutput(), @"Word\d: \d (\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Reverse().Take(4).Reverse().ToArray();
            host.StandardInput.WriteLine("press network");
            host.StandardInput.WriteLine("press host");

            Scene guest = Play.Start();
            guest.Run("press network");
            guest.Run("press join");
            // The host must be waiting before the guest connects.
            Until(host, guest, () => hostOutput().Contains("WAIT FOR PLAYER 2"));
            foreach (string octet in new[] { "ip1 127", "ip2 0", "ip3 0", "ip4 1" }) guest.Run("type " + octet);
            guest.Run("press connect");
            Until(host, guest, () => guest.MG.GamePanel.activeSelf && guest.MS.slova[0] != null && hostWords().Length == 4);
            Assert.Equal(hostWords(), guest.MS.slova);

            guest.Run("tap");
            // With the gap bottom right, tile 3-2 moves into the gap and back, so two taps solve
            // the board.
            Board.LaySolved(guest.MG);
            guest.Run("tile 3-2");
            guest.Run("tile 3-2");
            Assert.StartsWith("You Win!", guest.MG.FinishText.text);
            Until(host, guest, () => hostOutput().Contains("Result: Win: Player / Score:"));

            guest.Run("press new");
            // Only the text after the last "[GamePanel]" counts, so Word1 there means the host
            // showed its game panel again with the new words.
            Until(host, guest, () => hostWords().SequenceEqual(guest.MS.slova) && hostOutput().Split("[GamePanel]").Last().Contains("Word1"));
            guest.Run("press pause");
            guest.Run("press menu");
            // Only the output since the last echoed command is inspected, so earlier screens with
            // the game panel do not count.
            Until(host, guest, () => hostOutput().Split('>').Last().Contains("[NetworkPanel]") && !hostOutput().Split('>').Last().Contains("[GamePanel]"));
            Assert.True(guest.SC.panelLoad.activeSelf && !guest.MG.GamePanel.activeSelf);
            // Closing standard input ends the host; it must exit within 30 seconds.
            host.StandardInput.Close();
            Assert.True(host.WaitForExit(30000));
        }
    }

    /// <summary>Runs both players' frames until the condition holds.</summary>
    static void Until(Process host, Scene guest, Func<bool> condition)
    {
        // At most 100 rounds; each asks the host to print its screen, advances the guest by 0.1 s
        // and sleeps 100 ms of real time for the host, so the wait ends after roughly ten seconds.
        for (int i = 0; i < 100 && !condition(); i++)
        {
            host.StandardInput.WriteLine("show");
            guest.Run("wait 0.1");
            Thread.Sleep(100);
        }
        Assert.True(condition());
    }
}
