using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValnoZa.NetModuleSearch.Configuration.SocketOperation;
using Xunit;

public class SocketHandleTests
{
    const int Port = 2234;

    /// <summary>
    /// Polls up to 50 times with 20 ms between, about one second, because Receive returns null with
    /// a message rather than waiting; errMsg keeps the last call's text.
    /// </summary>
    static byte[] WaitReceive(UDPSocketHandle handle, out string errMsg)
    {
        byte[] buff = null;
        errMsg = "";
        for (int i = 0; i < 50 && buff == null; i++)
        {
            Thread.Sleep(20);
            buff = handle.Receive(out errMsg);
        }
        return buff;
    }

    [Fact]
    public void UdpHandlesExchangeDatagramsOnLoopback()
    {
        var pc = new UDPSocketHandle();
        var coupler = new UDPSocketHandle();
        string errMsg;
        try
        {
            // Both handles use the same port; binding them to two different loopback addresses
            // keeps them from clashing.
            Assert.True(pc.Create("127.0.0.1", "127.0.0.2", Port, out errMsg), errMsg);
            Assert.True(coupler.Create("127.0.0.2", "127.0.0.1", Port, out errMsg), errMsg);
            Assert.True(pc.Created && pc.Connected);

            Assert.Equal(3, pc.Send(new byte[] { 0x55, 0x03, 0x07 }, 3, out errMsg));
            Assert.Equal(new byte[] { 0x55, 0x03, 0x07 }, WaitReceive(coupler, out errMsg));

            // The string overload returns the count of bytes sent, 5 for "hello", and they arrive
            // as 104, 101, 108, 108, 111.
            Assert.Equal(5, coupler.Send("hello", out errMsg));
            Assert.Equal(new byte[] { 104, 101, 108, 108, 111 }, WaitReceive(pc, out errMsg));
        }
        finally
        {
            pc.Close();
            coupler.Close();
        }
        Assert.False(pc.Created);
    }

    [Fact]
    public void UdpHandleReportsItsErrors()
    {
        var handle = new UDPSocketHandle();
        string errMsg;

        // Before Create, Send returns 0 and Receive returns null, and each sets the same
        // not-connected message.
        Assert.Equal(0, handle.Send(new byte[] { 1 }, 1, out errMsg));
        Assert.Equal("UDP未连接！", errMsg);
        Assert.Equal(0, handle.Send("x", out errMsg));
        Assert.Equal("UDP未连接！", errMsg);
        Assert.Null(handle.Receive(out errMsg));
        Assert.Equal("UDP未连接！", errMsg);

        // A failed Create leaves the handle uncreated with a nonempty message, and the later
        // Create on the same object still succeeds.
        Assert.False(handle.Create("not an address", "127.0.0.2", Port, out errMsg));
        Assert.False(handle.Created);
        Assert.NotEqual("", errMsg);

        Assert.True(handle.Create("127.0.0.1", "127.0.0.2", Port, out errMsg), errMsg);
        var peer = new UDPSocketHandle();
        try
        {
            Assert.Null(handle.Receive(out errMsg));
            Assert.Equal("无数据可读取！", errMsg);

            // Nothing listens at 127.0.0.2, so the second send is refused and the socket no longer
            // reports connected; Close must still release 127.0.0.1, so a send to it is refused too.
            handle.Send(new byte[] { 1 }, 1, out errMsg);
            // The pause gives the refusal of the first send time to reach the socket before the
            // second send.
            Thread.Sleep(100);
            Assert.Equal(0, handle.Send(new byte[] { 1 }, 1, out errMsg));
            Assert.False(handle.Connected);
            handle.Close();
            Assert.True(peer.Create("127.0.0.2", "127.0.0.1", Port, out errMsg), errMsg);
            peer.Send(new byte[] { 1 }, 1, out errMsg);
            Thread.Sleep(100);
            Assert.Equal(0, peer.Send(new byte[] { 1 }, 1, out errMsg));
        }
        finally
        {
            // Close already ran above, so calling it again here must not throw.
            handle.Close();
            peer.Close();
        }
    }

    [Fact]
    public void BroadcastHandleSendsToBroadcastAndReceivesReplies()
    {
        var broadcast = new BroadcastHandle();
        string errMsg;
        using (var listener = new UdpClient(new IPEndPoint(IPAddress.Broadcast, Port)))
        using (var peer = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), Port)))
        {
            Assert.True(broadcast.Create("127.0.0.1", Port, out errMsg), errMsg);
            try
            {
                byte[] buff;
                // With nothing waiting, Receive returns a count of 0 and leaves buff null instead
                // of blocking.
                Assert.Equal(0, broadcast.Receive(out buff));
                Assert.Null(buff);

                Assert.Equal(2, broadcast.Send(new byte[] { 0x55, 0x00 }));
                listener.Client.ReceiveTimeout = 2000;
                var from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal(new byte[] { 0x55, 0x00 }, listener.Receive(ref from));
                Assert.Equal(new IPEndPoint(IPAddress.Loopback, Port), from);

                // The reply is sent to the end point the broadcast came from, which is the
                // handle's own local bind.
                peer.Send(new byte[] { 0x55, 0x01, 0x05 }, 3, from);
                int count = 0;
                for (int i = 0; i < 50 && count == 0; i++)
                {
                    Thread.Sleep(20);
                    count = broadcast.Receive(out buff);
                }
                Assert.Equal(3, count);
                Assert.Equal(new byte[] { 0x55, 0x01, 0x05 }, buff);
            }
            finally
            {
                broadcast.Close();
            }
        }
        Assert.False(broadcast.Created);
        // After Close the handle reports not created, and Send returns 0 instead of throwing.
        Assert.Equal(0, broadcast.Send(new byte[] { 1 }));
    }

    [Fact]
    public void BroadcastHandleCreateFailsOnBadAddress()
    {
        var broadcast = new BroadcastHandle();
        string errMsg;
        // An empty string is not a parseable address, so Create fails and leaves Created false.
        Assert.False(broadcast.Create("", Port, out errMsg));
        Assert.False(broadcast.Created);
        Assert.NotEqual("", errMsg);
    }
}
