namespace ValnoZa.NetModuleSearch.Configuration
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.appStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.QueryLocalIPButton = new System.Windows.Forms.Button();
            this.LocalGroupBox = new System.Windows.Forms.GroupBox();
            this.networkCardComboBox = new System.Windows.Forms.ComboBox();
            this.localNetworkLabel = new System.Windows.Forms.Label();
            this.expandModuleInfoDataGridView = new System.Windows.Forms.DataGridView();
            this.GetModuleInfoButton = new System.Windows.Forms.Button();
            this.ModuleVersionTextBox = new System.Windows.Forms.TextBox();
            this.ModuleTypeTextBox = new System.Windows.Forms.TextBox();
            this.productNoLabel = new System.Windows.Forms.Label();
            this.ipAddrLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.gatewayLabel = new System.Windows.Forms.Label();
            this.macAddrLabel = new System.Windows.Forms.Label();
            this.netmaskLabel = new System.Windows.Forms.Label();
            this.SerachModuleButton = new System.Windows.Forms.Button();
            this.slaveIpAddrLabel = new System.Windows.Forms.Label();
            this.ModuleSearchGroupBox = new System.Windows.Forms.GroupBox();
            this.ExportExcelButton = new System.Windows.Forms.Button();
            this.moduleInfoTabControl = new System.Windows.Forms.TabControl();
            this.basicInfoTabPage = new System.Windows.Forms.TabPage();
            this.localOutputBytesTextBox = new System.Windows.Forms.TextBox();
            this.localInputBytesTextBox = new System.Windows.Forms.TextBox();
            this.localOutputBytesLabel = new System.Windows.Forms.Label();
            this.localInputBytesLabel = new System.Windows.Forms.Label();
            this.expandInfoTabPage = new System.Windows.Forms.TabPage();
            this.expandMdlBytesGroupBox = new System.Windows.Forms.GroupBox();
            this.expandMdlBytesDataGridView = new System.Windows.Forms.DataGridView();
            this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appStatusStrip.SuspendLayout();
            this.LocalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expandModuleInfoDataGridView)).BeginInit();
            this.ModuleSearchGroupBox.SuspendLayout();
            this.moduleInfoTabControl.SuspendLayout();
            this.basicInfoTabPage.SuspendLayout();
            this.expandInfoTabPage.SuspendLayout();
            this.expandMdlBytesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expandMdlBytesDataGridView)).BeginInit();
            this.MainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // appStatusStrip
            // 
            this.appStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            resources.ApplyResources(this.appStatusStrip, "appStatusStrip");
            this.appStatusStrip.Name = "appStatusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // QueryLocalIPButton
            // 
            resources.ApplyResources(this.QueryLocalIPButton, "QueryLocalIPButton");
            this.QueryLocalIPButton.Name = "QueryLocalIPButton";
            this.QueryLocalIPButton.UseVisualStyleBackColor = true;
            this.QueryLocalIPButton.Click += new System.EventHandler(this.QueryLocalIPButton_Click);
            // 
            // LocalGroupBox
            // 
            resources.ApplyResources(this.LocalGroupBox, "LocalGroupBox");
            this.LocalGroupBox.Controls.Add(this.networkCardComboBox);
            this.LocalGroupBox.Controls.Add(this.localNetworkLabel);
            this.LocalGroupBox.Controls.Add(this.QueryLocalIPButton);
            this.LocalGroupBox.Name = "LocalGroupBox";
            this.LocalGroupBox.TabStop = false;
            // 
            // networkCardComboBox
            // 
            this.networkCardComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.networkCardComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.networkCardComboBox, "networkCardComboBox");
            this.networkCardComboBox.Name = "networkCardComboBox";
            this.networkCardComboBox.SelectedIndexChanged += new System.EventHandler(this.networkCardComboBox_SelectedIndexChanged);
            // 
            // localNetworkLabel
            // 
            resources.ApplyResources(this.localNetworkLabel, "localNetworkLabel");
            this.localNetworkLabel.Name = "localNetworkLabel";
            // 
            // expandModuleInfoDataGridView
            // 
            this.expandModuleInfoDataGridView.AllowUserToAddRows = false;
            this.expandModuleInfoDataGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.expandModuleInfoDataGridView, "expandModuleInfoDataGridView");
            this.expandModuleInfoDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.expandModuleInfoDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.expandModuleInfoDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.expandModuleInfoDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.expandModuleInfoDataGridView.Name = "expandModuleInfoDataGridView";
            this.expandModuleInfoDataGridView.ReadOnly = true;
            this.expandModuleInfoDataGridView.RowTemplate.Height = 23;
            this.expandModuleInfoDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.ExpandModuleInfoDataGridView_RowPostPaint);
            // 
            // GetModuleInfoButton
            // 
            resources.ApplyResources(this.GetModuleInfoButton, "GetModuleInfoButton");
            this.GetModuleInfoButton.Name = "GetModuleInfoButton";
            this.GetModuleInfoButton.UseVisualStyleBackColor = true;
            this.GetModuleInfoButton.Click += new System.EventHandler(this.GetModuleInfoButton_Click);
            // 
            // ModuleVersionTextBox
            // 
            resources.ApplyResources(this.ModuleVersionTextBox, "ModuleVersionTextBox");
            this.ModuleVersionTextBox.Name = "ModuleVersionTextBox";
            this.ModuleVersionTextBox.ReadOnly = true;
            // 
            // ModuleTypeTextBox
            // 
            resources.ApplyResources(this.ModuleTypeTextBox, "ModuleTypeTextBox");
            this.ModuleTypeTextBox.Name = "ModuleTypeTextBox";
            this.ModuleTypeTextBox.ReadOnly = true;
            // 
            // productNoLabel
            // 
            resources.ApplyResources(this.productNoLabel, "productNoLabel");
            this.productNoLabel.Name = "productNoLabel";
            // 
            // ipAddrLabel
            // 
            resources.ApplyResources(this.ipAddrLabel, "ipAddrLabel");
            this.ipAddrLabel.Name = "ipAddrLabel";
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.Name = "versionLabel";
            // 
            // gatewayLabel
            // 
            resources.ApplyResources(this.gatewayLabel, "gatewayLabel");
            this.gatewayLabel.Name = "gatewayLabel";
            // 
            // macAddrLabel
            // 
            resources.ApplyResources(this.macAddrLabel, "macAddrLabel");
            this.macAddrLabel.Name = "macAddrLabel";
            // 
            // netmaskLabel
            // 
            resources.ApplyResources(this.netmaskLabel, "netmaskLabel");
            this.netmaskLabel.Name = "netmaskLabel";
            // 
            // SerachModuleButton
            // 
            resources.ApplyResources(this.SerachModuleButton, "SerachModuleButton");
            this.SerachModuleButton.Name = "SerachModuleButton";
            this.SerachModuleButton.UseVisualStyleBackColor = true;
            this.SerachModuleButton.Click += new System.EventHandler(this.SerachModuleButton_Click);
            // 
            // slaveIpAddrLabel
            // 
            resources.ApplyResources(this.slaveIpAddrLabel, "slaveIpAddrLabel");
            this.slaveIpAddrLabel.Name = "slaveIpAddrLabel";
            // 
            // ModuleSearchGroupBox
            // 
            resources.ApplyResources(this.ModuleSearchGroupBox, "ModuleSearchGroupBox");
            this.ModuleSearchGroupBox.Controls.Add(this.ExportExcelButton);
            this.ModuleSearchGroupBox.Controls.Add(this.slaveIpAddrLabel);
            this.ModuleSearchGroupBox.Controls.Add(this.GetModuleInfoButton);
            this.ModuleSearchGroupBox.Controls.Add(this.SerachModuleButton);
            this.ModuleSearchGroupBox.Name = "ModuleSearchGroupBox";
            this.ModuleSearchGroupBox.TabStop = false;
            // 
            // ExportExcelButton
            // 
            resources.ApplyResources(this.ExportExcelButton, "ExportExcelButton");
            this.ExportExcelButton.Name = "ExportExcelButton";
            this.ExportExcelButton.UseVisualStyleBackColor = true;
            this.ExportExcelButton.Click += new System.EventHandler(this.ExportExcelButton_Click);
            // 
            // moduleInfoTabControl
            // 
            resources.ApplyResources(this.moduleInfoTabControl, "moduleInfoTabControl");
            this.moduleInfoTabControl.Controls.Add(this.basicInfoTabPage);
            this.moduleInfoTabControl.Controls.Add(this.expandInfoTabPage);
            this.moduleInfoTabControl.Name = "moduleInfoTabControl";
            this.moduleInfoTabControl.SelectedIndex = 0;
            // 
            // basicInfoTabPage
            // 
            this.basicInfoTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.basicInfoTabPage.Controls.Add(this.localOutputBytesTextBox);
            this.basicInfoTabPage.Controls.Add(this.localInputBytesTextBox);
            this.basicInfoTabPage.Controls.Add(this.localOutputBytesLabel);
            this.basicInfoTabPage.Controls.Add(this.localInputBytesLabel);
            this.basicInfoTabPage.Controls.Add(this.ModuleVersionTextBox);
            this.basicInfoTabPage.Controls.Add(this.ModuleTypeTextBox);
            this.basicInfoTabPage.Controls.Add(this.productNoLabel);
            this.basicInfoTabPage.Controls.Add(this.netmaskLabel);
            this.basicInfoTabPage.Controls.Add(this.ipAddrLabel);
            this.basicInfoTabPage.Controls.Add(this.macAddrLabel);
            this.basicInfoTabPage.Controls.Add(this.versionLabel);
            this.basicInfoTabPage.Controls.Add(this.gatewayLabel);
            resources.ApplyResources(this.basicInfoTabPage, "basicInfoTabPage");
            this.basicInfoTabPage.Name = "basicInfoTabPage";
            // 
            // localOutputBytesTextBox
            // 
            this.localOutputBytesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.localOutputBytesTextBox, "localOutputBytesTextBox");
            this.localOutputBytesTextBox.Name = "localOutputBytesTextBox";
            this.localOutputBytesTextBox.ReadOnly = true;
            // 
            // localInputBytesTextBox
            // 
            this.localInputBytesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.localInputBytesTextBox, "localInputBytesTextBox");
            this.localInputBytesTextBox.Name = "localInputBytesTextBox";
            this.localInputBytesTextBox.ReadOnly = true;
            // 
            // localOutputBytesLabel
            // 
            resources.ApplyResources(this.localOutputBytesLabel, "localOutputBytesLabel");
            this.localOutputBytesLabel.Name = "localOutputBytesLabel";
            // 
            // localInputBytesLabel
            // 
            resources.ApplyResources(this.localInputBytesLabel, "localInputBytesLabel");
            this.localInputBytesLabel.Name = "localInputBytesLabel";
            // 
            // expandInfoTabPage
            // 
            this.expandInfoTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.expandInfoTabPage.Controls.Add(this.expandMdlBytesGroupBox);
            this.expandInfoTabPage.Controls.Add(this.expandModuleInfoDataGridView);
            resources.ApplyResources(this.expandInfoTabPage, "expandInfoTabPage");
            this.expandInfoTabPage.Name = "expandInfoTabPage";
            // 
            // expandMdlBytesGroupBox
            // 
            resources.ApplyResources(this.expandMdlBytesGroupBox, "expandMdlBytesGroupBox");
            this.expandMdlBytesGroupBox.Controls.Add(this.expandMdlBytesDataGridView);
            this.expandMdlBytesGroupBox.Name = "expandMdlBytesGroupBox";
            this.expandMdlBytesGroupBox.TabStop = false;
            // 
            // expandMdlBytesDataGridView
            // 
            this.expandMdlBytesDataGridView.AllowUserToAddRows = false;
            this.expandMdlBytesDataGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.expandMdlBytesDataGridView, "expandMdlBytesDataGridView");
            this.expandMdlBytesDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.expandMdlBytesDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.expandMdlBytesDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.expandMdlBytesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.expandMdlBytesDataGridView.Name = "expandMdlBytesDataGridView";
            this.expandMdlBytesDataGridView.ReadOnly = true;
            this.expandMdlBytesDataGridView.RowTemplate.Height = 23;
            // 
            // MainMenuStrip
            // 
            this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem});
            resources.ApplyResources(this.MainMenuStrip, "MainMenuStrip");
            this.MainMenuStrip.Name = "MainMenuStrip";
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EnglishToolStripMenuItem,
            this.ChineseToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // EnglishToolStripMenuItem
            // 
            this.EnglishToolStripMenuItem.Checked = true;
            this.EnglishToolStripMenuItem.CheckOnClick = true;
            this.EnglishToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.EnglishToolStripMenuItem.Name = "EnglishToolStripMenuItem";
            resources.ApplyResources(this.EnglishToolStripMenuItem, "EnglishToolStripMenuItem");
            this.EnglishToolStripMenuItem.Click += new System.EventHandler(this.EnglishToolStripMenuItem_Click);
            // 
            // ChineseToolStripMenuItem
            // 
            this.ChineseToolStripMenuItem.CheckOnClick = true;
            this.ChineseToolStripMenuItem.Name = "ChineseToolStripMenuItem";
            resources.ApplyResources(this.ChineseToolStripMenuItem, "ChineseToolStripMenuItem");
            this.ChineseToolStripMenuItem.Click += new System.EventHandler(this.ChineseToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.moduleInfoTabControl);
            this.Controls.Add(this.ModuleSearchGroupBox);
            this.Controls.Add(this.LocalGroupBox);
            this.Controls.Add(this.appStatusStrip);
            this.Controls.Add(this.MainMenuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.appStatusStrip.ResumeLayout(false);
            this.appStatusStrip.PerformLayout();
            this.LocalGroupBox.ResumeLayout(false);
            this.LocalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expandModuleInfoDataGridView)).EndInit();
            this.ModuleSearchGroupBox.ResumeLayout(false);
            this.ModuleSearchGroupBox.PerformLayout();
            this.moduleInfoTabControl.ResumeLayout(false);
            this.basicInfoTabPage.ResumeLayout(false);
            this.basicInfoTabPage.PerformLayout();
            this.expandInfoTabPage.ResumeLayout(false);
            this.expandMdlBytesGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expandMdlBytesDataGridView)).EndInit();
            this.MainMenuStrip.ResumeLayout(false);
            this.MainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip appStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.Button QueryLocalIPButton;
        private System.Windows.Forms.GroupBox LocalGroupBox;
        private System.Windows.Forms.DataGridView expandModuleInfoDataGridView;
        private System.Windows.Forms.Button GetModuleInfoButton;
        private System.Windows.Forms.TextBox ModuleVersionTextBox;
        private System.Windows.Forms.TextBox ModuleTypeTextBox;
        private System.Windows.Forms.Label productNoLabel;
        private System.Windows.Forms.Label ipAddrLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label gatewayLabel;
        private System.Windows.Forms.Label macAddrLabel;
        private System.Windows.Forms.Label netmaskLabel;
        private System.Windows.Forms.Button SerachModuleButton;
        private System.Windows.Forms.Label slaveIpAddrLabel;
        private System.Windows.Forms.GroupBox ModuleSearchGroupBox;
        private System.Windows.Forms.TabControl moduleInfoTabControl;
        private System.Windows.Forms.TabPage basicInfoTabPage;
        private System.Windows.Forms.TabPage expandInfoTabPage;
        private System.Windows.Forms.Label localInputBytesLabel;
        private System.Windows.Forms.Label localOutputBytesLabel;
        private System.Windows.Forms.TextBox localInputBytesTextBox;
        private System.Windows.Forms.TextBox localOutputBytesTextBox;
        private System.Windows.Forms.GroupBox expandMdlBytesGroupBox;
        private System.Windows.Forms.DataGridView expandMdlBytesDataGridView;
        private System.Windows.Forms.Label localNetworkLabel;
        private System.Windows.Forms.ComboBox networkCardComboBox;
        private System.Windows.Forms.Button ExportExcelButton;
        private System.Windows.Forms.MenuStrip MainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EnglishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChineseToolStripMenuItem;
    }
}
