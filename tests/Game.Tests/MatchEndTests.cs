using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The end of a match on the test level: the win, the room and the server told, the result and
/// finish screens, and the way back to the main menu.
/// </summary>
public class MatchEndTests
{
    private static readonly int None = 0, Right = MatchLevel.Input(Vector2.right), Left = MatchLevel.Input(Vector2.left), Up = MatchLevel.Input(Vector2.up);

    /// <summary>
    /// Listens in the server's place on the ports the match result names (UDP 7792 for the room,
    /// TCP 7791 for the game connection) and names each message the client sends there from its
    /// packet header (length, then message id).
    /// </summary>
    private sealed class ServerPorts : IDisposable
    {
        private readonly UdpClient _room = new UdpClient(new IPEndPoint(IPAddress.Loopback, 7792));
        private readonly TcpListener _game = new TcpListener(IPAddress.Loopback, 7791);
        private readonly List<byte> _stream = new List<byte>();
        private Socket _client;

        public ServerPorts()
        {
            _game.Start();
        }

        public List<string> Sent()
        {
            List<string> names = new List<string>();
            IPEndPoint from = null;
            while (_room.Available > 0)
                names.Add(name(_room.Receive(ref from), 0));
            if (_client == null && _game.Pending())
                _client = _game.AcceptSocket();
            byte[] buffer = new byte[4096];
            while (_client != null && _client.Available > 0)
                _stream.AddRange(new ArraySegment<byte>(buffer, 0, _client.Receive(buffer)));
            for (int at = 0; at < _stream.Count; at += ByteHelper.ReadUInt16(_stream.ToArray(), at))
                names.Add(name(_stream.ToArray(), at));
            return names;
        }

        private static string name(byte[] packet, int at)
        {
            return Singleton<NetMessage>.Instance.MsgDescDict[ByteHelper.ReadUInt16(packet, at + 2)].Name;
        }

        public void Dispose()
        {
            _client?.Close();
            _game.Stop();
            _room.Close();
        }
    }

    private static string lastSound()
    {
        return SingletonUnity<SoundManager>.Instance.GetComponent<AudioSource>().LastOneShot.name;
    }

    /// <summary>
    /// By score, seat 1 (camp B) captures the point and its links reach the lowered score; by
    /// time, nobody scores and camp A wins the tie. Frames keep coming in one batch after the win.
    /// </summary>
    [Theory]
    [InlineData(true, "Lose")]
    [InlineData(false, "Win")]
    public void ScoreOrTimeEndsTheMatchOnceAndTheResultWindowShowsWinOrLose(bool byScore, string result)
    {
        using (ServerPorts server = new ServerPorts())
        using (MatchLevel m = MatchLevel.Start(new[] { 4, 4 }))
        {
            GameRuleCore.Instance.CheckScore = 3;
            GameRuleCore.Instance.GameTime = byScore ? 180 : 3;
            m.Play(24, None, byScore ? Left : None);
            m.Play(15, None, byScore ? Up : None);
            m.Play(60);
            Assert.False(GameCore.Instance.GameStart);
            Assert.Equal(byScore ? EGameCamp.B : EGameCamp.A, GameRuleCore.Instance.Winner);
            if (!byScore)
                Assert.Equal(FrameTime.ToTick(3), FrameTime.Tick);
            int tick = FrameTime.Tick;
            m.Play(10);
            Assert.Equal(tick, FrameTime.Tick);
            Assert.Single(m.Logged(), l => l.Contains("阵营获胜"));
            Assert.Equal(2, Account.Instance.TotalMatchCount);
            Assert.Single(server.Sent(), "Room_Finish");

            // The camera zooms out, then opens the result window.
            Assert.True(EngineLoop.RunUntil(() => UIManager.Instance.GetUI(EUIType.UIResultWindow), 6f, true));
            Assert.Equal(result, lastSound());
            Assert.Empty(m.Errors());
        }
    }

