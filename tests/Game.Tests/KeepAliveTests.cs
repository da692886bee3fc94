using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class KeepAliveTests
{
    [Fact]
    public void ARequestLeftUnansweredReconnectsAndCarriesOnOnceTheServerIsBack()
    {
        Process server = GameSession.EnsureServer(7711, 7712);
        // EnsureServer gives null when something it did not start already listens on 7711, and
        // this test needs a process it can signal.
        Assert.True(server != null, "the test pauses its own server on 7711: stop any other one");
        Task pause = Task.Run(async () =>
        {
            await Task.Delay(7000);
            GameSession.Signal(server, "STOP");
            await Task.Delay(16000);
            GameSession.Signal(server, "CONT");
        });
        // The waits sum to 17 before the first show and 31 before the second. That puts the first
        // show inside the pause, which lasts from 7 to 23 seconds after the task starts, and the
        // second after it.
        string output = GameSession.Run(GameSession.NewDataFolder(),
            "type UIInit._dropDown 1", "click UIInit.OnDropDownValue", "click UIInit.OnBtnLoginClick", "wait 2",
            "type UILogin._input Ivy", "click UILogin.OnBtnLoginClick", "wait 6",
            "click UIMainMenu.OpenUIPenal 8", "wait 9", "show", "wait 14", "show");
        pause.Wait();

        // Cutting at each echoed show leaves part 1 as what the first show printed and part 2 as
        // what the second printed.
        string[] shows = output.Split("> show");
        Assert.Contains("SceneTip: 网络重连中...", shows[1]);
        Assert.DoesNotContain("nickname: Ivy", shows[1]);
        Assert.DoesNotContain("SceneTip", shows[2]);
        Assert.Contains("nickname: Ivy", shows[2]);
    }

    [Fact]
    public void AConnectionClosedByTheServerIsMadeAgain()
    {
        Process server = GameSession.EnsureServer(7711, 7712);
        Assert.True(server != null, "the test restarts its own server on 7711: stop any other one");
        Task restart = Task.Run(async () =>
        {
            await Task.Delay(7000);
            GameSession.Signal(server, "TERM");
            server.WaitForExit();
            GameSession.EnsureServer(7711, 7712);
        });
        string output = GameSession.Run(GameSession.NewDataFolder(),
            "type UIInit._dropDown 1", "click UIInit.OnDropDownValue", "click UIInit.OnBtnLoginClick", "wait 2",
            "type UILogin._input Ivy", "click UILogin.OnBtnLoginClick", "wait 6", "wait 5", "show");
        restart.Wait();

        Assert.Contains("SceneTip: 网络重连中...", output.Split("> show")[1]);
    }

    [Fact]
    public void PacketsEndingInTheReadThatCompletesAnEarlierPartAreAllHandedOn()
    {
        List<int> sizes = new List<int>();
        SocketEventDispatcher dispatcher = new SocketEventDispatcher(data => sizes.Add(data.Length), true);
        // The first read holds five bytes of a six-byte packet whose two-byte length counts its
        // own header. The second read brings that packet's last byte and a whole four-byte packet,
        // so both must be handed on.
        dispatcher.AddData(new byte[] { 6, 0, 1, 2, 3 }, 5);
        dispatcher.AddData(new byte[] { 4, 4, 0, 5, 6 }, 5);
        dispatcher.IncomingData();
        Assert.Equal(new[] { 6, 4 }, sizes);
    }

    [Fact]
    public void ADatagramLongerThanHalfTheRingIsReadWhole()
    {
        using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            UDPSocket_Obsolete client = new UDPSocket_Obsolete();
            client.Connect("127.0.0.1", 0);
            client.connectThread.IsBackground = true;
            client.InitServerEP("127.0.0.1", ((IPEndPoint)server.Client.LocalEndPoint).Port);
            // This first send lets the server learn the client's endpoint so it can answer.
            client.SendMsg(new byte[] { 2, 0 });
            IPEndPoint from = null;
            server.Receive(ref from);
            byte[] datagram = new byte[600];
            datagram[0] = 600 % 256;
            datagram[1] = 600 / 256;
            server.Send(datagram, datagram.Length, from);
            byte[] message = null;
            for (int i = 0; i < 100 && message == null; i++)
            {
                Thread.Sleep(20);
                message = client.Read();
            }
            // Polling for up to 2 s, the message arrives as 598 bytes, which is the datagram
            // without its two-byte length.
            Assert.Equal(598, message?.Length);
        }
    }
}
