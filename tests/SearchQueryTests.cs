/*
 * Runs the form's search and query jobs against a Coupler listening on loopback and checks the
 * results and the controls they fill. StandIn starts the coupler, and UseLoopback gives the form a
 * local address as an adapter choice would. Search must succeed before Query, because the query
 * contacts the address search shows in curModuleIPv4Input. Modules and Totals read the tables the
 * query binds to the two grids. The last test answers the query with hand-made datagrams to reach
 * its error messages.
 */
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CouplerStandIn;
using ValnoZa.NetModuleSearch.Configuration;
using ValnoZa.NetModuleSearch.Configuration.SocketOperation;
using ValnoZa.UserDefinedControl.Controls;
using Xunit;

public class SearchQueryTests
{
    internal static Coupler StandIn(string address, string name, params byte[][] modules)
    {
        // Gateway, mask, MAC and version are fixed, and the query tests expect exactly these
        // values back on the form.
        var coupler = new Coupler
        {
            Address = IPAddress.Parse(address),
            Name = name,
            Gateway = IPAddress.Parse("127.0.0.254"),
            Mask = IPAddress.Parse("255.255.255.0"),
            Mac = new byte[] { 0x00, 0x11, 0x22, 0xAA, 0xBB, 0xCC },
            Version = "V1.2"
        };
        // Each array is one expansion module in slot order; its first byte shows up as the module
        // code in hex, for example "0x1" for 1.
        coupler.Modules.AddRange(modules);
        // Started before returning, so the coupler already answers when the calling test's using
        // block begins.
        coupler.Start();
        return coupler;
    }

    /// <summary>
    /// What choosing an adapter sets, for the loopback address that no adapter choice offers.
    /// </summary>
    internal static void UseLoopback(FormHarness h)
    {
        h.Get<IPv4Input>("localIPv4Input").Value = IPAddress.Loopback;
        // This field is found by reflection, so the name must match the form's private field
        // exactly; with a wrong name GetField returns null and Set throws.
        h.Set("bLocalIPAddress", new byte[] { 127, 0, 0, 1 });
    }

    /// <summary>
    /// The search job; its socket is closed afterwards as its completion handler does.
    /// </summary>
    internal static HandleResult Search(FormHarness h)
    {
        try
        {
            // Run calls DoWork directly, so the completion handler never fires. The finally block
            // closes the socket even when the job throws, so the next test starts without it open.
            return h.Run("search_DoWorkEventHandler");
        }
        finally
        {
            h.Get<BroadcastHandle>("broadcastHandle").Close();
        }
    }

    internal static HandleResult Query(FormHarness h)
    {
        try
        {
            return h.Run("getInfo_DoWorkEventHandler");
        }
        finally
        {
            // As with Search, the socket is closed even if the job throws, so each query starts
            // from a closed handle.
            h.Get<UDPSocketHandle>("udpSocketHandle").Close();
        }
    }

    internal static DataTable Modules(FormHarness h)
    {
        // The grid's DataSource is cast to DataTable, so this gives null before any query and
        // throws if the grid is bound to anything else.
        return (DataTable)h.Get<DataGridView>("expandModuleInfoDataGridView").DataSource;
    }

    internal static DataTable Totals(FormHarness h)
    {
        return (DataTable)h.Get<DataGridView>("expandMdlBytesDataGridView").DataSource;
    }

    static string Text(FormHarness h, string control)
    {
        // Get<Control> works for any control field because the cast is to the base class, so text
        // boxes and address inputs share this helper.
        return h.Get<Control>(control).Text;
    }

    [Fact]
    public void SearchFindsTheCoupler()
    {
        using (var h = new FormHarness())
        using (StandIn("127.0.0.2", "AU7 1023-EIP"))
        {
            UseLoopback(h);
            var result = Search(h);
            Assert.True(result.Result, result.ExceptionDetails.Message);
            Assert.Equal("Search for success!", result.ExceptionDetails.Message);
            // The found address is shown in curModuleIPv4Input, the address the query job then
            // contacts.
            Assert.Equal("127.0.0.2", Text(h, "curModuleIPv4Input"));
        }
    }

    [Fact]
    public void SearchEndsWithoutACoupler()
    {
        using (var h = new FormHarness())
        {
            UseLoopback(h);
            // With no coupler started, the search ends with Result false and the no-modules
            // message.
            var result = Search(h);
            Assert.False(result.Result);
            Assert.Equal("Search ended, no modules exist!", result.ExceptionDetails.Message);
        }
    }

    [Fact]
    public void SearchRejectsACouplerInAnotherSubnet()
    {
        using (var h = new FormHarness("Chinese"))
        using (StandIn("127.0.1.2", "AU7 1023-EIP"))
        {
            UseLoopback(h);
            var result = Search(h);
            Assert.False(result.Result);
            Assert.Equal("搜索完成，模块IP地址和本地网卡IP地址的网段不一致，请修改本地网卡的IP地址网段与模块的一致！", result.ExceptionDetails.Message);
            Assert.Equal("127.0.1.2", Text(h, "curModuleIPv4Input"));
        }
    }

