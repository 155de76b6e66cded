/*
 * Finds a network coupler by UDP broadcast, reads its settings and its list of expansion modules,
 * shows them on two tabs and writes them to a spreadsheet. Choosing an Ethernet adapter fills
 * localIPv4Input and bLocalIPAddress. Search stores the first answering address in
 * bModuleIPAddress and curModuleIPv4Input. Query sends a request to that address, parses the
 * tagged reply into htExpModules and renders it through SetModuleInfoToInterface, which names
 * modules from code tables loaded at form load. Each step runs on a BackgroundWorker that disables
 * the buttons and updates controls only through Invoke-based helpers. It hands a HandleResult to a
 * completion handler that re-enables the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ValnoZa.NetModuleSearch.Configuration.SocketOperation;

using Common.Methods;
using NPOITest.Excel;
using ValnoZa.UserDefinedControl.Controls;

using MessageBox = System.Windows.Forms.MessageBox;

namespace ValnoZa.NetModuleSearch.Configuration
{
    public partial class MainForm : Form
    {
        /// <summary>
        ///     载入语言配置文件
        /// </summary>
        private XmlDocument xmlLanguage { get; set; }

        /// <summary>
        ///     默认语言
        /// </summary>
        private string defaultLanguage { get; set; }

        /// <summary>
        ///     耦合器扩展模块
        /// </summary>
        private Hashtable htExpModules { get; set; }

        /// <summary>
        ///     877耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string str877ExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     777耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string str777ExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     500和1000耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string str500And1000ExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     500E耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string str500EExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     IP67耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string strIP67ExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     IP67（新）耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string strIP67NewExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     DF58耦合器扩展模块编码配置文件完整名称
        /// </summary>
        private readonly string strDF58ExpandModuleCodeFileFullName = string.Empty;

        /// <summary>
        ///     语言配置文件完整名称
        /// </summary>
        private readonly string strLanguageFilePath = string.Empty;

        /// <summary>
        ///     本地IP地址控件
        /// </summary>
        private IPv4Input localIPv4Input;

        /// <summary>
        ///     从站IP地址控件
        /// </summary>
        private IPv4Input curModuleIPv4Input;

        /// <summary>
        ///     模块IP地址控件
        /// </summary>
        private IPv4Input moduleIPv4Input;

        /// <summary>
        ///     模块网关地址控件
        /// </summary>
        private IPv4Input moduleGateWayIPv4Input;

        /// <summary>
        ///     模块掩码地址控件
        /// </summary>
        private IPv4Input moduleNetMaskIPv4Input;

        /// <summary>
        ///     模块MAC地址控件
        /// </summary>
        private MACAddrInput moduleMACAddrInput;

        /// <summary>
        ///     UDP套接字访问类
        /// </summary>
        private UDPSocketHandle udpSocketHandle;

        /// <summary>
        ///     广播类
        /// </summary>
        private BroadcastHandle broadcastHandle;

        /// <summary>
        ///     877耦合器扩展模块
        /// </summary>
        private Hashtable ht877ExpandModules;

        /// <summary>
        ///     777耦合器扩展模块
        /// </summary>
        private Hashtable ht777ExpandModules;

        /// <summary>
        ///     DF58耦合器扩展模块
        /// </summary>
        private Hashtable htDF58ExpandModules;

        /// <summary>
        ///     500和1000耦合器扩展模块
        /// </summary>
        private Hashtable ht500And1000ExpandModules;

        /// <summary>
        ///     500E耦合器扩展模块
        /// </summary>
        private Hashtable ht500EExpandModules;

        /// <summary>
        ///     IP67耦合器扩展模块
        /// </summary>
        private Hashtable htIP67ExpandModules;

        /// <summary>
        ///     IP67（新）耦合器扩展模块
        /// </summary>
        private Hashtable htIP67NewExpandModules;

        /// <summary>
        ///     本地IP值
        /// </summary>
        private byte[] bLocalIPAddress;

        /// <summary>
        ///     模块IP值
        /// </summary>
        private byte[] bModuleIPAddress;

        /// <summary>
        ///     本地网关值
        /// </summary>
        private byte[] bLocalGateWayAddress;

        /// <summary>
        ///     搜索报文
        /// </summary>
        private byte[] searchbuff;

        /// <summary>
        ///     信息查询报文
        /// </summary>
        private byte[] getinfobuff;

        /// <summary>
        ///     搜索响应报文
        /// </summary>
        private byte[] search_success;

        #region 构造函数

        /// <summary>
        ///     界面类构造函数
        /// </summary>
        public MainForm()
        {
            //
            //加载
            //
            InitializeComponent();

            //本地IP地址控件
            localIPv4Input = new IPv4Input();

            //从站IP地址
            curModuleIPv4Input = new IPv4Input();

            //模块IP地址
            moduleIPv4Input = new IPv4Input();

            //网关地址
            moduleGateWayIPv4Input = new IPv4Input();

            //掩码地址
            moduleNetMaskIPv4Input = new IPv4Input();

            //模块MAC地址
            moduleMACAddrInput = new MACAddrInput();

            //挂起布局
            LocalGroupBox.SuspendLayout();
            // InitializeComponent must already have run, because it creates the two group boxes
            // and the tab page that receive the hand-built address controls below. Layout is
            // suspended on those three containers so that adding six controls does not start a
            // layout pass after each Add. The matching ResumeLayout calls follow the Add calls.
            ModuleSearchGroupBox.SuspendLayout();
            basicInfoTabPage.SuspendLayout();

            //添加控件
            LocalGroupBox.Controls.Add(localIPv4Input);
            // curModuleIPv4Input sits in the search group box and later holds the address the
            // search found. The four module controls go on the basic information tab, where
            // SetModuleInfoToInterface writes the queried IP, gateway, mask and MAC, and
            // SetModuleInfoClear resets them.
            ModuleSearchGroupBox.Controls.Add(curModuleIPv4Input);
            basicInfoTabPage.Controls.Add(moduleIPv4Input);
            basicInfoTabPage.Controls.Add(moduleGateWayIPv4Input);
            basicInfoTabPage.Controls.Add(moduleNetMaskIPv4Input);
            basicInfoTabPage.Controls.Add(moduleMACAddrInput);

            //控件大小布局
            LocalGroupBox.ResumeLayout(false);
            // ResumeLayout(false) skips the pending layout, and PerformLayout then runs one pass
            // per container. Positions, sizes and anchors assigned after this point take effect on
            // each control as they are set.
            LocalGroupBox.PerformLayout();
            ModuleSearchGroupBox.ResumeLayout(false);
            ModuleSearchGroupBox.PerformLayout();
            basicInfoTabPage.ResumeLayout(false);
            basicInfoTabPage.PerformLayout();

            //界面IP控件
            localIPv4Input.Location = new Point(345, 10);
            localIPv4Input.Name = "localIPv4Input";
            localIPv4Input.Size = new Size(240, 28);
            localIPv4Input.TabIndex = 2;
            localIPv4Input.Text = "";
            localIPv4Input.Enabled = false;
            localIPv4Input.ReadOnly = true;
            localIPv4Input.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                      | AnchorStyles.Right)));

            // curModuleIPv4Input is read-only but stays enabled. The search worker fills it
            // through GeneratingSetIPv4InputValueEvent, and the query worker reads its Text as the
            // remote address. It appears in every disable and enable list, so it is greyed out
            // while any worker runs.
            curModuleIPv4Input.Location = new Point(120, 16);
            curModuleIPv4Input.Name = "curModuleIPv4Input";
            curModuleIPv4Input.Size = new Size(240, 28);
            curModuleIPv4Input.TabIndex = 5;
            curModuleIPv4Input.Text = "";
            curModuleIPv4Input.ReadOnly = true;
            curModuleIPv4Input.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                          | AnchorStyles.Right)));

            // The four module value boxes share X 190 and step 36 pixels down (60, 96, 132, 168),
            // one row per field beside the designer labels. Each is read-only because the tab only
            // displays what the module reported.
            moduleIPv4Input.Location = new Point(190, 60);
            moduleIPv4Input.Name = "moduleIPv4Input";
            moduleIPv4Input.Size = new Size(240, 28);
            moduleIPv4Input.TabIndex = 11;
            moduleIPv4Input.Text = "";
            moduleIPv4Input.ReadOnly = true;
            moduleIPv4Input.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                       | AnchorStyles.Right)));

            moduleGateWayIPv4Input.Location = new Point(190, 96);
            moduleGateWayIPv4Input.Name = "moduleGateWayIPv4Input";
            moduleGateWayIPv4Input.Size = new Size(240, 28);
            moduleGateWayIPv4Input.TabIndex = 12;
            moduleGateWayIPv4Input.Text = "";
            moduleGateWayIPv4Input.ReadOnly = true;
            moduleGateWayIPv4Input.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                              | AnchorStyles.Right)));

            moduleNetMaskIPv4Input.Location = new Point(190, 132);
            moduleNetMaskIPv4Input.Name = "moduleNetMaskIPv4Input";
            moduleNetMaskIPv4Input.Size = new Size(240, 28);
            moduleNetMaskIPv4Input.TabIndex = 13;
            moduleNetMaskIPv4Input.Text = "";
            moduleNetMaskIPv4Input.ReadOnly = true;
            moduleNetMaskIPv4Input.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                              | AnchorStyles.Right)));

            // The MAC box receives the six-byte payload of marker 0x05 through MACBytes, and
            // SetModuleInfoClear writes six zero bytes into it. Any new code that sets MACBytes
            // should keep to six bytes as well.
            moduleMACAddrInput.Location = new Point(190, 168);
            moduleMACAddrInput.Name = "moduleMACAddrInput";
            moduleMACAddrInput.Size = new Size(240, 28);
            moduleMACAddrInput.TabIndex = 14;
            moduleMACAddrInput.Text = "";
            moduleMACAddrInput.ReadOnly = true;
            moduleMACAddrInput.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                          | AnchorStyles.Right)));

            //
            //初始化数据
            //

            //877
            str877ExpandModuleCodeFileFullName = Environment.CurrentDirectory + "\\expandCodes\\S2ExpandModuleCodes.txt";

            //777
            str777ExpandModuleCodeFileFullName = Environment.CurrentDirectory + "\\expandCodes\\S1ExpandModuleCodes.txt";

            //500And1000
            str500And1000ExpandModuleCodeFileFullName = Environment.CurrentDirectory +
                                                         "\\expandCodes\\S3ExpandModuleCodes.txt";

            //500E
            str500EExpandModuleCodeFileFullName = Environment.CurrentDirectory + "\\expandCodes\\S4ExpandModuleCodes.txt";

            //IP67
            strIP67ExpandModuleCodeFileFullName = Environment.CurrentDirectory + "\\expandCodes\\S5ExpandModuleCodes.txt";

            //DF58
            strDF58ExpandModuleCodeFileFullName = Environment.CurrentDirectory + "\\expandCodes\\S6ExpandModuleCodes.txt";

            //IP67（新）
            strIP67NewExpandModuleCodeFileFullName = Environment.CurrentDirectory +
                                                     "\\expandCodes\\S7ExpandModuleCodes.txt";

            //UDP套接字异步访问类
            udpSocketHandle = new UDPSocketHandle();

            //广播类
            broadcastHandle = new BroadcastHandle();

            //初始化扩展模块哈希表
            ht877ExpandModules = new Hashtable();
            // All seven name tables start empty, and MainForm_Load fills them from the text files
            // whose paths were built above from Environment.CurrentDirectory. That is the process
            // working directory, so starting the program from another folder leaves the tables
            // empty and lookups find nothing. File pairing: ht877 uses S2, ht777 uses S1,
            // ht500And1000 uses S3, ht500E uses S4, htIP67 uses S5, htDF58 uses S6 and htIP67New
            // uses S7.
            ht777ExpandModules = new Hashtable();
            ht500And1000ExpandModules = new Hashtable();
            ht500EExpandModules = new Hashtable();
            htIP67ExpandModules = new Hashtable();
            htIP67NewExpandModules = new Hashtable();
            htDF58ExpandModules = new Hashtable();
            // htExpModules holds the last parsed query reply, keyed by marker byte. The query
            // worker clears and refills it, and both language menu handlers render it again, so
            // switching language after a query redraws the same data with translated headers and
            // type texts.
            htExpModules = new Hashtable();

            //本地IP值/模块IP值
            bLocalIPAddress = new byte[4];
            // bModuleIPAddress must stay a four-byte array for three reasons: the search worker
            // copies four reply bytes into it in place, it builds an IPAddress from it, and a
            // failed search zeroes it with Array.Clear. bLocalIPAddress and bLocalGateWayAddress
            // are replaced through the out arguments of GetLocalIPAddress whenever an adapter is
            // chosen or refreshed.
            bModuleIPAddress = new byte[4];

            //搜索报文
            searchbuff = new byte[] {0x55, 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 16, 22};

            //添加当前耦合器IP报文
            getinfobuff = new byte[] {85, 85, 85, 02, 03, 04, 05, 16, 22};

            //搜索响应报文
            search_success = new byte[] {0x55, 0x01, 0x05, 0x04, 0x03, 0x02, 0x01, 16, 22};

            //载入语言文件
            xmlLanguage = new XmlDocument();

            // Language.xml is expected inside this folder. GetDefaultLanguage reads it at load,
            // and SetDefaultLanguage rewrites it on each menu choice. Like the code file paths,
            // this folder depends on the working directory, and the English default set next stays
            // in effect whenever the file cannot be read.
            strLanguageFilePath = Environment.CurrentDirectory + @"\Language";

            //默认为英文
            defaultLanguage = "English";
        }

        #endregion

        #region 委托方式更新界面数据

        #region 状态栏文本

        /// <summary>
        ///     设置状态栏文本
        /// </summary>
        /// <param name="statusLabel">StatusLabel控件</param>
        /// <param name="txt">标签文本</param>
        private void SetStatusLabelText(ToolStripStatusLabel statusLabel, string txt)
        {
            // Runs only on the UI thread. Worker code reaches it through
            // GeneratingSetStatusLabelTextEvent, which passes the message string as the sender
            // argument.
            statusLabel.Text = txt;
        }

        /// <summary>
        ///     设置状态条文本委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void GeneratingSetStatusLabelTextEvent(object sender, EventArgs e)
        {
            // Control.Invoke blocks the calling worker until the UI thread has run the delegate,
            // so the label is updated before the worker moves on. When called from the UI thread
            // itself, as the completion handlers and menu handlers do, Invoke runs the delegate
            // directly.
            var fun = new TwoParamsDelegate<ToolStripStatusLabel, string>(SetStatusLabelText);
            Invoke(fun, toolStripStatusLabel, sender.ToString());
        }

        #endregion

        #region 设置控件可用

        /// <summary>
        ///     设置控件可用
        /// </summary>
        /// <param name="ctls">集合</param>
        /// <param name="enable">可用状态</param>
        private void SetControlEnabled(List<Control> ctls, bool enable)
        {
            // Each caller builds a fresh list, so exactly the controls that caller named are
            // toggled. No state is kept between calls, and an empty list changes nothing.
            foreach (Control ctl in ctls)
            {
                ctl.Enabled = enable;
            }
        }

        /// <summary>
        ///     设置控件可用委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="ctls">控件</param>
        /// <param name="e">事件</param>
        private void GeneratingSetControlEnabledEvent(object sender, List<Control> ctls, EventArgs e)
        {
            // The flag travels as sender. A boxed false gives ToString() "False", which bool.Parse
            // accepts because it ignores case. Any sender whose text is not true or false throws
            // FormatException here, and inside a worker that lands in the worker's catch block as
            // a failed result.
            bool enable = bool.Parse(sender.ToString());
            var fun = new TwoParamsDelegate<List<Control>, bool>(SetControlEnabled);
            Invoke(fun, ctls, enable);
        }

        #endregion

        #region 设置控件文本

        /// <summary>
        ///     设置按钮文本
        /// </summary>
        /// <param name="ctl">控件</param>
        /// <param name="text">标签文本</param>
        private void SetControlText(Control ctl, string text)
        {
            ctl.Text = text;
        }

        /// <summary>
        ///     设置控件文本委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="ctl">控价</param>
        /// <param name="e">事件</param>
        private void GeneratingSetControlTextEvent(object sender, Control ctl, EventArgs e)
        {
            // The new caption travels as the sender argument and is turned into a string with
            // ToString(). An example is the searching caption shown on SerachModuleButton while
            // the search runs, which the completion handler later replaces.
            var fun = new TwoParamsDelegate<Control, string>(SetControlText);
            Invoke(fun, ctl, sender.ToString());
        }

        #endregion

        #region 设置TabPage可见

        /// <summary>
        ///     设置TabPage可用
        /// </summary>
        /// <param name="tabCtl">控件</param>
        /// <param name="visible">可见状态</param>
        private void SetControlVisible(Control tabCtl, bool visible)
        {
            // Used on moduleInfoTabControl. The search hides it; the query completion shows it on
            // success and keeps it hidden on failure, so stale tab contents are not on screen
            // between operations.
            tabCtl.Visible = visible;
        }

        /// <summary>
        ///     设置TabPage可见委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void GeneratingSetControlVisibleEvent(object sender, Control ctrl, EventArgs e)
        {
            // Unlike the enable helper, this one passes sender through unconverted to a bool
            // parameter, so sender must be a boxed bool. A string such as "true" would make the
            // delegate invocation throw instead of being parsed.
            var fun = new TwoParamsDelegate<Control, bool>(SetControlVisible);
            Invoke(fun, ctrl, sender);
        }

        #endregion

        #region 设置IP输入框值

        /// <summary>
        ///     设置IPv4输入框值
        /// </summary>
        /// <param name="ipinput">IP地址输入框控件</param>
        /// <param name="ipaddress">IP值</param>
        private void SetIPv4InputValue(IPv4Input ipinput, IPAddress ipaddress)
        {
            // Sets the control's Value on the UI thread; the helper below is the route for worker
            // threads.
            ipinput.Value = ipaddress;
        }

        /// <summary>
        ///     设置IP地址输入框值委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void GeneratingSetIPv4InputValueEvent(object sender, IPv4Input ipInput, EventArgs e)
        {
            // sender must be an IPAddress, since it is handed unchanged to the IPAddress
            // parameter. The search worker passes the address it built from the four reply bytes.
            var fun = new TwoParamsDelegate<IPv4Input, IPAddress>(SetIPv4InputValue);
            Invoke(fun, ipInput, sender);
        }

        #endregion

        #region 模块信息到界面

        /// <summary>
        ///     模块信息到界面
        /// </summary>
        /// <param name="htModuleInfos">哈希表</param>
        private void SetModuleInfoToInterface(Hashtable htModuleInfos)
        {
            //切到第一个TabPage
            moduleInfoTabControl.SelectedIndex = 0;

            // Hashtable enumeration order is not defined, so each case is written to stand on its
            // own. That is why case 7 reads the name from key 1 directly instead of relying on
            // case 1 having run first. The keys are the marker bytes stored by the query worker: 1
            // is the name, 2 the IP, 3 the gateway, 4 the mask, 5 the MAC, 6 the version and 7 the
            // expansion list.
            foreach (var htKey in htModuleInfos.Keys)
            {
                // The keys were added as boxed int markers, so Convert.ToInt32 yields the marker
                // value itself.
                int key = Convert.ToInt32(htKey);
                switch (key)
                {
                    case 1:
                    {
                        var moduleName = htModuleInfos[htKey].ToString();
                        ModuleTypeTextBox.Text = moduleName;

                        // Only the first matching test applies. Most tests use Contains, but the
                        // four tests further down compare whole names with Equals, so a name that
                        // extends one of them by a suffix does not stop at the shorter name's
                        // branch. The two text boxes receive the coupler's own input and output
                        // byte counts as text, and ExportExcelButton_Click later parses them back
                        // with int.TryParse.
                        if (moduleName.Contains("877"))
                        {
                            ModuleTypeTextBox.Text = "EIP Adapter";
                            localInputBytesTextBox.Text = "0";
                            localOutputBytesTextBox.Text = "0";
                        }
                        else if (moduleName.Contains("777-3NK"))
                        {
                            ModuleTypeTextBox.Text = "EIP Adapter";
                            localInputBytesTextBox.Text = "3";
                            localOutputBytesTextBox.Text = "3";
                        }
                        else if (moduleName.Contains("777-3NL"))
                        {
                            ModuleTypeTextBox.Text = "EIP Adapter";
                            localInputBytesTextBox.Text = "2";
                            localOutputBytesTextBox.Text = "2";
                        }
                        else if (moduleName.Contains("AU7 523-1N(L)22-EIP"))
                        {
                            ModuleTypeTextBox.Text = "EIP Adapter";
                            localInputBytesTextBox.Text = "2";
                            localOutputBytesTextBox.Text = "2";
                        }
                        else if (moduleName.Contains("523E-1NL22-EIP"))
                        {
                            ModuleTypeTextBox.Text = "SM523E-1NL22-EIP";
                            localInputBytesTextBox.Text = "34";
                            localOutputBytesTextBox.Text = "4";
                        }
                        else if (moduleName.Contains("AU7 531E-7RF22-EIP"))
                        {
                            ModuleTypeTextBox.Text = "AU7 531E-7RF22-EIP";
                            localInputBytesTextBox.Text = "16";
                            localOutputBytesTextBox.Text = "2";
                        }
                        else if (moduleName.Contains("AU7 531E-7RH22-EIP"))
                        {
                            ModuleTypeTextBox.Text = "AU7 531E-7RH22-EIP";
                            localInputBytesTextBox.Text = "32";
                            localOutputBytesTextBox.Text = "2";
                        }
                        else if (moduleName.Contains("AU7 531E-7PF22-EIP"))
                        {
                            ModuleTypeTextBox.Text = "AU7 531E-7PF22-EIP";
                            localInputBytesTextBox.Text = "16";
                            localOutputBytesTextBox.Text = "4";
                        }
                        else if (moduleName.Contains("AU7 531E-7PH22-EIP"))
                        {
                            ModuleTypeTextBox.Text = "AU7 531E-7PH22-EIP";
                            localInputBytesTextBox.Text = "32";
                            localOutputBytesTextBox.Text = "4";
                        }
                        else if (moduleName.Contains("AU7 1023-EIP") || moduleName.Contains("AU7 1123-xxx16-EIP") ||
                                 moduleName.Contains("AU7 1123-xxx12-EIP") || moduleName.Contains("AU7 1123-xxx8-EIP")
                                 || moduleName.Contains("AU7 1122-xxx16-EIP"))
                        {
                            ModuleTypeTextBox.Text = "EIP Adapter";
                            localInputBytesTextBox.Text = "2";
                            localOutputBytesTextBox.Text = "4";
                        }
                        else if (moduleName.Equals("GSIO-A-EIC"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "0";
                            localOutputBytesTextBox.Text = "0";
                        }
                        else if (moduleName.Equals("GSIO-A-EIC-X"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "4";
                            localOutputBytesTextBox.Text = "0";
                        }
                        else if (moduleName.Equals("GSIO-A-EIC-Y"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "2";
                            localOutputBytesTextBox.Text = "2";
                        }
                        else if (moduleName.Equals("GSIO-A-EIC-Z"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "0";
                            localOutputBytesTextBox.Text = "4";
                        }
                        else if (moduleName.Contains("AUEI M12-601212-PP") || moduleName.Contains("AUEI 12DIOP-BUS"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "6";
                            localOutputBytesTextBox.Text = "4";
                        }
                        else if (moduleName.Contains("AUEI M12-601212-NN") || moduleName.Contains("AUEI 12DION-BUS"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "8";
                            localOutputBytesTextBox.Text = "5";
                        }
                        else if (moduleName.Contains("AUEI M12-831200-2A4B"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "45";
                            localOutputBytesTextBox.Text = "51";
                        }
                        else if (moduleName.Contains("AUEI M12-831200-6A0B"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "46";
                            localOutputBytesTextBox.Text = "51";
                        }
                        else if (moduleName.Contains("AUEI M12-841608-8A0B"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "46";
                            localOutputBytesTextBox.Text = "53";
                        }
                        else if (moduleName.Contains("DF58-C-EN-IP"))
                        {
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "1";
                            localOutputBytesTextBox.Text = "0";
                        }
                        else
                        {
                            // An unrecognised name is shown as received, and both byte boxes are
                            // left empty rather than filled with a guessed value.
                            ModuleTypeTextBox.Text = moduleName;
                            localInputBytesTextBox.Text = "";
                            localOutputBytesTextBox.Text = "";
                        }

                        break;
                    }
                    // The version is stored as a string. Cases 2 to 5 cast their values to byte[],
                    // which throws InvalidCastException if another type was stored under those
                    // keys.
                    case 6:
                        ModuleVersionTextBox.Text = htModuleInfos[htKey].ToString();
                        break;
                    case 2:
                        // IPAddress(byte[]) builds an IPv4 address from a four-byte array, and the
                        // worker always stores exactly four bytes for markers 2, 3 and 4.
                        moduleIPv4Input.Value = new IPAddress((byte[]) htModuleInfos[htKey]);
                        break;
                    case 3:
                        moduleGateWayIPv4Input.Value = new IPAddress((byte[]) htModuleInfos[htKey]);
                        break;
                    case 4:
                        moduleNetMaskIPv4Input.Value = new IPAddress((byte[]) htModuleInfos[htKey]);
                        break;
                    case 5:
                        moduleMACAddrInput.MACBytes = (byte[]) htModuleInfos[htKey];
                        break;
                    case 7:
                    {
                        // Existing columns are removed before the new tables are built and bound
                        // further down.
                        expandModuleInfoDataGridView.Columns.Clear();

                        // Key 1 must be present in the table. htModuleInfos[1] looks up a boxed
                        // int 1, which equals the int marker the worker stored. Without a name
                        // entry the indexer returns null and ToString throws.
                        var moduleType = htModuleInfos[1].ToString();
                        string expandModuleInfo = htModuleInfos[htKey].ToString();
                        // The worker packs the list as the count followed by one record per
                        // module. Records are separated by '|', and the decimal fields inside a
                        // record by ';'. Example: two modules with bytes 16,2,0 and 33,0,1 arrive
                        // as "2|16;2;0|33;0;1", which splits into the parts "2", "16;2;0" and
                        // "33;0;1".
                        var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                        //扩展模块总个数,个位数
                        int expandModuleNum = Convert.ToInt32(expandModuleInfos[0]);
                        // A count of zero hides both grids and binds nothing. Every caller clears
                        // the view through SetModuleInfoClear first, which sets both DataSources
                        // to null, so an export afterwards reports that the module information is
                        // empty.
                        if (expandModuleNum > 0)
                        {
                            expandModuleInfoDataGridView.Visible = true;
                            expandMdlBytesGroupBox.Visible = true;


                            //模块信息
                            var dtExpandModules = new DataTable();
                            dtExpandModules.Clear();

                            // Column order matters more than the names. Rows below are filled by
                            // index: 0 is the code, 1 the name, 2 the type, 3 the bytes and 4 the
                            // start address. The export writes this table as it stands from row
                            // 11.
                            if (defaultLanguage == "English")
                            {
                                dtExpandModules.Columns.Add("ModuleCode");
                                dtExpandModules.Columns.Add("ModuleName");
                                dtExpandModules.Columns.Add("ModuleType");
                                dtExpandModules.Columns.Add("ModuleBytes");
                                dtExpandModules.Columns.Add("ModuleStartAddr");
                            }
                            else
                            {
                                dtExpandModules.Columns.Add("模块编码");
                                dtExpandModules.Columns.Add("模块名称");
                                dtExpandModules.Columns.Add("模块类型");
                                dtExpandModules.Columns.Add("模块字节数");
                                dtExpandModules.Columns.Add("模块起始地址");
                            }

                            //模块总字节数
                            var dtExpandBytes = new DataTable();
                            dtExpandBytes.Clear();
                            // The summary table starts with two total columns. Indexes 0 and 1 are
                            // filled at the end, and the export reads them by index from Rows[0].
                            if (defaultLanguage == "English")
                            {
                                dtExpandBytes.Columns.Add("InputTotalBytes");
                                dtExpandBytes.Columns.Add("OutputTotalBytes");
                            }
                            else
                            {
                                dtExpandBytes.Columns.Add("输入总字节数");
                                dtExpandBytes.Columns.Add("输出总字节数");
                            }

                            //877
                            if (moduleType.Contains("877")
                                || moduleType.Contains("523-1N(L)22-EIP")
                                || moduleType.Contains("523E-1NL22-EIP")
                                || moduleType.Contains("531E-7RF22-EIP")
                                || moduleType.Contains("531E-7RH22-EIP")
                                || moduleType.Contains("531E-7PF22-EIP")
                                || moduleType.Contains("531E-7PH22-EIP")
                                || moduleType.Contains("1023-EIP")
                                || moduleType.Contains("1123-xxx16-EIP")
                                || moduleType.Contains("1123-xxx12-EIP")
                                || moduleType.Contains("1123-xxx8-EIP")
                                || moduleType.Contains("1122-xxx16-EIP")
                                || moduleType.Equals("GSIO-A-EIC")
                                || moduleType.Equals("GSIO-A-EIC-X")
                                || moduleType.Equals("GSIO-A-EIC-Y")
                                || moduleType.Equals("GSIO-A-EIC-Z")
                                || moduleType.Equals("AUEI M12-601212-PP")
                                || moduleType.Equals("AUEI M12-601212-NN")
                                || moduleType.Contains("AUEI M12-831200-2A4B")
                                || moduleType.Contains("AUEI M12-831200-6A0B")
                                || moduleType.Contains("AUEI M12-841608-8A0B")
                                || moduleType.Contains("AUEI 12DIOP-BUS")
                                || moduleType.Contains("AUEI 12DION-BUS"))
                            {
                                // Couplers in the name list above get two more summary columns,
                                // indexes 2 and 3, filled at the end from the third counter pair.
                                // ExportTags_DoWorkEventHandler writes those cells only when the
                                // table has more than two columns. The five-field model and the
                                // two names read through ht777ExpandModules are not in that list,
                                // so their summary keeps two columns.
                                if (defaultLanguage == "English")
                                {
                                    dtExpandBytes.Columns.Add("ModuleStartAddrOfInfoArea");
                                    dtExpandBytes.Columns.Add("ModuleStartAddrOfConfigArea");
                                }
                                else
                                {
                                    dtExpandBytes.Columns.Add("模块信息区起始地址");
                                    dtExpandBytes.Columns.Add("模块配置区起始地址");
                                }
                            }

                            // Three counter pairs track input and output offsets. Each pair is
                            // seeded below with the coupler's own byte counts, matching the local
                            // byte boxes of case 1, so the first expansion module's start address
                            // equals the coupler's local size. Every record branch adds the same
                            // amounts to all three pairs, so the pairs stay equal. The one
                            // exception is that the third pair is not seeded for the two
                            // ht777ExpandModules names, whose summary never reads it.
                            int inputTotalBytes = 0;
                            int outputTotalBytes = 0;

                            int inputTotalBytes1 = 0;
                            int outputTotalBytes1 = 0;

                            int inputTotalBytes2 = 0;
                            int outputTotalBytes2 = 0;


                            //配置地址区
                            if (moduleType.Contains("523-1N(L)22-EIP"))
                            {
                                // Example: a coupler matching this first test starts at 2 input
                                // and 2 output bytes, so its first input module and its first
                                // output module both start at address 2. A name matching no test
                                // in this chain keeps every counter at 0.
                                inputTotalBytes = 2;
                                outputTotalBytes = 2;

                                inputTotalBytes1 = 2;
                                outputTotalBytes1 = 2;

                                inputTotalBytes2 = 2;
                                outputTotalBytes2 = 2;
                            }
                            else if (moduleType.Contains("523E-1NL22-EIP"))
                            {
                                inputTotalBytes = 34;
                                outputTotalBytes = 4;

                                inputTotalBytes1 = 34;
                                outputTotalBytes1 = 4;

                                inputTotalBytes2 = 34;
                                outputTotalBytes2 = 4;
                            }
                            else if (moduleType.Contains("531E-7RF22-EIP"))
                            {
                                inputTotalBytes = 16;
                                outputTotalBytes = 2;

                                inputTotalBytes1 = 16;
                                outputTotalBytes1 = 2;

                                inputTotalBytes2 = 16;
                                outputTotalBytes2 = 2;
                            }
                            else if (moduleType.Contains("531E-7RH22-EIP"))
                            {
                                inputTotalBytes = 32;
                                outputTotalBytes = 2;

                                inputTotalBytes1 = 32;
                                outputTotalBytes1 = 2;

                                inputTotalBytes2 = 32;
                                outputTotalBytes2 = 2;
                            }
                            else if (moduleType.Contains("531E-7PF22-EIP"))
                            {
                                inputTotalBytes = 16;
                                outputTotalBytes = 4;

                                inputTotalBytes1 = 16;
                                outputTotalBytes1 = 4;

                                inputTotalBytes2 = 16;
                                outputTotalBytes2 = 4;
                            }
                            else if (moduleType.Contains("531E-7PH22-EIP"))
                            {
                                inputTotalBytes = 32;
                                outputTotalBytes = 4;

                                inputTotalBytes1 = 32;
                                outputTotalBytes1 = 4;

                                inputTotalBytes2 = 32;
                                outputTotalBytes2 = 4;
                            }
                            else if (moduleType.Contains("1023-EIP") || moduleType.Contains("1123-xxx16-EIP") ||
                                     moduleType.Contains("1123-xxx12-EIP") || moduleType.Contains("1123-xxx8-EIP") ||
                                     moduleType.Contains("1122-xxx16-EIP"))
                            {
                                inputTotalBytes = 2;
                                outputTotalBytes = 4;

                                inputTotalBytes1 = 2;
                                outputTotalBytes1 = 4;

                                inputTotalBytes2 = 2;
                                outputTotalBytes2 = 4;
                            }
                            else if (moduleType.Contains("777-3NK"))
                            {
                                // Only the first two pairs are seeded for this name. The third
                                // pair is not read for it, because it is not in the summary list
                                // at the end.
                                inputTotalBytes = 3;
                                outputTotalBytes = 3;

                                inputTotalBytes1 = 3;
                                outputTotalBytes1 = 3;
                            }
                            else if (moduleType.Contains("777-3NL"))
                            {
                                inputTotalBytes = 2;
                                outputTotalBytes = 2;

                                inputTotalBytes1 = 2;
                                outputTotalBytes1 = 2;
                            }
                            else if (moduleType.Equals("GSIO-A-EIC"))
                            {
                                inputTotalBytes = 0;
                                outputTotalBytes = 0;

                                inputTotalBytes1 = 0;
                                outputTotalBytes1 = 0;

                                inputTotalBytes2 = 0;
                                outputTotalBytes2 = 0;
                            }
                            else if (moduleType.Equals("GSIO-A-EIC-X"))
                            {
                                inputTotalBytes = 4;
                                outputTotalBytes = 0;

                                inputTotalBytes1 = 4;
                                outputTotalBytes1 = 0;

                                inputTotalBytes2 = 4;
                                outputTotalBytes2 = 0;
                            }
                            else if (moduleType.Equals("GSIO-A-EIC-Y"))
                            {
                                inputTotalBytes = 2;
                                outputTotalBytes = 2;

                                inputTotalBytes1 = 2;
                                outputTotalBytes1 = 2;

                                inputTotalBytes2 = 2;
                                outputTotalBytes2 = 2;
                            }
                            else if (moduleType.Equals("GSIO-A-EIC-Z"))
                            {
                                inputTotalBytes = 0;
                                outputTotalBytes = 4;

                                inputTotalBytes1 = 0;
                                outputTotalBytes1 = 4;

                                inputTotalBytes2 = 0;
                                outputTotalBytes2 = 4;
                            }
                            else if (moduleType.Equals("AUEI M12-601212-PP") || moduleType.Equals("AUEI 12DIOP-BUS"))
                            {
                                inputTotalBytes = 6;
                                outputTotalBytes = 4;

                                inputTotalBytes1 = 6;
                                outputTotalBytes1 = 4;

                                inputTotalBytes2 = 6;
                                outputTotalBytes2 = 4;
                            }
                            else if (moduleType.Equals("AUEI M12-601212-NN") || moduleType.Equals("AUEI 12DION-BUS"))
                            {
                                inputTotalBytes = 8;
                                outputTotalBytes = 5;

                                inputTotalBytes1 = 8;
                                outputTotalBytes1 = 5;

                                inputTotalBytes2 = 8;
                                outputTotalBytes2 = 5;
                            }
                            else if (moduleType.Contains("AUEI M12-831200-2A4B"))
                            {
                                inputTotalBytes = 45;
                                outputTotalBytes = 51;

                                inputTotalBytes1 = 45;
                                outputTotalBytes1 = 51;

                                inputTotalBytes2 = 45;
                                outputTotalBytes2 = 51;
                            }
                            else if (moduleType.Contains("AUEI M12-831200-6A0B"))
                            {
                                inputTotalBytes = 46;
                                outputTotalBytes = 51;

                                inputTotalBytes1 = 46;
                                outputTotalBytes1 = 51;

                                inputTotalBytes2 = 46;
                                outputTotalBytes2 = 51;
                            }
                            else if (moduleType.Contains("AUEI M12-841608-8A0B"))
                            {
                                inputTotalBytes = 46;
                                outputTotalBytes = 53;

                                inputTotalBytes1 = 46;
                                outputTotalBytes1 = 53;

                                inputTotalBytes2 = 46;
                                outputTotalBytes2 = 53;
                            }
                            else if (moduleType.Contains("DF58-C-EN-IP"))
                            {
                                inputTotalBytes = 1;
                                outputTotalBytes = 0;

                                inputTotalBytes1 = 1;
                                outputTotalBytes1 = 0;

                                inputTotalBytes2 = 1;
                                outputTotalBytes2 = 0;
                            }

                            // The loop covers every part, including the leading count. Only parts
                            // containing ';' become rows, so the count part is skipped and a reply
                            // listing no modules adds nothing.
                            for (int s = 0; s < expandModuleInfos.Count(); s++)
                            {
                                var expardModuleInfo = expandModuleInfos[s];
                                if (expardModuleInfo.Contains(";"))
                                {
                                    var row = dtExpandModules.NewRow();

                                    // A three-field record holds the code, input bytes and output
                                    // bytes. A five-field record holds the code, input,
                                    // diagnostic, output and configuration bytes. The fields are
                                    // parsed as decimal because the worker wrote them by
                                    // concatenating ints.
                                    var moduleInfos = expardModuleInfo.Split(new char[] {';'});

                                    int moduleCode = 0;
                                    int moduleInfoBytes = 0;
                                    int moduleDiagBytes = 0;
                                    int moduleOutputBytes = 0;
                                    int moduleCfgBytes = 0;
                                    // This whole-name Equals must agree with the worker, which
                                    // also compares the whole name before reading five bytes per
                                    // module. Otherwise the field count here would not match the
                                    // record that was packed.
                                    if (moduleType.Equals("DF58-C-EN-IP"))
                                    {
                                        moduleCode = Convert.ToInt32(moduleInfos[0]);
                                        moduleInfoBytes = Convert.ToInt32(moduleInfos[1]);
                                        moduleDiagBytes = Convert.ToInt32(moduleInfos[2]);
                                        moduleOutputBytes = Convert.ToInt32(moduleInfos[3]);
                                        moduleCfgBytes = Convert.ToInt32(moduleInfos[4]);
                                    }
                                    else
                                    {
                                        moduleCode = Convert.ToInt32(moduleInfos[0]);
                                        moduleInfoBytes = Convert.ToInt32(moduleInfos[1]);
                                        moduleOutputBytes = Convert.ToInt32(moduleInfos[2]);
                                    }

                                    // Convert.ToString(value, 16) gives lower-case hex without
                                    // padding, so code 26 becomes "0x1a" and code 5 becomes "0x5".
                                    string strModuleCode = "0x" + Convert.ToString(moduleCode, 16);
                                    string strModuleType = string.Empty;

                                    string strModuleName = string.Empty;
                                    // Picks the name table by coupler family. Names in this list
                                    // use language-dependent texts, and the ht777ExpandModules
                                    // pair is handled in the else-if further down. A name in
                                    // neither list leaves the row with an empty name and an empty
                                    // type, and its byte columns unset.
                                    if (moduleType.Contains("877")
                                        || moduleType.Contains("523-1N(L)22-EIP")
                                        || moduleType.Contains("523E-1NL22-EIP")
                                        || moduleType.Contains("531E-7RF22-EIP")
                                        || moduleType.Contains("531E-7RH22-EIP")
                                        || moduleType.Contains("531E-7PF22-EIP")
                                        || moduleType.Contains("531E-7PH22-EIP")
                                        || moduleType.Contains("1023-EIP")
                                        || moduleType.Contains("1123-xxx16-EIP")
                                        || moduleType.Contains("1123-xxx12-EIP")
                                        || moduleType.Contains("1123-xxx8-EIP")
                                        || moduleType.Contains("1122-xxx16-EIP")
                                        || moduleType.Equals("GSIO-A-EIC")
                                        || moduleType.Equals("GSIO-A-EIC-X")
                                        || moduleType.Equals("GSIO-A-EIC-Y")
                                        || moduleType.Equals("GSIO-A-EIC-Z")
                                        || moduleType.Equals("AUEI M12-601212-PP")
                                        || moduleType.Equals("AUEI M12-601212-NN")
                                        || moduleType.Contains("AUEI M12-831200-2A4B")
                                        || moduleType.Contains("AUEI M12-831200-6A0B")
                                        || moduleType.Contains("AUEI M12-841608-8A0B")
                                        || moduleType.Equals("AUEI 12DIOP-BUS")
                                        || moduleType.Equals("AUEI 12DION-BUS")
                                        || moduleType.Contains("DF58-C-EN-IP"))
                                    {
                                        // These couplers share ht877ExpandModules. When the
                                        // coupler name has no "-H" but the table name does, every
                                        // "-H" is removed, so a table entry such as "ABC-H" is
                                        // shown as "ABC".
                                        if (moduleType.Contains("877")
                                            || moduleType.Equals("GSIO-A-EIC")
                                            || moduleType.Equals("GSIO-A-EIC-X")
                                            || moduleType.Equals("GSIO-A-EIC-Y")
                                            || moduleType.Equals("GSIO-A-EIC-Z"))
                                        {
                                            // The lookup uses the int moduleCode, and the tables
                                            // were filled with int keys from Convert.ToByte, so
                                            // the boxed values compare equal. A missing code
                                            // leaves strModuleName empty, and the check further
                                            // down turns that into the unknown-name text.
                                            if (ht877ExpandModules.ContainsKey(moduleCode))
                                            {
                                                strModuleName = ht877ExpandModules[moduleCode].ToString();
                                            }
                                            if (!moduleType.Contains("-H") && strModuleName.Contains("-H"))
                                            {
                                                strModuleName = strModuleName.Replace("-H", "");
                                            }
                                        }
                                        else if (moduleType.Contains("523-1N(L)22-EIP")
                                                 || moduleType.Contains("1023-EIP")
                                                 || moduleType.Contains("1123-xxx16-EIP")
                                                 || moduleType.Contains("1123-xxx12-EIP")
                                                 || moduleType.Contains("1123-xxx8-EIP")
                                                 || moduleType.Contains("1122-xxx16-EIP"))
                                        {
                                            if (ht500And1000ExpandModules.ContainsKey(moduleCode))
                                            {
                                                strModuleName = ht500And1000ExpandModules[moduleCode].ToString();
                                                // For couplers whose name contains "1023-EIP", the
                                                // table text is rewritten: any "1122" becomes
                                                // "1022", and otherwise any "1123" becomes "1023".
                                                // Replace changes nothing when the text is absent.
                                                if (moduleType.Contains("1023-EIP"))
                                                {
                                                    if (strModuleName.Contains("1122"))
                                                    {
                                                        strModuleName = strModuleName.Replace("1122", "1022");
                                                    }
                                                    else
                                                    {
                                                        strModuleName = strModuleName.Replace("1123", "1023");
                                                    }
                                                }
                                            }
                                        }
                                        else if (moduleType.Contains("523E-1NL22-EIP")
                                                 || moduleType.Contains("531E-7RF22-EIP")
                                                 || moduleType.Contains("531E-7RH22-EIP")
                                                 || moduleType.Contains("531E-7PF22-EIP")
                                                 || moduleType.Contains("531E-7PH22-EIP"))
                                        {
                                            // The five model names in this test read their names
                                            // from ht500EExpandModules unchanged.
                                            if (ht500EExpandModules.ContainsKey(moduleCode))
                                            {
                                                strModuleName = ht500EExpandModules[moduleCode].ToString();
                                            }
                                        }
                                        else if (moduleType.Contains("AUEI M12-601212-PP")
                                                 || moduleType.Contains("AUEI M12-601212-NN")
                                                 || moduleType.Contains("AUEI M12-831200-2A4B")
                                                 || moduleType.Contains("AUEI M12-831200-6A0B")
                                                 || moduleType.Contains("AUEI M12-841608-8A0B"))
                                        {
                                            // Names in this test read htIP67ExpandModules. The two
                                            // names in the next test read htIP67NewExpandModules,
                                            // and five-field records read htDF58ExpandModules.
                                            if (htIP67ExpandModules.ContainsKey(moduleCode))
                                            {
                                                strModuleName = htIP67ExpandModules[moduleCode].ToString();
                                            }
                                        }
                                        else if (moduleType.Contains("AUEI 12DIOP-BUS")
                                                 || moduleType.Contains("AUEI 12DION-BUS"))
                                        {
                                            if (htIP67NewExpandModules.ContainsKey(moduleCode))
                                            {
                                                strModuleName = htIP67NewExpandModules[moduleCode].ToString();
                                            }
                                        }
                                        else if (moduleType.Contains("DF58-C-EN-IP"))
                                        {
                                            if (htDF58ExpandModules.ContainsKey(moduleCode))
                                            {
                                                strModuleName = htDF58ExpandModules[moduleCode].ToString();
                                            }
                                        }

                                        // An empty name means the code was not in the chosen
                                        // table. The row then gets the unknown-name text, its type
                                        // stays empty, columns 3 and 4 stay DBNull and no counter
                                        // moves. Later modules' start addresses therefore leave
                                        // out the unknown module's bytes.
                                        if (!strModuleName.Equals(""))
                                        {
                                            // The type depends only on which of the input and
                                            // output byte counts are non-zero; diagnostic and
                                            // configuration bytes do not affect it. For
                                            // three-field records, column 3 holds the module's own
                                            // size and column 4 holds the running offset in its
                                            // direction, taken before the size is added.
                                            if (moduleInfoBytes != 0 && moduleOutputBytes == 0)
                                            {
                                                if (defaultLanguage == "English")
                                                {
                                                    strModuleType = "Input";
                                                }
                                                else
                                                {
                                                    strModuleType = "输入";
                                                }

                                                // For a five-field input module, column 3 always
                                                // lists the input and diagnostic bytes and lists
                                                // configuration only when it is non-zero. Column 4
                                                // shows both running offsets. Then input grows by
                                                // input plus diagnostic, and output by
                                                // configuration. Example: counters 1 and 0 with
                                                // record 16;2;1;0;1 give column 4 "Input:1;
                                                // Output:0" and leave the counters at 4 and 1.
                                                if (moduleType.Equals("DF58-C-EN-IP"))
                                                {
                                                    if (moduleCfgBytes != 0)
                                                    {
                                                        if (defaultLanguage == "English")
                                                        {
                                                            row[3] = "Input:" + moduleInfoBytes + "; Diag:" +
                                                                     moduleDiagBytes + "; Config:" + moduleCfgBytes;
                                                        }
                                                        else
                                                        {
                                                            row[3] = "输入:" + moduleInfoBytes + "; 诊断:" +
                                                                     moduleDiagBytes + "; 配置:" + moduleCfgBytes;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (defaultLanguage == "English")
                                                        {
                                                            row[3] = "Input:" + moduleInfoBytes + "; Diag:" +
                                                                     moduleDiagBytes;
                                                        }
                                                        else
                                                        {
                                                            row[3] = "输入:" + moduleInfoBytes + "; 诊断:" +
                                                                     moduleDiagBytes;
                                                        }
                                                    }

                                                    if (defaultLanguage == "English")
                                                    {
                                                        row[4] = "Input:" + inputTotalBytes + "; Output:" +
                                                                 outputTotalBytes;
                                                    }
                                                    else
                                                    {
                                                        row[4] = "输入:" + inputTotalBytes + "; 输出:" +
                                                                 outputTotalBytes;
                                                    }

                                                    inputTotalBytes += moduleInfoBytes + moduleDiagBytes;
                                                    inputTotalBytes1 += moduleInfoBytes + moduleDiagBytes;
                                                    inputTotalBytes2 += moduleInfoBytes + moduleDiagBytes;

                                                    outputTotalBytes += moduleOutputBytes + moduleCfgBytes;
                                                    outputTotalBytes1 += moduleOutputBytes + moduleCfgBytes;
                                                    outputTotalBytes2 += moduleOutputBytes + moduleCfgBytes;
                                                }
                                                else
                                                {
                                                    // Example: the input counter starts at 2, and a
                                                    // module with 4 input bytes gets column 3 = 4 and
                                                    // column 4 = 2. The input counters then become 6 for
                                                    // the next input module.
                                                    row[3] = moduleInfoBytes;
                                                    row[4] = inputTotalBytes;

                                                    inputTotalBytes += moduleInfoBytes;
                                                    inputTotalBytes1 += moduleInfoBytes;
                                                    inputTotalBytes2 += moduleInfoBytes;
                                                }
                                            }
                                            else if (moduleInfoBytes == 0 && moduleOutputBytes != 0)
                                            {
                                                if (defaultLanguage == "English")
                                                {
                                                    strModuleType = "Output";
                                                }
                                                else
                                                {
                                                    strModuleType = "输出";
                                                }

                                                // For a five-field output module, diagnostic bytes
                                                // are listed only when non-zero, and configuration
                                                // bytes always. Both counters still advance
                                                // afterwards; input grows by the diagnostic count
                                                // alone, since input bytes are zero here.
                                                if (moduleType.Equals("DF58-C-EN-IP"))
                                                {
                                                    if (moduleDiagBytes != 0)
                                                    {
                                                        if (defaultLanguage == "English")
                                                        {
                                                            row[3] = "Diag:" + moduleDiagBytes + "; Output:" +
                                                                     moduleOutputBytes + "; Config:" + moduleCfgBytes;
                                                        }
                                                        else
                                                        {
                                                            row[3] = "诊断:" + moduleDiagBytes + "; 输出:" +
                                                                     moduleOutputBytes + "; 配置:" + moduleCfgBytes;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (defaultLanguage == "English")
                                                        {
                                                            row[3] = "Output:" + moduleOutputBytes + "; Config:" +
                                                                     moduleCfgBytes;
                                                        }
                                                        else
                                                        {
                                                            row[3] = "输出:" + moduleOutputBytes + "; 配置:" +
                                                                     moduleCfgBytes;
                                                        }
                                                    }

                                                    if (defaultLanguage == "English")
                                                    {
                                                        row[4] = "Input:" + inputTotalBytes + "; Output:" +
                                                                 outputTotalBytes;
                                                    }
                                                    else
                                                    {
                                                        row[4] = "输入:" + inputTotalBytes + "; 输出:" +
                                                                 outputTotalBytes;
                                                    }
                                                    outputTotalBytes += moduleOutputBytes + moduleCfgBytes;
                                                    outputTotalBytes1 += moduleOutputBytes + moduleCfgBytes;
                                                    outputTotalBytes2 += moduleOutputBytes + moduleCfgBytes;

                                                    inputTotalBytes += moduleInfoBytes + moduleDiagBytes;
                                                    inputTotalBytes1 += moduleInfoBytes + moduleDiagBytes;
                                                    inputTotalBytes2 += moduleInfoBytes + moduleDiagBytes;
                                                }
                                                else
                                                {
                                                    // Output start addresses come only from the output
                                                    // counter, independent of input modules. Example:
                                                    // with the output counter at 4, a module with 2
                                                    // output bytes gets column 3 = 2 and column 4 = 4,
                                                    // and the counter becomes 6.
                                                    row[3] = moduleOutputBytes;
                                                    row[4] = outputTotalBytes;

                                                    outputTotalBytes += moduleOutputBytes;
                                                    outputTotalBytes1 += moduleOutputBytes;
                                                    outputTotalBytes2 += moduleOutputBytes;
                                                }
                                            }
                                            else if (moduleInfoBytes != 0 && moduleOutputBytes != 0)
                                            {
                                                if (defaultLanguage == "English")
                                                {
                                                    strModuleType = "InOut";
                                                }
                                                else
                                                {
                                                    strModuleType = "输入输出";
                                                }

                                                // For a module with both directions, the bytes and
                                                // the two offsets are written as text and both
                                                // counters advance afterwards. The DataTable columns
                                                // were added without a type, so they hold strings
                                                // whether a branch assigns text or a number.
                                                if (moduleType.Equals("DF58-C-EN-IP"))
                                                {
                                                    if (defaultLanguage == "English")
                                                    {
                                                        row[3] = "Input:" + moduleInfoBytes + ",Diag:" +
                                                                 moduleDiagBytes + "; Output:" + moduleOutputBytes + ",Config:" + moduleCfgBytes;

                                                        row[4] = "Input:" + inputTotalBytes + "; Output:" +
                                                                 outputTotalBytes;
                                                    }
                                                    else
                                                    {
                                                        row[3] = "输入:" + moduleInfoBytes + ",诊断:" +
                                                                 moduleDiagBytes + "; 输出:" + moduleOutputBytes + ",配置:" + moduleCfgBytes;

                                                        row[4] = "输入:" + inputTotalBytes + "; 输出:" +
                                                                 outputTotalBytes;
                                                    }

                                                    // Example: counters 1 and 0 with record 33;2;1;1;2
                                                    // give column 4 "Input:1; Output:0". The counters
                                                    // then become 4 and 3, because input adds 2+1 and
                                                    // output adds 1+2.
                                                    inputTotalBytes += moduleInfoBytes + moduleDiagBytes;
                                                    outputTotalBytes += moduleOutputBytes + moduleCfgBytes;

                                                    inputTotalBytes1 += moduleInfoBytes + moduleDiagBytes;
                                                    outputTotalBytes1 += moduleOutputBytes + moduleCfgBytes;

                                                    inputTotalBytes2 += moduleInfoBytes + moduleDiagBytes;
                                                    outputTotalBytes2 += moduleOutputBytes + moduleCfgBytes;

                                                }
                                                else
                                                {
                                                    // Example: counters at 6 input and 4 output with a
                                                    // module of 2 input and 2 output bytes give column 4
                                                    // "Input:6; Output:4". The counters then become 8
                                                    // and 6.
                                                    if (defaultLanguage == "English")
                                                    {
                                                        row[3] = "Input:" + moduleInfoBytes + "; Output:" +
                                                                 moduleOutputBytes;
                                                        row[4] = "Input:" + inputTotalBytes + "; Output:" +
                                                                 outputTotalBytes;
                                                    }
                                                    else
                                                    {
                                                        row[3] = "输入:" + moduleInfoBytes + "; 输出:" +
                                                                 moduleOutputBytes;
                                                        row[4] = "输入:" + inputTotalBytes + "; 输出:" +
                                                                 outputTotalBytes;
                                                    }

                                                    inputTotalBytes += moduleInfoBytes;
                                                    outputTotalBytes += moduleOutputBytes;

                                                    inputTotalBytes1 += moduleInfoBytes;
                                                    outputTotalBytes1 += moduleOutputBytes;

                                                    inputTotalBytes2 += moduleInfoBytes;
                                                    outputTotalBytes2 += moduleOutputBytes;
                                                }
                                            }
                                            else if (moduleInfoBytes == 0 && moduleOutputBytes == 0)
                                            {
                                                // Both counts at zero mark a module with no process
                                                // data. Its row shows 0 and 0, and the counters do
                                                // not move.
                                                if (defaultLanguage == "English")
                                                {
                                                    strModuleType = "Power Module";
                                                }
                                                else
                                                {
                                                    strModuleType = "电源模块";
                                                }

                                                row[3] = moduleInfoBytes;
                                                row[4] = moduleOutputBytes;
                                            }
                                            else
                                            {
                                                if (defaultLanguage == "English")
                                                {
                                                    strModuleType = "Unknow Module Type";
                                                }
                                                else
                                                {
                                                    strModuleType = "未知的模块类型";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (defaultLanguage == "English")
                                            {
                                                strModuleName = "Unknow Module Name";
                                            }
                                            else
                                            {
                                                strModuleName = "未知的模块名称";
                                            }
                                        }
                                    }
                                    else if (moduleType.Contains("777-3NK") || moduleType.Contains("777-3NL"))
                                    {
                                        // This branch reads ht777ExpandModules. An absent code
                                        // gives the unknown-name text with empty type and byte
                                        // columns, and no counter moves.
                                        if (ht777ExpandModules.ContainsKey(moduleCode))
                                        {
                                            strModuleName = ht777ExpandModules[moduleCode].ToString();
                                            // The same offset rules as the three-field path above
                                            // apply here. Column 3 gets the module's size, and
                                            // column 4 gets the offset in its direction before
                                            // that size is added.
                                            if (moduleInfoBytes != 0 && moduleOutputBytes == 0)
                                            {
                                                strModuleType = "输入";
                                                row[3] = moduleInfoBytes;
                                                row[4] = inputTotalBytes;

                                                inputTotalBytes += moduleInfoBytes;
                                                inputTotalBytes1 += moduleInfoBytes;
                                                inputTotalBytes2 += moduleInfoBytes;
                                            }
                                            else if (moduleInfoBytes == 0 && moduleOutputBytes != 0)
                                            {
                                                strModuleType = "输出";
                                                row[3] = moduleOutputBytes;
                                                row[4] = outputTotalBytes;

                                                outputTotalBytes += moduleOutputBytes;
                                                outputTotalBytes1 += moduleOutputBytes;
                                                outputTotalBytes2 += moduleOutputBytes;
                                            }
                                            else if (moduleInfoBytes != 0 && moduleOutputBytes != 0)
                                            {
                                                strModuleType = "输入输出";
                                                row[3] = "输入:" + moduleInfoBytes + "; 输出:" + moduleOutputBytes;
                                                row[4] = "输入:" + inputTotalBytes + "; 输出:" + outputTotalBytes;

                                                inputTotalBytes += moduleInfoBytes;
                                                outputTotalBytes += moduleOutputBytes;

                                                inputTotalBytes1 += moduleInfoBytes;
                                                outputTotalBytes1 += moduleOutputBytes;

                                                inputTotalBytes2 += moduleInfoBytes;
                                                outputTotalBytes2 += moduleOutputBytes;
                                            }
                                            else
                                            {
                                                strModuleType = "未知的模块类型";
                                            }
                                        }
                                        else
                                        {
                                            strModuleName = "未知的模块名称";
                                        }
                                    }

                                    // Each record containing ';' adds exactly one row, whether its
                                    // code was recognised or not. Row order and row count
                                    // therefore follow the module order in the reply, and
                                    // RowPostPaint numbers those rows from 1.
                                    row[0] = strModuleCode;
                                    row[1] = strModuleName;
                                    row[2] = strModuleType;
                                    dtExpandModules.Rows.Add(row); //添加行
                                }
                            }

                            // The totals default to plain numbers. For couplers in the list below,
                            // the module count is appended after a plus sign, so 6 input bytes
                            // with 2 modules give "6+2". Columns 2 and 3 then get the third
                            // counter pair, which for these couplers received the same seed and
                            // additions as the second.
                            string strInputTotalBytes = inputTotalBytes1.ToString();
                            string strOutputTotalBytes = outputTotalBytes1.ToString();
                            var dr = dtExpandBytes.NewRow();
                            if (moduleType.Contains("877")
                                || moduleType.Contains("523-1N(L)22-EIP")
                                || moduleType.Contains("523E-1NL22-EIP")
                                || moduleType.Contains("531E-7RF22-EIP")
                                || moduleType.Contains("531E-7RH22-EIP")
                                || moduleType.Contains("531E-7PF22-EIP")
                                || moduleType.Contains("531E-7PH22-EIP")
                                || moduleType.Contains("1023-EIP")
                                || moduleType.Contains("1123-xxx16-EIP")
                                || moduleType.Contains("1123-xxx12-EIP")
                                || moduleType.Contains("1123-xxx8-EIP")
                                || moduleType.Contains("1122-xxx16-EIP")
                                || moduleType.Equals("GSIO-A-EIC")
                                || moduleType.Equals("GSIO-A-EIC-X")
                                || moduleType.Equals("GSIO-A-EIC-Y")
                                || moduleType.Equals("GSIO-A-EIC-Z")
                                || moduleType.Equals("AUEI M12-601212-PP")
                                || moduleType.Equals("AUEI M12-601212-NN")
                                || moduleType.Contains("AUEI M12-831200-2A4B")
                                || moduleType.Contains("AUEI M12-831200-6A0B")
                                || moduleType.Contains("AUEI M12-841608-8A0B")
                                || moduleType.Contains("AUEI 12DIOP-BUS")
                                || moduleType.Contains("AUEI 12DION-BUS"))
                            {
                                strInputTotalBytes = inputTotalBytes1 + "+" + expandModuleNum;
                                strOutputTotalBytes = outputTotalBytes1 + "+" + expandModuleNum;

                                // Cells 2 and 3 are set only for couplers in this list, the same
                                // list that gave their summary table those columns.
                                dr[2] = inputTotalBytes2;
                                dr[3] = outputTotalBytes2;
                            }

                            dr[0] = strInputTotalBytes;
                            dr[1] = strOutputTotalBytes;
                            dtExpandBytes.Rows.Add(dr);

                            //绑定表格
                            expandModuleInfoDataGridView.DataSource = dtExpandModules;
                            // Binding replaces any earlier table. ExportExcelButton_Click later
                            // reads both DataSources back with "as DataTable", so they must stay
                            // DataTable instances.
                            expandMdlBytesDataGridView.DataSource = dtExpandBytes;

                            //禁用列头单击排序功能
                            for (int i = 0; i < expandModuleInfoDataGridView.ColumnCount; i++)
                            {
                                // Sorting is switched off on both grids so the displayed row order
                                // stays the module order in which the start addresses were
                                // computed.
                                expandModuleInfoDataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                            for (int i = 0; i < expandMdlBytesDataGridView.ColumnCount; i++)
                            {
                                expandMdlBytesDataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                        }
                        else
                        {
                            // With no expansion modules both grids are hidden. They become visible
                            // again the next time a rendered reply lists at least one module.
                            expandMdlBytesGroupBox.Visible = false;
                            expandModuleInfoDataGridView.Visible = false;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        ///     模块信息到界面委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void GeneratingSetModuleInfoToInterfaceEvent(object sender, EventArgs e)
        {
            // sender carries the Hashtable. Invoke runs the rendering on the UI thread, and the
            // worker waits until it finishes, so the worker does not touch htExpModules again
            // while it is being read.
            var fun = new OneParamsDelegate<Hashtable>(SetModuleInfoToInterface);
            Invoke(fun, sender);
        }

        #endregion

        #region 模块信息清空

        /// <summary>
        ///     模块信息清空
        /// </summary>
        private void SetModuleInfoClear(object b)
        {
            ModuleTypeTextBox.Text = string.Empty;
            ModuleVersionTextBox.Text = string.Empty;
            var ipaddr = new IPAddress(new byte[4]);
            moduleIPv4Input.Value = ipaddr;
            moduleGateWayIPv4Input.Value = ipaddr;
            moduleNetMaskIPv4Input.Value = ipaddr;
            moduleMACAddrInput.MACBytes = new byte[6];
            localInputBytesTextBox.Text = string.Empty;
            localOutputBytesTextBox.Text = string.Empty;
            expandModuleInfoDataGridView.DataSource = null;
            expandMdlBytesDataGridView.DataSource = null;
        }

        /// <summary>
        ///     模块信息清空委托事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void GeneratingSetModuleInfoClearEvent(object sender, EventArgs e)
        {
            // sender is handed through unchanged; the callers pass true.
            var fun = new OneParamsDelegate<object>(SetModuleInfoClear);
            Invoke(fun, sender);
        }

        #endregion

        #endregion

        #region 界面语言选择

        /// <summary>
        ///     加载界面文字
        /// </summary>
        /// <param name="language">语言环境</param>
        /// <returns>加载结果</returns>
        private bool LoadFormLanguage(string language)
        {
            // Any language other than "English" selects the Chinese texts. The two tab page
            // captions are assigned twice in each branch, and the second assignment wins. The
            // method always returns true.
            if (language == "English")
            {
                Text = "Network Module Search Configuration Software";
                languageToolStripMenuItem.Text = "Language";
                EnglishToolStripMenuItem.Text = "English";
                ChineseToolStripMenuItem.Text = "Chinese";

                LocalGroupBox.Text = "LocalNetworkInfomation";
                localNetworkLabel.Text = "NetworkChoose";
                QueryLocalIPButton.Text = "Flush";

                ModuleSearchGroupBox.Text = "QuerySlave";
                slaveIpAddrLabel.Text = "CurrSlaveIpAddr";
                SerachModuleButton.Text = "Serach";
                GetModuleInfoButton.Text = "Query";
                ExportExcelButton.Text = "Export";

                basicInfoTabPage.Text = "SlaveBasicInfomation";
                expandInfoTabPage.Text = "ExpandModulesInfomation";
                productNoLabel.Text = "ProductNo";
                ipAddrLabel.Text = "IPAddr";
                gatewayLabel.Text = "GateWay";
                netmaskLabel.Text = "NetMask";
                macAddrLabel.Text = "MACAddr";
                versionLabel.Text = "Version";
                localInputBytesLabel.Text = "LocalInBytes";
                localOutputBytesLabel.Text = "LocalOutBytes";

                basicInfoTabPage.Text = "SlaveBasicInformation";
                expandInfoTabPage.Text = "ExpandModulesInformation";
                expandMdlBytesGroupBox.Text = "ModulesTotalBytes";

                toolStripStatusLabel.Text = "Ready...";
            }
            else
            {
                Text = "网口模块搜索配置软件";
                languageToolStripMenuItem.Text = "语言";
                EnglishToolStripMenuItem.Text = "英文";
                ChineseToolStripMenuItem.Text = "中文";

                LocalGroupBox.Text = "本体网卡信息";
                localNetworkLabel.Text = "本地网卡选择";
                QueryLocalIPButton.Text = "刷新";

                ModuleSearchGroupBox.Text = "耦合器搜索查询";
                slaveIpAddrLabel.Text = "当前耦合器IP地址";
                SerachModuleButton.Text = "搜索";
                GetModuleInfoButton.Text = "信息查询";
                ExportExcelButton.Text = "信息导出";

                basicInfoTabPage.Text = "耦合器基本信息";
                expandInfoTabPage.Text = "扩展模块信息";
                productNoLabel.Text = "产品型号";
                ipAddrLabel.Text = "IP地址";
                gatewayLabel.Text = "网关";
                netmaskLabel.Text = "子网掩码";
                macAddrLabel.Text = "MAC地址";
                versionLabel.Text = "版本号";
                localInputBytesLabel.Text = "本体输入字节数";
                localOutputBytesLabel.Text = "本体输出字节数";

                basicInfoTabPage.Text = "耦合器基本信息";
                expandInfoTabPage.Text = "扩展模块信息";
                expandMdlBytesGroupBox.Text = "模块总字节数";

                toolStripStatusLabel.Text = "就绪...";
            }

            return true;
        }

        /// <summary>
        ///     读取语言参数
        /// </summary>
        /// <returns>成功/失败</returns>
        private bool GetDefaultLanguage()
        {
            // Returns false and leaves defaultLanguage unchanged, at the constructor's "English",
            // when the file is missing or the root element has a different name. XmlDocument.Load
            // throws on malformed XML, and a root without a Language attribute makes the indexer
            // return null, so both cases throw out of MainForm_Load. MainForm_Load ignores the
            // return value.
            string path = strLanguageFilePath + "\\Language.xml";
            if (!File.Exists(path))
            {
                return false;
            }

            //加载xml文件
            xmlLanguage.Load(path);

            XmlElement root = xmlLanguage.DocumentElement;
            if (root.Name != "Softimite")
            {
                return false;
            }

            defaultLanguage = root.Attributes["Language"].Value;
            // Only the exact value "English" checks the English item. Every other value checks the
            // Chinese item, matching the else branch of LoadFormLanguage.
            if (defaultLanguage == "English")
            {
                EnglishToolStripMenuItem.Checked = true;
                ChineseToolStripMenuItem.Checked = false;
            }
            else
            {
                EnglishToolStripMenuItem.Checked = false;
                ChineseToolStripMenuItem.Checked = true;
            }

            return true;
        }

        /// <summary>
        ///     设置语言参数
        /// </summary>
        /// <param name="language">选择语言</param>
        /// <returns>成功/失败</returns>
        private bool SetDefaultLanguage(string language)
        {
            // The file is read from disk again, the attribute is changed, and the whole document
            // is saved back. When the file is missing or its root differs, false is returned and
            // the new language lasts only until the program closes. The menu handlers ignore the
            // result.
            string path = strLanguageFilePath + "\\Language.xml";
            if (!File.Exists(path))
            {
                return false;
            }

            //加载xml文件
            xmlLanguage.Load(path);

            XmlElement root = xmlLanguage.DocumentElement; // 获取根节点
            if (root.Name != "Softimite")
            {
                return false;
            }

            //修改NodePath对应节点中的值
            root.Attributes["Language"].Value = language;

            //保存到文件中去
            xmlLanguage.Save(path);

            return true;
        }

        #endregion

        #region 网卡操作

        /// <summary>
        ///     获取本机IPv4地址
        /// </summary>
        /// <returns>IPv4地址</returns>
        private string GetLocalIPAddress()
        {
            //获取本机名
            string hostName = Dns.GetHostName();
            // 根据主机名获取IP地址
            IPAddress[] localip = Dns.GetHostEntry(hostName).AddressList;
            foreach (IPAddress item in localip)
            {
                if (item.AddressFamily == AddressFamily.InterNetwork)
                {
                    return item.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        ///     获取本地IPv4地址、Gateway
        /// </summary>
        /// <param name="adapter">网络适配器接口</param>
        /// <param name="ipaddress">IPv4地址</param>
        /// <param name="gatewayaddress">网关地址</param>
        /// <returns>成功/失败</returns>
        private bool GetLocalIPAddress(NetworkInterface adapter, out byte[] ipaddress, out byte[] gatewayaddress)
        {
            ipaddress = new byte[4];
            gatewayaddress = new byte[4];
            IPInterfaceProperties adapterProperties = adapter.GetIPProperties();

            UnicastIPAddressInformationCollection uniCast = adapterProperties.UnicastAddresses;
            foreach (UnicastIPAddressInformation uni in uniCast)
            {
                if (uni.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    //当前本机ip地址
                    ipaddress = uni.Address.GetAddressBytes();
                    break;
                }
            }

            // The gateway loop mirrors the address loop: IPv6 gateways are skipped, and the first
            // IPv4 gateway is kept.
            GatewayIPAddressInformationCollection gateways = adapterProperties.GatewayAddresses;
            foreach (GatewayIPAddressInformation gateway in gateways)
            {
                if (gateway.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    //本机网关地址
                    gatewayaddress = gateway.Address.GetAddressBytes();
                    break;
                }
            }
            return true;
        }

        /// <summary>
        ///     获取全部本机接口信息
        /// </summary>
        /// <returns>本机接口信息列表</returns>
        private NetworkInterface[] GetAllNetworkInterfaces()
        {
            // 获取本机全部接口
            NetworkInterface[] fNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            return fNetworkInterfaces;
        }

        /// <summary>
        ///     从接口列表获取本机特定的网卡描述信息
        /// </summary>
        /// <param name="description">搜索网卡名称</param>
        /// <returns>网卡信息</returns>
        private NetworkInterface GetLocalNetworkInterface(string description)
        {
            NetworkInterface[] fNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var adapter in fNetworkInterfaces)
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    if (adapter.Description.IndexOf(description) > -1)
                    {
                        return adapter;
                    }
                }
            }

            return null;
        }

        #endregion

        #region 获取扩展码

        /// <summary>
        ///     获取877耦合器扩展模块编码
        /// </summary>
        private void Get877ExpandModuleCodes()
        {
            //清空内容
            ht877ExpandModules.Clear();
            // Each line of the code file has the form "code|name". The code is hex with an
            // optional 0x or 0X, and the name is the text up to any further '|'. The table is
            // cleared first so a reload does not keep old entries, and a missing file leaves it
            // empty. Keys are stored as int so they match the int moduleCode lookups in
            // SetModuleInfoToInterface.
            if (File.Exists(str877ExpandModuleCodeFileFullName))
            {
                using (var fs = new FileStream(str877ExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            // The prefix is removed by dropping the first two characters, so it
                            // has to stand at the start of the code even though Contains would
                            // find it anywhere.
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            // A one-character code is first parsed as decimal by Convert.ToInt32
                            // and then passed to ConvertClass.RowLen with width 2. Such a code
                            // must therefore be a decimal digit; a single hex letter throws
                            // FormatException.
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            // Convert.ToByte with base 16 accepts only 00 to FF, and a larger code
                            // throws OverflowException. A line without '|' makes
                            // expandModuleInfos[1] throw. Nothing here catches either exception,
                            // so both leave MainForm_Load.
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            // For a duplicate code the first name read is kept, and later lines
                            // with the same code are skipped.
                            if (!ht877ExpandModules.Contains(moduleID))
                            {
                                ht877ExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取777耦合器扩展模块编码
        /// </summary>
        private void Get777ExpandModuleCodes()
        {
            //清空内容
            ht777ExpandModules.Clear();
            // Uses the same line format and parsing rules as Get877ExpandModuleCodes, filling
            // ht777ExpandModules from its own file.
            if (File.Exists(str777ExpandModuleCodeFileFullName))
            {
                using (var fs = new FileStream(str777ExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            if (!ht777ExpandModules.Contains(moduleID))
                            {
                                ht777ExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取500耦合器扩展模块编码
        /// </summary>
        private void Get500And1000ExpandModuleCodes()
        {
            //清空内容
            ht500And1000ExpandModules.Clear();
            // Uses the same line format and rules as the other loaders, filling
            // ht500And1000ExpandModules. Names from this table are rewritten later for one coupler
            // family.
            if (File.Exists(str500And1000ExpandModuleCodeFileFullName))
            {
                using (
                    var fs = new FileStream(str500And1000ExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            if (!ht500And1000ExpandModules.Contains(moduleID))
                            {
                                ht500And1000ExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取500E耦合器扩展模块编码
        /// </summary>
        private void Get500EExpandModuleCodes()
        {
            //清空内容
            ht500EExpandModules.Clear();
            // Uses the same line format and rules as the other loaders, filling
            // ht500EExpandModules.
            if (File.Exists(str500EExpandModuleCodeFileFullName))
            {
                using (var fs = new FileStream(str500EExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            if (!ht500EExpandModules.Contains(moduleID))
                            {
                                ht500EExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取IP67耦合器扩展模块编码
        /// </summary>
        private void GetIP67ExpandModuleCodes()
        {
            //清空内容
            htIP67ExpandModules.Clear();
            // Uses the same line format and rules, filling htIP67ExpandModules. The method then
            // loads a second file into htIP67NewExpandModules, so one call refreshes both tables.
            if (File.Exists(strIP67ExpandModuleCodeFileFullName))
            {
                using (var fs = new FileStream(strIP67ExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            if (!htIP67ExpandModules.Contains(moduleID))
                            {
                                htIP67ExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }

            //清空内容
            htIP67NewExpandModules.Clear();
            // The second table is cleared and filled independently, so a missing second file
            // leaves it empty while the first table stays loaded.
            if (File.Exists(strIP67NewExpandModuleCodeFileFullName))
            {
                using (var fs = new FileStream(strIP67NewExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            if (!htIP67NewExpandModules.Contains(moduleID))
                            {
                                htIP67NewExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取DF58耦合器扩展模块编码
        /// </summary>
        private void GetDF58ExpandModuleCodes()
        {
            //清空内容
            htDF58ExpandModules.Clear();
            // Uses the same line format and rules, filling htDF58ExpandModules. That table serves
            // the five-field records.
            if (File.Exists(strDF58ExpandModuleCodeFileFullName))
            {
                using (var fs = new FileStream(strDF58ExpandModuleCodeFileFullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            string expandModuleInfo = sr.ReadLine();
                            var expandModuleInfos = expandModuleInfo.Split(new char[] {'|'});

                            string moduleCode = expandModuleInfos[0];
                            if (moduleCode.Contains("0x") || moduleCode.Contains("0X"))
                            {
                                moduleCode = moduleCode.Substring(2, moduleCode.Length - 2);
                            }
                            if (moduleCode.Length < 2)
                            {
                                moduleCode = ConvertClass.RowLen(Convert.ToInt32(moduleCode), 2);
                            }
                            int moduleID = Convert.ToByte(moduleCode, 16);
                            if (!htDF58ExpandModules.Contains(moduleID))
                            {
                                htDF58ExpandModules.Add(moduleID, expandModuleInfos[1]);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 搜索模块

        /// <summary>
        ///     开始搜索
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void search_DoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            // The catch turns every exception into a failed HandleResult, and the finally block
            // stores the result in e.Result on every path. search_RunWorkerCompletedEventHandler
            // therefore always receives a non-null result with a message.
            var result = new HandleResult();
            try
            {
                //禁用控件
                List<Control> disableCtls = new List<Control>();
                // All action controls are disabled through Invoke before any network work, and the
                // tab control is hidden. Because the buttons are off, the user cannot start
                // another worker, and module data from an earlier query stays off screen. The
                // completion handler enables the controls again.
                disableCtls.Clear();
                disableCtls.Add(curModuleIPv4Input);
                disableCtls.Add(QueryLocalIPButton);
                disableCtls.Add(SerachModuleButton);
                disableCtls.Add(GetModuleInfoButton);
                disableCtls.Add(ExportExcelButton);
                disableCtls.Add(networkCardComboBox);
                GeneratingSetControlEnabledEvent(false, disableCtls, null);
                GeneratingSetControlVisibleEvent(false, moduleInfoTabControl, null);
                if (defaultLanguage == "English")
                {
                    GeneratingSetControlTextEvent("Seraching...", SerachModuleButton, null);
                    GeneratingSetStatusLabelTextEvent("Seraching, please waiting...", null);
                }
                else
                {
                    GeneratingSetControlTextEvent("搜索中...", SerachModuleButton, null);
                    GeneratingSetStatusLabelTextEvent("正在搜索中，请稍等...", null);
                }

                //创建广播类
                string errMsg;
                // The broadcast socket is created only when it is not already open. The completion
                // handler always closes it, so each search creates it again with the current local
                // address from localIPv4Input.Text and port 2234.
                if (!broadcastHandle.Created)
                {
                    if (false == broadcastHandle.Create(localIPv4Input.Text, 2234, out errMsg))
                    {
                        if (defaultLanguage == "English")
                        {
                            throw new Exception("Failed to create a broadcast message connection：" + errMsg);
                        }
                        else
                        {
                            throw new Exception("创建广播报连接失败：" + errMsg);
                        }
                    }
                }

                //发送广播报
                int num = broadcastHandle.Send(searchbuff);
                // A send count of zero or less is treated as failure and reported without any
                // receive.
                if (num > 0)
                {
                    //ip地址
                    byte[] buff;

                    //暂停
                    Thread.Sleep(500);

                    //接收到的字节数
                    int recvnum = broadcastHandle.Receive(out buff);
                    // searchTimes counts sends. One send and one receive happen before the loop.
                    // Each pass that finds no accepted reply resends, increments the counter and
                    // receives again, and the pass that sees searchTimes at 10 gives up. That
                    // makes at most ten sends, each followed by a 500 ms pause and a receive,
                    // about five seconds in all.
                    int searchTimes = 1;

                    while (true)
                    {
                        // A reply is accepted when bytes were received and
                        // ConvertClass.ByteBuffEquals, given search_success and a length of 3,
                        // accepts it. The first accepted reply ends the loop, with either success
                        // or the subnet error, so no later reply is examined.
                        if ((recvnum > 0) && (buff != null) && (ConvertClass.ByteBuffEquals(buff, search_success, 3)))
                        {
                            //域头：0x55 0x01 0x05 0x04 0x03 0x02 0x01 + 配置的IP地址(4byte) + 命令类型(1byte) + 长度(1byte) + 命令内容(n1byte)
                            Array.Copy(buff, 3, bModuleIPAddress, 0, 4);

                            //模块(主站)IP
                            var moduleIP = new IPAddress(bModuleIPAddress);
                            // The found address is displayed before the subnet check, so it stays
                            // visible even when the search then fails. The completion handler
                            // clears only bModuleIPAddress.
                            GeneratingSetIPv4InputValueEvent(moduleIP, curModuleIPv4Input, null);

                            //最后一个字节不一样也可以
                            if (ConvertClass.ByteBuffEquals(bModuleIPAddress, bLocalIPAddress, 3))
                            {
                                // Success requires ByteBuffEquals to accept bModuleIPAddress
                                // against bLocalIPAddress with length 3. Otherwise the search
                                // stops with the subnet error instead of waiting for another
                                // reply.
                                break;
                            }

                            //网段不一致,退出
                            if (defaultLanguage == "English")
                            {
                                throw new Exception(
                                    "When the search is completed, the network segments of the module ip address and the local network card ip address are inconsistent, please modify the ip address network segment of the local network card is consistent with the module! ");
                            }
                            else
                            {
                                throw new Exception("搜索完成，模块IP地址和本地网卡IP地址的网段不一致，请修改本地网卡的IP地址网段与模块的一致！");
                            }
                        }
                        // This check runs after a reply was not accepted and before the next send,
                        // which gives the ten-attempt limit traced above.
                        if (searchTimes >= 10)
                        {
                            //退出
                            if (defaultLanguage == "English")
                            {
                                throw new Exception("Search ended, no modules exist!");
                            }
                            else
                            {
                                throw new Exception("搜索结束，不存在任何模块！");
                            }
                        }

                        //搜索报文发送
                        if (broadcastHandle.Send(searchbuff) <= 0)
                        {
                            // The socket is closed here before throwing, and the completion
                            // handler also calls Close.
                            broadcastHandle.Close();

                            //返回发送失败
                            if (defaultLanguage == "English")
                            {
                                throw new Exception("Send search message failed!");
                            }
                            else
                            {
                                throw new Exception("搜索报文发送失败！");
                            }
                        }

                        //搜索次数增加
                        ++searchTimes;

                        //暂停
                        Thread.Sleep(500);
                        // The new receive result replaces buff and recvnum for the check at the
                        // top of the next pass.
                        recvnum = broadcastHandle.Receive(out buff);
                    }
                }
                else
                {
                    // The very first send failed, so the socket is closed and the failure reported
                    // without any receive.
                    broadcastHandle.Close();

                    //返回发送失败
                    if (defaultLanguage == "English")
                    {
                        throw new Exception("Send search message failed!");
                    }
                    else
                    {
                        throw new Exception("搜索报文发送失败！");
                    }
                }


                // Success also travels as an Exception in ExceptionDetails, and the completion
                // handler shows its Message in the dialog.
                result.Result = true;
                if (defaultLanguage == "English")
                {
                    result.ExceptionDetails = new Exception("Search for success!");
                }
                else
                {
                    result.ExceptionDetails = new Exception("搜索成功！");
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.ExceptionDetails = ex;
            }
            finally
            {
                e.Result = result;
            }
        }

        /// <summary>
        ///     搜索完成后触发的事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void search_RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e)
        {
            //启用控件
            List<Control> enableCtls = new List<Control>();
            // This handler runs on the UI thread, because BackgroundWorker raises
            // RunWorkerCompleted on the thread that started it, so the Invoke helpers run
            // directly. The query and export buttons are left out of this list. The query button
            // is enabled below only after a successful search, and export stays disabled until a
            // later query succeeds.
            enableCtls.Clear();
            enableCtls.Add(curModuleIPv4Input);
            enableCtls.Add(QueryLocalIPButton);
            enableCtls.Add(SerachModuleButton);
            enableCtls.Add(networkCardComboBox);
            GeneratingSetControlEnabledEvent(true, enableCtls, null);

            if (defaultLanguage == "English")
            {
                GeneratingSetControlTextEvent("Search", SerachModuleButton, null);
                GeneratingSetStatusLabelTextEvent("Search completed...", null);
            }
            else
            {
                GeneratingSetControlTextEvent("搜索", SerachModuleButton, null);
                GeneratingSetStatusLabelTextEvent("搜索完成...", null);
            }

            //关闭套接字
            broadcastHandle.Close();

            //获取工作线程返回值
            var result = e.Result as HandleResult;

            //查询模块按钮可用标志
            enableCtls.Clear();
            enableCtls.Add(GetModuleInfoButton);

            // e.Result is always a HandleResult here, because the worker's finally block sets it
            // on every path.
            if (result.Result)
            {
                GeneratingSetControlEnabledEvent(true, enableCtls, null);
                MessageBox.Show(result.ExceptionDetails.Message, "Search", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            else
            {
                GeneratingSetControlEnabledEvent(false, enableCtls, null);
                // A failed search clears bModuleIPAddress in place, which keeps its four-byte
                // length.
                Array.Clear(bModuleIPAddress, 0, bModuleIPAddress.Length);
                MessageBox.Show(result.ExceptionDetails.Message, "Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 信息查询

        /// <summary>
        ///     开始查询
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void getInfo_DoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            // Follows the same result pattern as the search worker: every exception becomes a
            // failed HandleResult, and finally hands it to getInfo_RunWorkerCompletedEventHandler.
            var result = new HandleResult();
            try
            {
                //禁用控件
                List<Control> disableCtls = new List<Control>();
                // Controls are disabled and the displayed module data cleared before anything is
                // sent, so a failed query leaves empty fields instead of the previous module's
                // data.
                disableCtls.Clear();
                disableCtls.Add(curModuleIPv4Input);
                disableCtls.Add(QueryLocalIPButton);
                disableCtls.Add(SerachModuleButton);
                disableCtls.Add(GetModuleInfoButton);
                disableCtls.Add(ExportExcelButton);
                disableCtls.Add(networkCardComboBox);
                GeneratingSetControlEnabledEvent(false, disableCtls, null);
                if (defaultLanguage == "English")
                {
                    GeneratingSetControlTextEvent("Querying...", GetModuleInfoButton, null);
                    GeneratingSetStatusLabelTextEvent("Querying，please waiting...", null);
                }
                else
                {
                    GeneratingSetControlTextEvent("正在查询...", GetModuleInfoButton, null);
                    GeneratingSetStatusLabelTextEvent("查询中，请稍等...", null);
                }
                //清空界面数据
                GeneratingSetModuleInfoClearEvent(true, null);

                //创建连接
                string errMsg = string.Empty;
                // The UDP socket is created lazily from the local address and the found module
                // address in the two input boxes, on port 2234. The completion handler closes it,
                // so each query opens a new socket for whatever address the last search found.
                if (!udpSocketHandle.Created)
                {
                    if (false == udpSocketHandle.Create(localIPv4Input.Text, curModuleIPv4Input.Text, 2234, out errMsg))
                    {
                        if (defaultLanguage == "English")
                        {
                            throw new Exception("Failed to create connection：" + errMsg);
                        }
                        else
                        {
                            throw new Exception("创建连接失败：" + errMsg);
                        }
                    }
                }

                #region 模块信息获取

                //发送信息请求报文
                int num = udpSocketHandle.Send(getinfobuff, getinfobuff.Length, out errMsg);
                // One request, one 500 ms pause and one receive make up the exchange; unlike the
                // search, there is no retry loop.
                if (num > 0)
                {
                    //模块信息，暂停500ms
                    Thread.Sleep(500);
                    byte[] buff = udpSocketHandle.Receive(out errMsg);
                    if (buff != null)
                    {
                        //注意：模块信息的头 0x55 0x03
                        if (!ConvertClass.ByteBuffEquals(buff, new byte[] {0x55, 0x03}, 2))
                        {
                            if (defaultLanguage == "English")
                            {
                                throw new Exception("Returned module message header error:0x" +
                                                    Convert.ToString(buff[0], 16) + " 0x" +
                                                    Convert.ToString(buff[1], 16));
                            }
                            else
                            {
                                throw new Exception("返回的模块信息头错误：0x" + Convert.ToString(buff[0], 16) + " 0x" +
                                                    Convert.ToString(buff[1], 16));
                            }
                        }

                        //模块信息长度（扣除前4个字节的域头）
                        byte[] byteLength = new byte[2];
                        // Bytes 2 and 3 hold the payload length. BitConverter.ToInt16 uses the
                        // machine's byte order, which is little-endian on usual Windows hardware.
                        // Example: a 60-byte reply must carry 56, bytes 0x38 then 0x00, to pass
                        // this check.
                        Array.Copy(buff, 2, byteLength, 0, 2);
                        num = BitConverter.ToInt16(byteLength, 0);
                        if (num != buff.Length - 4)
                        {
                            if (defaultLanguage == "English")
                            {
                                throw new Exception("Incorrect module information length was returned:" + errMsg);
                            }
                            else
                            {
                                throw new Exception("返回的模块信息长度错误：" + errMsg);
                            }
                        }

                        //获取扩展模块信息
                        htExpModules.Clear();

                        // Parsing starts after the four header bytes. The payload is a series of
                        // entries, each a marker byte followed by data. Markers 1 and 6 carry a
                        // length byte and that many bytes, markers 2 to 4 carry four bytes, marker
                        // 5 carries six, and marker 7 carries a count followed by the module
                        // records.
                        int buffIndex = 4;
                        string moduleName = string.Empty;
                        while (buffIndex < buff.Length) //注意不要超出界限
                        {
                            if (buffIndex >= buff.Length)
                            {
                                break;
                            }

                            //字节标识符，例如模块名称、版本。。。
                            int marker = buff[buffIndex++];
                            // A marker with no case consumes only its own byte, and parsing
                            // resumes at the next byte. A repeated marker makes Hashtable.Add
                            // throw ArgumentException, and reading past the end makes Array.Copy
                            // or the indexer throw. All of these end the query through the catch
                            // below.
                            switch (marker)
                            {
                                case 0x01: //模块名称
                                {
                                    //读取模块名称字节数
                                    int tmplength = buff[buffIndex++];
                                    // The declared length is used as given, so the copy needs that
                                    // many bytes left in buff.
                                    var tmpinfo = new byte[tmplength];
                                    Array.Copy(buff, buffIndex, tmpinfo, 0, tmplength);
                                    buffIndex += tmplength;

                                    //去掉尾部0X00
                                    tmpinfo = ConvertClass.DelRightNull(tmpinfo);

                                    string value = ConvertClass.ByteToStr(tmpinfo);
                                    // moduleName is kept for marker 7, which uses it to pick the
                                    // record size. The name marker therefore has to come before
                                    // the expansion marker in the reply.
                                    moduleName = value;
                                    htExpModules.Add(marker, value);
                                    break;
                                }
                                case 0x02:
                                {
                                    // Fixed four-byte payloads are stored as byte[] because
                                    // SetModuleInfoToInterface casts them back to byte[] to build
                                    // an IPAddress.
                                    var ip = new byte[4];
                                    Array.Copy(buff, buffIndex, ip, 0, 4);
                                    buffIndex += 4;
                                    htExpModules.Add(marker, ip);
                                    break;
                                }
                                case 0x03:
                                {
                                    var gateway = new byte[4];
                                    Array.Copy(buff, buffIndex, gateway, 0, 4);
                                    buffIndex += 4;
                                    htExpModules.Add(marker, gateway);
                                    break;
                                }
                                case 0x04:
                                {
                                    var mask = new byte[4];
                                    Array.Copy(buff, buffIndex, mask, 0, 4);
                                    buffIndex += 4;
                                    htExpModules.Add(marker, mask);
                                    break;
                                }
                                case 0x05:
                                {
                                    // The MAC payload is six bytes, matching the MACBytes array
                                    // the MAC box receives.
                                    var mac = new byte[6];
                                    Array.Copy(buff, buffIndex, mac, 0, 6);
                                    buffIndex += 6;
                                    htExpModules.Add(marker, mac);
                                    break;
                                }
                                case 0x06:
                                {
                                    //读取版本号字节数
                                    int tmplength = buff[buffIndex++];
                                    // Uses the same length-prefixed layout as the name marker.
                                    var tmpinfo = new byte[tmplength];
                                    Array.Copy(buff, buffIndex, tmpinfo, 0, tmplength);
                                    buffIndex += tmplength;

                                    //去掉尾部0X00
                                    tmpinfo = ConvertClass.DelRightNull(tmpinfo);

                                    string value = ConvertClass.ByteToStr(tmpinfo);
                                    htExpModules.Add(marker, value);
                                    break;
                                }
                                case 0x07:
                                {
                                    //扩展模块的个数
                                    int expandModuleNum = buff[buffIndex++];
                                    // Builds the string that case 7 of SetModuleInfoToInterface
                                    // splits: the count, then one record per module, with '|'
                                    // between records and ';' between fields. The count is a
                                    // single byte, so the loop runs at most 255 times.
                                    string info = expandModuleNum + "|";
                                    for (; expandModuleNum > 0; expandModuleNum--)
                                    {
                                        // The five-byte record layout is used only when the name
                                        // read earlier equals this model name exactly; every other
                                        // coupler gets three bytes per module. Example: a count of
                                        // 1 with bytes 16, 2, 0 gives "1|16;2;0|" before trimming.
                                        if (moduleName == "DF58-C-EN-IP")
                                        {
                                            int byte1 = buff[buffIndex++];
                                            int byte2 = buff[buffIndex++];
                                            int byte3 = buff[buffIndex++];
                                            int byte4 = buff[buffIndex++];
                                            int byte5 = buff[buffIndex++];
                                            info = info + byte1 + ";" + byte2 + ";" + byte3 + ";" + byte4 + ";" + byte5 + "|";

                                        }
                                        else { 

                                            int byte1 = buff[buffIndex++];
                                            int byte2 = buff[buffIndex++];
                                            int byte3 = buff[buffIndex++];
                                            info = info + byte1 + ";" + byte2 + ";" + byte3 + "|";
                                        }
                                    }
                                    // The trailing '|' is removed. With a count of zero, "0|"
                                    // becomes "0", which case 7 reads as no modules.
                                    info = info.TrimEnd(new[] {'|'});
                                    htExpModules.Add(marker, info);
                                    break;
                                }
                            }
                        }
                        // Only a fully parsed reply is shown, and the worker waits until the UI
                        // thread has rendered it.
                        GeneratingSetModuleInfoToInterfaceEvent(htExpModules, null);
                    }
                    else
                    {
                        // A null buffer from Receive is reported together with the error text that
                        // Receive returned.
                        if (defaultLanguage == "English")
                        {
                            throw new Exception("The module information is empty:" + errMsg);
                        }
                        else
                        {
                            throw new Exception("返回的模块信息为空：" + errMsg);
                        }
                    }
                }
                else
                {
                    if (defaultLanguage == "English")
                    {
                        throw new Exception("Failed to send the read information instruction:" + errMsg);
                    }
                    else
                    {
                        throw new Exception("发送读取信息指令失败：" + errMsg);
                    }
                }

                #endregion

                result.Result = true;
                if (defaultLanguage == "English")
                {
                    result.ExceptionDetails = new Exception("Query successful!");
                }
                else
                {
                    result.ExceptionDetails = new Exception("信息查询成功！");
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.ExceptionDetails = ex;
            }
            finally
            {
                e.Result = result;
            }
        }

        /// <summary>
        ///     查询完成后触发的事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void getInfo_RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e)
        {
            //启用控件
            List<Control> enableCtls = new List<Control>();
            // Re-enables every control the worker disabled except export, which is enabled below
            // only on success, and restores the query button caption.
            enableCtls.Clear();
            enableCtls.Add(curModuleIPv4Input);
            enableCtls.Add(QueryLocalIPButton);
            enableCtls.Add(SerachModuleButton);
            enableCtls.Add(GetModuleInfoButton);
            enableCtls.Add(networkCardComboBox);
            GeneratingSetControlEnabledEvent(true, enableCtls, null);

            if (defaultLanguage == "English")
            {
                GeneratingSetControlTextEvent("Query", GetModuleInfoButton, null);
                GeneratingSetStatusLabelTextEvent("Query successfully...", null);
            }
            else
            {
                GeneratingSetControlTextEvent("信息查询", GetModuleInfoButton, null);
                GeneratingSetStatusLabelTextEvent("查询完成...", null);
            }

            //获取工作线程返回值
            var result = e.Result as HandleResult;

            //导出Excel按钮可用标志
            enableCtls.Clear();
            enableCtls.Add(ExportExcelButton);

            // On success the tab control is shown and export is allowed. On failure the tab
            // control stays hidden and export stays disabled. The UDP socket is closed afterwards
            // in both cases.
            if (result.Result)
            {
                GeneratingSetControlEnabledEvent(true, enableCtls, null);
                GeneratingSetControlVisibleEvent(true, moduleInfoTabControl, null);
                MessageBox.Show(result.ExceptionDetails.Message, "Query", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            else
            {
                GeneratingSetControlEnabledEvent(false, enableCtls, null);
                GeneratingSetControlVisibleEvent(false, moduleInfoTabControl, null);
                MessageBox.Show(result.ExceptionDetails.Message, "Query", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //关闭套接字
            udpSocketHandle.Close();
        }

        #endregion

        #region 信息导出

        /// <summary>
        ///     开始导出
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void ExportTags_DoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            // Follows the same result pattern as the other workers, so any exception thrown inside
            // ExcelHelper ends up as a failed result with its message.
            var result = new HandleResult();
            try
            {
                //禁用控件
                List<Control> disableCtls = new List<Control>();
                // The controls are disabled and the caption changed through Invoke, as in the
                // other workers.
                disableCtls.Clear();
                disableCtls.Add(curModuleIPv4Input);
                disableCtls.Add(QueryLocalIPButton);
                disableCtls.Add(SerachModuleButton);
                disableCtls.Add(GetModuleInfoButton);
                disableCtls.Add(ExportExcelButton);
                disableCtls.Add(networkCardComboBox);
                GeneratingSetControlEnabledEvent(false, disableCtls, null);
                if (defaultLanguage == "English")
                {
                    GeneratingSetControlTextEvent("Exporting...", ExportExcelButton, null);
                    GeneratingSetStatusLabelTextEvent("Exporting，please waiting...", null);
                }
                else
                {
                    GeneratingSetControlTextEvent("正在导出...", ExportExcelButton, null);
                    GeneratingSetStatusLabelTextEvent("导出中，请稍等...", null);
                }

                //获取参数
                var evars = e.Argument as ExportExcelVars;

                //创建Excel对象
                var ExcelObj = new ExcelHelper();
                // evars is the RunWorkerAsync argument from ExportExcelButton_Click, and the
                // worker reads only these copied values and tables, never the controls. Open is
                // given the destination path, which the click handler has already deleted if a
                // file existed there.
                if (ExcelObj.Open(evars.fileFullName))
                {
                    //创建格式
                    Int16 cellStyleIndex = ExcelObj.CreateCellStyle();
                    // Sheet layout: row 1 holds the model; rows 3 and 4 the addresses and local
                    // byte counts; rows 6 and 7 the totals; row 10 the module headers; and row 11
                    // onward the module rows. Every SetCellValue call here passes the row first,
                    // then the column, both starting at 1.
                    if (defaultLanguage == "English")
                    {
                        ExcelObj.SetCellValue(1, 1, "Product No");
                        ExcelObj.SetCellValue(3, 1, "IP Addr");
                        ExcelObj.SetCellValue(3, 2, "Gateway");
                        ExcelObj.SetCellValue(3, 3, "Netmask");
                        ExcelObj.SetCellValue(3, 4, "MAC Addr");
                        ExcelObj.SetCellValue(3, 5, "Local Input Bytes");
                        ExcelObj.SetCellValue(3, 6, "Local Output Bytes");
                        ExcelObj.SetCellValue(6, 1, "Input Total Bytes");
                        ExcelObj.SetCellValue(6, 2, "Output Total Bytes");
                    }
                    else
                    {
                        ExcelObj.SetCellValue(1, 1, "产品型号");
                        ExcelObj.SetCellValue(3, 1, "IP地址");
                        ExcelObj.SetCellValue(3, 2, "网关");
                        ExcelObj.SetCellValue(3, 3, "子网掩码");
                        ExcelObj.SetCellValue(3, 4, "MAC地址");
                        ExcelObj.SetCellValue(3, 5, "本体输入字节");
                        ExcelObj.SetCellValue(3, 6, "本体输出字节");
                        ExcelObj.SetCellValue(6, 1, "输入总字节数");
                        ExcelObj.SetCellValue(6, 2, "输出总字节数");
                    }

                    // Each value goes in the row below its header, in the same column.
                    ExcelObj.SetCellValue(1, 2, evars.moduleType);
                    ExcelObj.SetCellValue(4, 1, evars.ipAddress);
                    ExcelObj.SetCellValue(4, 2, evars.gwAddress);
                    ExcelObj.SetCellValue(4, 3, evars.netMaskAddress);
                    ExcelObj.SetCellValue(4, 4, evars.macAddress);
                    ExcelObj.SetCellValue(4, 5, evars.inputBytes);
                    ExcelObj.SetCellValue(4, 6, evars.outputBytes);
                    // The summary table must have a row. It gets one whenever the reply listed at
                    // least one module, which is also the only case in which the click handler
                    // finds a module table to export.
                    ExcelObj.SetCellValue(7, 1, evars.dtExpandBytes.Rows[0][0].ToString());
                    ExcelObj.SetCellValue(7, 2, evars.dtExpandBytes.Rows[0][1].ToString());
                    // More than two columns means the coupler was in the summary list, so its two
                    // start-address cells are written as well.
                    if (evars.dtExpandBytes.Columns.Count > 2)
                    {
                        if (defaultLanguage == "English")
                        {
                            ExcelObj.SetCellValue(6, 3, "ModuleStartAddrOfInfoArea");
                            ExcelObj.SetCellValue(6, 4, "ModuleStartAddrOfConfigArea");
                        }
                        else
                        {
                            ExcelObj.SetCellValue(6, 3, "模块信息区起始地址");
                            ExcelObj.SetCellValue(6, 4, "模块配置区起始地址");
                        }

                        ExcelObj.SetCellValue(7, 3, evars.dtExpandBytes.Rows[0][2].ToString());
                        ExcelObj.SetCellValue(7, 4, evars.dtExpandBytes.Rows[0][3].ToString());
                    }


                    //模块信息
                    if (defaultLanguage == "English")
                    {
                        ExcelObj.SetCellValue(10, 1, "ModuleCode");
                        ExcelObj.SetCellValue(10, 2, "ModuleName");
                        ExcelObj.SetCellValue(10, 3, "ModuleType");
                        ExcelObj.SetCellValue(10, 4, "ModuleBytes");
                        ExcelObj.SetCellValue(10, 5, "ModuleStartAddr");
                    }
                    else
                    {
                        ExcelObj.SetCellValue(10, 1, "模块编码");
                        ExcelObj.SetCellValue(10, 2, "模块名称");
                        ExcelObj.SetCellValue(10, 3, "模块类型");
                        ExcelObj.SetCellValue(10, 4, "模块字节数");
                        ExcelObj.SetCellValue(10, 5, "模块起始地址");
                    }
                    // The module DataTable is written as it stands from row 11 with the style
                    // created above. The style is then removed, the columns fitted, and the file
                    // saved to the same path before Quit is called.
                    ExcelObj.WriteDataTable(evars.dtExpandModules, 11, cellStyleIndex);
                    ExcelObj.RemoveCellStyle(cellStyleIndex);
                    ExcelObj.AutoFit();
                    ExcelObj.SaveAs(evars.fileFullName);
                    ExcelObj.Quit();

                    result.Result = true;
                    if (defaultLanguage == "English")
                    {
                        result.ExceptionDetails = new Exception("Export Successfully！");
                    }
                    else
                    {
                        result.ExceptionDetails = new Exception("导出成功！");
                    }
                }
                else
                {
                    //打开Excel失败
                    if (defaultLanguage == "English")
                    {
                        throw new Exception("Excel open failed!");
                    }
                    else
                    {
                        throw new Exception("Excel表格打开失败！");
                    }
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.ExceptionDetails = ex;
            }
            finally
            {
                e.Result = result;
            }
        }

        /// <summary>
        ///     导出完成后触发的事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void ExportTags_RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e)
        {
            //启用控件
            List<Control> enableCtls = new List<Control>();
            // Re-enables every control the worker disabled, including the export button, and
            // restores its caption. The message box then reports the result text.
            enableCtls.Clear();
            enableCtls.Add(curModuleIPv4Input);
            enableCtls.Add(QueryLocalIPButton);
            enableCtls.Add(SerachModuleButton);
            enableCtls.Add(GetModuleInfoButton);
            enableCtls.Add(ExportExcelButton);
            enableCtls.Add(networkCardComboBox);
            GeneratingSetControlEnabledEvent(true, enableCtls, null);
            if (defaultLanguage == "English")
            {
                GeneratingSetControlTextEvent("Export", ExportExcelButton, null);
                GeneratingSetStatusLabelTextEvent("Exporting successfully...", null);
            }
            else
            {
                GeneratingSetControlTextEvent("信息导出", ExportExcelButton, null);
                GeneratingSetStatusLabelTextEvent("导出完成...", null);
            }

            //获取工作线程返回值
            var result = e.Result as HandleResult;
            if (result.Result)
            {
                MessageBox.Show(result.ExceptionDetails.Message, "Tip", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(result.ExceptionDetails.Message, "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 界面控件事件

        /// <summary>
        ///     主界面窗体加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //获取当前机器所有网卡
            NetworkInterface[] listNetworkInterface = GetAllNetworkInterfaces();
            // Only adapters of type Ethernet are listed, by Name. The list is built only here, so
            // an adapter that appears later is not offered until the form loads again.
            networkCardComboBox.Items.Clear();
            foreach (NetworkInterface adapter in listNetworkInterface)
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    //只添加以太网
                    networkCardComboBox.Items.Add(adapter.Name);
                }
            }

            //加载扩展模块码
            Get877ExpandModuleCodes();
            // All code tables are loaded before the first query can be started. GetDefaultLanguage
            // then has to run before LoadFormLanguage, so the texts follow the saved choice.
            Get777ExpandModuleCodes();
            Get500And1000ExpandModuleCodes();
            Get500EExpandModuleCodes();
            GetIP67ExpandModuleCodes();
            GetDF58ExpandModuleCodes();

            //设置界面默认语言
            GetDefaultLanguage();

            //按照界面默认语言配置界面
            LoadFormLanguage(defaultLanguage);
        }

        /// <summary>
        ///     主窗体关闭事件
        /// </summary>
        /// <param name="sender">引发事件的 object。</param>
        /// <param name="e">与事件关联的 EventArgs 对象。</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        ///     点击刷新按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void QueryLocalIPButton_Click(object sender, EventArgs e)
        {
            //通过推算获取网卡信息
            NetworkInterface[] listNetworkInterface = GetAllNetworkInterfaces();
            // Reads the adapter list again and refreshes the local address from the adapter whose
            // Name equals the combo box text, so a changed IP is picked up. If no adapter matches,
            // nothing changes.
            foreach (NetworkInterface adapter in listNetworkInterface)
            {
                if ((adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet) &&
                    (adapter.Name == networkCardComboBox.Text))
                {
                    //只添加以太网
                    if (GetLocalIPAddress(adapter, out bLocalIPAddress, out bLocalGateWayAddress))
                    {
                        // bLocalIPAddress was just replaced through the out argument, and the next
                        // search compares the module address against it.
                        var localIPAddress = new IPAddress(bLocalIPAddress);
                        localIPv4Input.Value = localIPAddress;
                        return;
                    }
                }
            }
        }

        /// <summary>
        ///     点击搜索按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void SerachModuleButton_Click(object sender, EventArgs e)
        {
            //验证参数
            if (networkCardComboBox.SelectedIndex == -1)
            {
                // Without a selected adapter, bLocalIPAddress has never been read from an adapter
                // and localIPv4Input is empty, so the search is refused here.
                if (defaultLanguage == "English")
                {
                    MessageBox.Show("Please select the local network!", "Search", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("请选择本地网卡！", "Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            //开启线程
            var backgroundWorkerSearch = new BackgroundWorker();
            // A new BackgroundWorker is created for each click and started without an argument.
            // Its completion handler runs back on the UI thread.
            backgroundWorkerSearch.DoWork +=
                (ss, ee) => search_DoWorkEventHandler(ss, ee);
            backgroundWorkerSearch.RunWorkerCompleted +=
                (ss, ee) => search_RunWorkerCompletedEventHandler(ss, ee);
            backgroundWorkerSearch.RunWorkerAsync();
        }

        /// <summary>
        ///     点击查询按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void GetModuleInfoButton_Click(object sender, EventArgs e)
        {
            //开启线程
            var backgroundWorkerQuery = new BackgroundWorker();
            // Starts the query worker, which uses the addresses currently shown in localIPv4Input
            // and curModuleIPv4Input.
            backgroundWorkerQuery.DoWork +=
                (ss, ee) => getInfo_DoWorkEventHandler(ss, ee);
            backgroundWorkerQuery.RunWorkerCompleted +=
                (ss, ee) => getInfo_RunWorkerCompletedEventHandler(ss, ee);
            backgroundWorkerQuery.RunWorkerAsync();
        }

        /// <summary>
        ///     点击导出按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void ExportExcelButton_Click(object sender, EventArgs e)
        {
            //从界面获得扩展模块(原始数据)
            var dtExpandModules = expandModuleInfoDataGridView.DataSource as DataTable;
            // The tables are read back from the grids' DataSource. A null module table, as left by
            // SetModuleInfoClear or by a reply with no modules, stops the export with a message.
            var dtExpandBytes = expandMdlBytesDataGridView.DataSource as DataTable;
            if (null == dtExpandModules || dtExpandModules.Columns.Count == 0)
            {
                if (defaultLanguage == "English")
                {
                    MessageBox.Show("Export error: The modules information is empty!", "Export", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("导出错误：模块信息为空！", "Export", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                return;
            }

            //保存表报名
            var sdlg = new SaveFileDialog
            {
                Filter = "Excel 工作簿(*.xlsx)|*.xlsx|Excel 97-2003 工作簿(*.xls)|*.xls",
                FileName = ModuleTypeTextBox.Text
            };
            // The default file name is the displayed model, and the filter offers the xlsx and xls
            // formats.
            if (DialogResult.OK == sdlg.ShowDialog())
            {
                string destinationFileFullpath = sdlg.FileName;

                //如果已经存在，则先删除
                if (destinationFileFullpath.Length > 0)
                {
                    // Any existing file at the chosen path is deleted before the worker opens that
                    // path.
                    if (File.Exists(destinationFileFullpath))
                    {
                        File.Delete(destinationFileFullpath);
                    }

                    //传递参数
                    var evars = new ExportExcelVars();
                    // Values are copied on the UI thread into ExportExcelVars so the worker never
                    // reads controls. The DataTables are passed by reference, so they are the same
                    // instances the grids are bound to.
                    evars.fileFullName = destinationFileFullpath;
                    evars.dtExpandModules = dtExpandModules;
                    evars.dtExpandBytes = dtExpandBytes;

                    evars.moduleType = ModuleTypeTextBox.Text;
                    evars.ipAddress = moduleIPv4Input.Value.ToString();
                    evars.gwAddress = moduleGateWayIPv4Input.Value.ToString();
                    evars.netMaskAddress = moduleNetMaskIPv4Input.Value.ToString();
                    evars.macAddress = moduleMACAddrInput.Text;
                    evars.versionNum = ModuleVersionTextBox.Text;

                    //未知模块的本体字节数为空，按0处理
                    int inputBytes;
                    int.TryParse(localInputBytesTextBox.Text, out inputBytes);
                    evars.inputBytes = inputBytes;
                    int outputBytes;
                    int.TryParse(localOutputBytesTextBox.Text, out outputBytes);
                    evars.outputBytes = outputBytes;

                    //开启线程
                    var backgroundWorkerExport = new BackgroundWorker();
                    backgroundWorkerExport.DoWork +=
                        (ss, ee) => ExportTags_DoWorkEventHandler(ss, ee);
                    backgroundWorkerExport.RunWorkerCompleted +=
                        (ss, ee) => ExportTags_RunWorkerCompletedEventHandler(ss, ee);
                    // evars reaches the worker as e.Argument.
                    backgroundWorkerExport.RunWorkerAsync(evars);
                }
            }
        }

        /// <summary>
        ///     表格行号显示
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void ExpandModuleInfoDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws the 1-based row number into each row header after the row is painted, so row
            // index 0 shows "1". The text box is the header width minus 4 pixels, which leaves a
            // 4-pixel gap between the right-aligned number and the first cell.
            var dgrid = sender as DataGridView;
            var rectangle = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgrid.RowHeadersWidth - 4,
                e.RowBounds.Height);

            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgrid.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgrid.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        ///     选择本地网卡
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void networkCardComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //通过推算获取网卡信息
            NetworkInterface[] listNetworkInterface = GetAllNetworkInterfaces();
            // Runs the same lookup as the refresh button when the selection changes. It also
            // enables the refresh button once a matching adapter is found.
            foreach (NetworkInterface adapter in listNetworkInterface)
            {
                if ((adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet) &&
                    (adapter.Name == networkCardComboBox.Text))
                {
                    //只添加以太网
                    if (GetLocalIPAddress(adapter, out bLocalIPAddress, out bLocalGateWayAddress))
                    {
                        var localIPAddress = new IPAddress(bLocalIPAddress);
                        localIPv4Input.Value = localIPAddress;

                        QueryLocalIPButton.Enabled = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        ///     选择中文
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void ChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item before this handler runs, so clicking an
            // item that was checked would leave it unchecked. The item is forced back on here, and
            // the English item is cleared below.
            if (!ChineseToolStripMenuItem.Checked)
            {
                ChineseToolStripMenuItem.Checked = true;
            }

            //语言为中文
            EnglishToolStripMenuItem.Checked = false;

            //切换到中文界面
            if (ChineseToolStripMenuItem.Checked == true)
            {
                // The choice is saved and the texts reloaded. The last query is then rendered
                // again from htExpModules, so the grid headers and type texts switch language too.
                // With no query yet the table is empty and nothing is drawn.
                defaultLanguage = "Chinese";
                //保存语言配置
                SetDefaultLanguage(defaultLanguage);

                //加载界面文本，根据当前默认语言选项
                LoadFormLanguage(defaultLanguage);

                //清空模块信息界面
                GeneratingSetModuleInfoClearEvent(true, null);

                //静态数据到界面
                GeneratingSetModuleInfoToInterfaceEvent(htExpModules, null);
            }
        }

        /// <summary>
        ///     选择英文
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件</param>
        private void EnglishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This mirrors the Chinese handler: CheckOnClick may have just unchecked the item, so
            // it is forced back on and the Chinese item is cleared.
            if (!EnglishToolStripMenuItem.Checked)
            {
                EnglishToolStripMenuItem.Checked = true;
            }

            //语言为英文
            ChineseToolStripMenuItem.Checked = false;

            //切换到英文界面
            if (EnglishToolStripMenuItem.Checked == true)
            {
                // The choice is saved, the English texts loaded, and the last reply rendered again
                // so the column names and type texts switch as well.
                defaultLanguage = "English";
                //保存语言配置
                SetDefaultLanguage(defaultLanguage);

                //加载界面文本，根据当前默认语言选项
                LoadFormLanguage(defaultLanguage);

                //清空模块信息界面
                GeneratingSetModuleInfoClearEvent(true, null);

                //静态数据到界面
                GeneratingSetModuleInfoToInterfaceEvent(htExpModules, null);
            }
        }

        #endregion

        #region 通用委托

        /// <summary>
        ///     一参委托
        /// </summary>
        /// <typeparam name="T1">参数类型</typeparam>
        /// <param name="arg1">形参</param>
        private delegate void OneParamsDelegate<in T1>(T1 arg1);

        /// <summary>
        ///     二参委托
        /// </summary>
        /// <typeparam name="T1">参数类型</typeparam>
        /// <typeparam name="T2">参数类型</typeparam>
        /// <param name="arg1">形参</param>
        /// <param name="arg2">形参</param>
        private delegate void TwoParamsDelegate<in T1, in T2>(T1 arg1, T2 arg2);

        #endregion
    }
}
