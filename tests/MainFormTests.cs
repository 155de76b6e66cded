using System.Collections;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void LoadListsEthernetAdaptersAndReadsTheCodeTables()
    {
        using (var h = new FormHarness())
        {
            // Only Ethernet adapters are expected, listed by name in the order the system gives
            // them; other interface types must not appear.
            var expected = NetworkInterface.GetAllNetworkInterfaces()
                .Where(a => a.NetworkInterfaceType == NetworkInterfaceType.Ethernet).Select(a => a.Name);
            Assert.Equal(expected, h.Get<ComboBox>("networkCardComboBox").Items.Cast<string>());

            // Each Hashtable is filled from the copied expandCodes files and looked up with an int
            // code, so a lookup with a boxed long or byte key would find nothing.
            Assert.Equal("AO4-H analog output", h.Get<Hashtable>("ht877ExpandModules")[4]);
            Assert.Equal("777 DIO8 digital in/out", h.Get<Hashtable>("ht777ExpandModules")[3]);
            Assert.Equal("1122-8DIO digital in/out", h.Get<Hashtable>("ht500And1000ExpandModules")[3]);
            Assert.Equal("E-16DI digital input", h.Get<Hashtable>("ht500EExpandModules")[1]);
            Assert.Equal("E-4AI analog input", h.Get<Hashtable>("ht500EExpandModules")[10]);
            Assert.Equal("M12 4AI analog input", h.Get<Hashtable>("htIP67ExpandModules")[0x13]);
            Assert.Equal("DF 4AO analog output", h.Get<Hashtable>("htDF58ExpandModules")[0x24]);
            Assert.Equal("BUS 8DIO digital in/out", h.Get<Hashtable>("htIP67NewExpandModules")[0x33]);

            Assert.Equal("Network Module Search Configuration Software", h.Form.Text);
            // "Serach" is the text the form sets.
            Assert.Equal("Serach", h.Get<Button>("SerachModuleButton").Text);
            // The harness wrote English into the language file, so the English menu item starts
            // checked.
            Assert.True(h.Get<ToolStripMenuItem>("EnglishToolStripMenuItem").Checked);
        }
    }

    [Fact]
    public void LanguageFileSayingChineseGivesChineseTexts()
    {
        using (var h = new FormHarness("Chinese"))
        {
            Assert.Equal("网口模块搜索配置软件", h.Form.Text);
            Assert.Equal("搜索", h.Get<Button>("SerachModuleButton").Text);
            Assert.Equal("就绪...", h.Get<ToolStripStatusLabel>("toolStripStatusLabel").Text);
            Assert.True(h.Get<ToolStripMenuItem>("ChineseToolStripMenuItem").Checked);
            Assert.False(h.Get<ToolStripMenuItem>("EnglishToolStripMenuItem").Checked);
        }
    }

    [Fact]
    public void ChoosingAnAdapterShowsItsAddress()
    {
        using (var h = new FormHarness())
        {
            var combo = h.Get<ComboBox>("networkCardComboBox");
            // First throws if no Ethernet adapter has an IPv4 address, so this test needs such an
            // adapter on the machine that runs it.
            var adapter = NetworkInterface.GetAllNetworkInterfaces().First(a =>
                a.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
                a.GetIPProperties().UnicastAddresses.Any(u => u.Address.AddressFamily == AddressFamily.InterNetwork));
            string address = adapter.GetIPProperties().UnicastAddresses
                .First(u => u.Address.AddressFamily == AddressFamily.InterNetwork).Address.ToString();

            // Setting SelectedIndex raises the selection change as a user pick would, which fills
            // localIPv4Input with the adapter's first IPv4 address.
            combo.SelectedIndex = combo.Items.IndexOf(adapter.Name);
            var localInput = h.Get<TextBox>("localIPv4Input");
            Assert.Equal(address, localInput.Text);

            // Emptying the box first shows that the query button refills it from the selected
            // adapter rather than leaving old text behind.
            localInput.Text = "";
            h.Get<Button>("QueryLocalIPButton").PerformClick();
            Assert.Equal(address, localInput.Text);
        }
    }

    [Fact]
    public void SearchWithoutAnAdapterAsksForOne()
    {
        using (var h = new FormHarness())
        {
            // Right after load no adapter is selected, so the search button shows this message
            // instead of starting the search job.
            Assert.Equal("Please select the local network!",
                h.ShownMessage(() => h.Get<Button>("SerachModuleButton").PerformClick()));
        }
    }

    [Fact]
    public void MenuSwitchesTextsSavesTheChoiceAndRedrawsModuleInfo()
    {
        using (var h = new FormHarness())
        using (SearchQueryTests.StandIn("127.0.0.2", "AU7 1023-EIP", new byte[] { 1, 2, 0 }))
        {
            SearchQueryTests.UseLoopback(h);
            Assert.True(SearchQueryTests.Search(h).Result);
            Assert.True(SearchQueryTests.Query(h).Result);
            // The English column name before the switch gives a baseline for the translated names
            // checked below.
            Assert.Equal("ModuleCode", SearchQueryTests.Modules(h).Columns[0].ColumnName);

            h.Get<ToolStripMenuItem>("ChineseToolStripMenuItem").PerformClick();
            Assert.Equal("网口模块搜索配置软件", h.Form.Text);
            Assert.Equal("扩展模块信息", h.Get<TabPage>("expandInfoTabPage").Text);
            // The menu rewrites Language.xml in the harness folder, so the choice is what the next
            // start will read.
            Assert.Contains("Language=\"Chinese\"", File.ReadAllText(h.LanguageFile));
            Assert.True(h.Get<ToolStripMenuItem>("ChineseToolStripMenuItem").Checked);
            Assert.False(h.Get<ToolStripMenuItem>("EnglishToolStripMenuItem").Checked);
            // The grid's DataSource is read again after the switch, so the check sees whichever
            // table the grid now holds. The type column changes to the translated word, while
            // codes and byte figures stay as they were.
            var modules = SearchQueryTests.Modules(h);
            Assert.Equal("模块编码", modules.Columns[0].ColumnName);
            Assert.Equal(new object[] { "0x1", "1023-16DI digital input", "输入", "2", "2" }, modules.Rows[0].ItemArray);
            Assert.Equal("输入总字节数", SearchQueryTests.Totals(h).Columns[0].ColumnName);

            h.Get<ToolStripMenuItem>("EnglishToolStripMenuItem").PerformClick();
            Assert.Equal("Network Module Search Configuration Software", h.Form.Text);
            Assert.Contains("Language=\"English\"", File.ReadAllText(h.LanguageFile));
            Assert.True(h.Get<ToolStripMenuItem>("EnglishToolStripMenuItem").Checked);
            Assert.Equal("Input", SearchQueryTests.Modules(h).Rows[0][2]);
            // Switching back must keep what the query filled in, such as the module address.
            Assert.Equal("127.0.0.2", h.Get<TextBox>("moduleIPv4Input").Text);
        }
    }
}