    /// <summary>
    /// Seat 0 captures the point, whose links reach the lowered score: camp A wins and seat 0 leads
    /// every MVP row (the first of equals heads the kill and death rows). A new player's first
    /// match has an extra idle bot on camp B.
    /// </summary>
    [Theory]
    [InlineData(1, new[] { "P1", "P3", "P5" })]
    [InlineData(0, new[] { "P1", "P3", "P5", "神秘人" })]
    public void FinishScreenShowsTeamsMvpsAndRewardsThenDoGameAgainLeadsToTheMainMenuAndANewMatch(int finishedMatches, string[] campB)
    {
        using (ServerPorts server = new ServerPorts())
        using (MatchLevel m = MatchLevel.Start(finishedMatches, new[] { 4, 3, 3, 4, 4, 3 }))
        {
            NetCore.GameConnect.SetUP("127.0.0.1", 7791);
            GameRuleCore.Instance.CheckScore = 3;
            m.Play(24, Right);
            m.Play(15, Up);
            m.Wait(3f);
            Assert.True(EngineLoop.RunUntil(() => UIManager.Instance.GetUI(EUIType.UIResultWindow), 6f, true));
            UIResultWindow window = (UIResultWindow)UIManager.Instance.GetUI(EUIType.UIResultWindow);
            Assert.True(EngineLoop.RunUntil(() => window.button.activeSelf, 4f, true));
            window.CountinueToFinish();
            EngineLoop.Step();
            string finish = EngineCommands.Show();
            Assert.StartsWith("[UIFinish]", finish);
            Assert.Contains("name: P0\n  money: +100\n  name: P2\n  money: +100\n  name: P4\n  money: +100\n", finish);
            Assert.Contains(string.Concat(campB.Select(p => "  name: " + p + "\n  money: +40\n")), finish);
            Assert.Contains("camp_A_coins: 100%", finish);
            Assert.Contains("occupyWinner_name: P0", finish);
            Assert.Contains("occupyWinnerNumber: 2", finish);
            Assert.Contains("occupyWinnerInfo: 队伍占领总数的100%", finish);
            Assert.Contains("killWinner_name: P0", finish);
            Assert.Contains("deathWinner_name: P0", finish);
            Assert.True(EngineLoop.RunUntil(() => server.Sent().Contains("MultiGame_Finish"), 2f, true));

            ((UIFinish)UIManager.Instance.GetUI(EUIType.UIFinish)).DoGameAgain();
            EngineLoop.Run(0.1f);
            Assert.StartsWith("[UIMainMenu]", EngineCommands.Show());
            Assert.Empty(m.Errors());
            using (MatchLevel next = MatchLevel.Next(new[] { 4, 3 }))
            {
                next.Play(10, Right);
                Assert.True(next.Player(0).Position.x - MatchLevel.SpawnA.x > 1.5f);
                Assert.Empty(next.Errors());
            }
        }
    }

    /// <summary>
    /// The guide hides the attack and item buttons, shows the move hint until the player moves,
    /// then asks for the crystal; capturing a point that links (the last crystal) ends it.
    /// </summary>
    [Fact]
    public void ANewPlayersFirstMatchIsTheRookieOneWithItsGuide()
    {
        using (MatchLevel m = MatchLevel.Start(0, new[] { 4, 3 }))
        {
            Assert.Equal("Game_Rookie", SceneManager.GetActiveScene().name);
            UIGame ui = (UIGame)UIManager.Instance.GetUI(EUIType.UIGame);
            Assert.False(ui.AttackButton.gameObject.activeSelf);
            GameObject moveGuide = GameObject.Find("moveGuide");
            Assert.True(moveGuide.activeSelf);
            m.Play(24, Right);
            Assert.False(moveGuide.activeSelf);
            Assert.Equal("占领水晶！", m.MainPoint.ChartBar.GetComponentInChildren<Text>().text);
            m.Play(15, Up);
            m.Wait(2f);
            Assert.False(SingletonUnity<GameGuideCore>.Instance.gameObject.activeSelf);
            Assert.Empty(m.Errors());
        }
    }
}