    [Fact]
    public void QueryShowsAThreeByteCouplerWithItsModules()
    {
        using (var h = new FormHarness())
        using (StandIn("127.0.0.2", "AU7 1023-EIP",
            new byte[] { 1, 2, 0 }, new byte[] { 3, 1, 1 }, new byte[] { 2, 0, 2 }, new byte[] { 5, 0, 0 }, new byte[] { 9, 1, 0 }))
        {
            UseLoopback(h);
            Assert.True(Search(h).Result);
            var result = Query(h);
            Assert.True(result.Result, result.ExceptionDetails.Message);
            Assert.Equal("Query successful!", result.ExceptionDetails.Message);

            Assert.Equal("EIP Adapter", Text(h, "ModuleTypeTextBox"));
            Assert.Equal("V1.2", Text(h, "ModuleVersionTextBox"));
            Assert.Equal("127.0.0.2", Text(h, "moduleIPv4Input"));
            Assert.Equal("127.0.0.254", Text(h, "moduleGateWayIPv4Input"));
            Assert.Equal("255.255.255.0", Text(h, "moduleNetMaskIPv4Input"));
            Assert.Equal("00-11-22-AA-BB-CC", Text(h, "moduleMACAddrInput"));
            Assert.Equal("2", Text(h, "localInputBytesTextBox"));
            Assert.Equal("4", Text(h, "localOutputBytesTextBox"));

            var rows = Modules(h).Rows;
            Assert.Equal(5, rows.Count);
            Assert.Equal(new object[] { "0x1", "1023-16DI digital input", "Input", "2", "2" }, rows[0].ItemArray);
            Assert.Equal(new object[] { "0x3", "1022-8DIO digital in/out", "InOut", "Input:1; Output:1", "Input:4; Output:4" }, rows[1].ItemArray);
            Assert.Equal(new object[] { "0x2", "1023-16DO digital output", "Output", "2", "5" }, rows[2].ItemArray);
            Assert.Equal(new object[] { "0x5", "1022-PS power feed", "Power Module", "0", "0" }, rows[3].ItemArray);
            Assert.Equal("Unknow Module Name", rows[4][1]);
            // Here the totals row has four columns. 5 is the 2 local input bytes plus module
            // inputs 2 and 1, and 7 is the 4 local output bytes plus module outputs 1 and 2. Each
            // total also appears with "+5", five being the module count.
            Assert.Equal(new object[] { "5+5", "7+5", "5", "7" }, Totals(h).Rows[0].ItemArray);
        }
    }

    [Fact]
    public void QueryShowsTheFiveByteCouplerWithItsModules()
    {
        // The modules of this coupler use five bytes each, and code 0x22 appears twice with
        // different figures, so each row follows that module's own bytes, not its code alone.
        using (var h = new FormHarness())
        using (StandIn("127.0.0.2", "DF58-C-EN-IP", new byte[] { 0x21, 1, 1, 0, 0 }, new byte[] { 0x22, 0, 0, 1, 1 }, new byte[] { 0x22, 0, 3, 1, 0 }, new byte[] { 0x24, 2, 1, 2, 0 }))
        {
            UseLoopback(h);
            Assert.True(Search(h).Result);
            var result = Query(h);
            Assert.True(result.Result, result.ExceptionDetails.Message);

            Assert.Equal("DF58-C-EN-IP", Text(h, "ModuleTypeTextBox"));
            Assert.Equal("1", Text(h, "localInputBytesTextBox"));
            Assert.Equal("0", Text(h, "localOutputBytesTextBox"));
            var rows = Modules(h).Rows;
            Assert.Equal(new object[] { "0x21", "DF 8DI digital input", "Input", "Input:1; Diag:1", "Input:1; Output:0" }, rows[0].ItemArray);
            Assert.Equal(new object[] { "0x22", "DF 8DO digital output", "Output", "Output:1; Config:1", "Input:3; Output:0" }, rows[1].ItemArray);
            Assert.Equal(new object[] { "0x22", "DF 8DO digital output", "Output", "Diag:3; Output:1; Config:0", "Input:3; Output:2" }, rows[2].ItemArray);
            Assert.Equal(new object[] { "0x24", "DF 4AO analog output", "InOut", "Input:2,Diag:1; Output:2,Config:0", "Input:6; Output:3" }, rows[3].ItemArray);
            // For this coupler the totals row has only two columns, unlike the four for the
            // three-byte coupler above.
            Assert.Equal(new object[] { "9", "5" }, Totals(h).Rows[0].ItemArray);
        }
    }

    /// <summary>
    /// A peer at the coupler's address that answers the next datagram with the given reply.
    /// </summary>
    static Thread AnswerOnce(byte[] reply)
    {
        // The peer is bound before the thread starts, so the port is already open when Query
        // sends, and a bind error surfaces on the test thread.
        var peer = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), Coupler.Port));
        var thread = new Thread(() =>
        {
            using (peer)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                // The five-second timeout bounds how long the thread waits, so Join below cannot
                // hang.
                peer.Client.ReceiveTimeout = 5000;
                peer.Receive(ref from);
                // The reply goes back to the sender's address and port, as a coupler's answer
                // would.
                peer.Send(reply, reply.Length, from);
            }
        });
        thread.Start();
        return thread;
    }

    [Theory]
    [InlineData(new byte[] { 0x56, 0x03, 0, 0 }, "Returned module message header error:0x56 0x3")]
    [InlineData(new byte[] { 0x55, 0x03, 5, 0, 0x06, 1, 0x41 }, "Incorrect module information length was returned:")]
    [InlineData(null, "The module information is empty:无数据可读取！")]
    public void QueryRejectsBadOrMissingReplies(byte[] reply, string message)
    {
        using (var h = new FormHarness())
        {
            UseLoopback(h);
            // No search runs here, so the address the query contacts is set directly.
            h.Get<IPv4Input>("curModuleIPv4Input").Value = IPAddress.Parse("127.0.0.2");
            var peer = reply == null ? null : AnswerOnce(reply);
            var result = Query(h);
            if (peer != null)
            {
                // Waiting for the peer makes sure its socket is disposed before the harness is
                // torn down and another test binds the same port.
                peer.Join();
            }
            Assert.False(result.Result);
            Assert.Equal(message, result.ExceptionDetails.Message);
        }
    }
}
