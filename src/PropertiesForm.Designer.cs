namespace ServiceManagerApp
{
    partial class PropertiesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesForm));
            this.SvcManNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.SvcManContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SvcManMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SvcManMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SvcManMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SvcManMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnHide = new System.Windows.Forms.Button();
            this.BtnApply = new System.Windows.Forms.Button();
            this.MainTabCtrl = new System.Windows.Forms.TabControl();
            this.TabPage_Startup = new System.Windows.Forms.TabPage();
            this.Tab1BtnMGUnregister = new System.Windows.Forms.Button();
            this.Tab1LblRecord2 = new System.Windows.Forms.Label();
            this.Tab1LblRecord = new System.Windows.Forms.Label();
            this.Tab1LblLicensing2 = new System.Windows.Forms.Label();
            this.Tab1LblLicensing = new System.Windows.Forms.Label();
            this.Tab1LblStorage2 = new System.Windows.Forms.Label();
            this.Tab1LblStorage = new System.Windows.Forms.Label();
            this.Tab1LblMaster2 = new System.Windows.Forms.Label();
            this.Tab1LblMaster = new System.Windows.Forms.Label();
            this.Tab1LblWatchdog2 = new System.Windows.Forms.Label();
            this.Tab1LblWatchdog = new System.Windows.Forms.Label();
            this.Tab1BtnStopService = new System.Windows.Forms.Button();
            this.Tab1BtnStartService = new System.Windows.Forms.Button();
            this.TabPage_NTPClient = new System.Windows.Forms.TabPage();
            this.checkUseTimeSync = new System.Windows.Forms.CheckBox();
            this.cbNTPSchedule = new System.Windows.Forms.ComboBox();
            this.textNTPServerAddress = new System.Windows.Forms.TextBox();
            this.lbNTPServerAddress = new System.Windows.Forms.Label();
            this.TabPage_Network = new System.Windows.Forms.TabPage();
            this.textNetworkSystemPort = new System.Windows.Forms.TextBox();
            this.udNetworkSystemPort = new System.Windows.Forms.NumericUpDown();
            this.lbNetworkSystemPort = new System.Windows.Forms.Label();
            this.grNetwork2 = new System.Windows.Forms.GroupBox();
            this.checkNetworkNIC2 = new System.Windows.Forms.CheckBox();
            this.cbNetworkNIC2 = new System.Windows.Forms.ComboBox();
            this.lbNetworkNIC2 = new System.Windows.Forms.Label();
            this.grNetwork1 = new System.Windows.Forms.GroupBox();
            this.cbNetworkNIC1 = new System.Windows.Forms.ComboBox();
            this.lbNetworkNIC1 = new System.Windows.Forms.Label();
            this.TabPage_User = new System.Windows.Forms.TabPage();
            this.grUser = new System.Windows.Forms.GroupBox();
            this.btnChangePassword = new System.Windows.Forms.Button();
            this.txtUserPassword = new System.Windows.Forms.TextBox();
            this.lbUserPassword = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lbUserName = new System.Windows.Forms.Label();
            this.TabPage_Language = new System.Windows.Forms.TabPage();
            this.grLanguage = new System.Windows.Forms.GroupBox();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.TabPage_Update = new System.Windows.Forms.TabPage();
            this.btnUpdateCheck = new System.Windows.Forms.Button();
            this.groupBoxTime = new System.Windows.Forms.GroupBox();
            this.comboBoxValue = new System.Windows.Forms.ComboBox();
            this.labelDay = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.dateTimeValue = new System.Windows.Forms.DateTimePicker();
            this.groupBoxCycle = new System.Windows.Forms.GroupBox();
            this.radioButtonCycle3 = new System.Windows.Forms.RadioButton();
            this.radioButtonCycle2 = new System.Windows.Forms.RadioButton();
            this.radioButtonCycle1 = new System.Windows.Forms.RadioButton();
            this.grpCycle = new System.Windows.Forms.GroupBox();
            this.checkBoxUse = new System.Windows.Forms.CheckBox();
            this.TabPage_Version = new System.Windows.Forms.TabPage();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.Tab4LblCopyRight = new System.Windows.Forms.Label();
            this.Tab4LblVersion2 = new System.Windows.Forms.Label();
            this.Tab4LblModel2 = new System.Windows.Forms.Label();
            this.Tab4LblModel = new System.Windows.Forms.Label();
            this.Tab4LblVersion = new System.Windows.Forms.Label();
            this.Tab3lbSubChannels = new System.Windows.Forms.Label();
            this.Tab3tbSubChannels = new System.Windows.Forms.TextBox();
            this.Tab3lvProductKey = new System.Windows.Forms.ListView();
            this.Type = new System.Windows.Forms.ColumnHeader();
            this.Key = new System.Windows.Forms.ColumnHeader();
            this.timerCycle = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SvcManContextMenu.SuspendLayout();
            this.MainTabCtrl.SuspendLayout();
            this.TabPage_Startup.SuspendLayout();
            this.TabPage_NTPClient.SuspendLayout();
            this.TabPage_Network.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udNetworkSystemPort)).BeginInit();
            this.grNetwork2.SuspendLayout();
            this.grNetwork1.SuspendLayout();
            this.TabPage_User.SuspendLayout();
            this.grUser.SuspendLayout();
            this.TabPage_Language.SuspendLayout();
            this.grLanguage.SuspendLayout();
            this.TabPage_Update.SuspendLayout();
            this.groupBoxTime.SuspendLayout();
            this.groupBoxCycle.SuspendLayout();
            this.grpCycle.SuspendLayout();
            this.TabPage_Version.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // SvcManNotifyIcon
            // 
            this.SvcManNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.SvcManNotifyIcon.BalloonTipText = "Recording Server Service Manager";
            this.SvcManNotifyIcon.ContextMenuStrip = this.SvcManContextMenu;
            this.SvcManNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("SvcManNotifyIcon.Icon")));
            this.SvcManNotifyIcon.Text = "Recording Server Service Manager";
            this.SvcManNotifyIcon.Visible = true;
            this.SvcManNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SvcManNotifyIcon_MouseClick);
            this.SvcManNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SvcManNotifyIcon_MouseDoubleClick);
            // 
            // SvcManContextMenu
            // 
            this.SvcManContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SvcManMenuItem1,
            this.SvcManMenuItem2,
            this.toolStripSeparator1,
            this.SvcManMenuItem3,
            this.toolStripSeparator2,
            this.SvcManMenuItem6});
            this.SvcManContextMenu.Name = "SvcManContextMenu";
            this.SvcManContextMenu.Size = new System.Drawing.Size(219, 104);
            // 
            // SvcManMenuItem1
            // 
            this.SvcManMenuItem1.Name = "SvcManMenuItem1";
            this.SvcManMenuItem1.Size = new System.Drawing.Size(218, 22);
            this.SvcManMenuItem1.Text = "Start Services";
            this.SvcManMenuItem1.Click += new System.EventHandler(this.SvcManMenuItem1_Click);
            // 
            // SvcManMenuItem2
            // 
            this.SvcManMenuItem2.Name = "SvcManMenuItem2";
            this.SvcManMenuItem2.Size = new System.Drawing.Size(218, 22);
            this.SvcManMenuItem2.Text = "Stop Services";
            this.SvcManMenuItem2.Click += new System.EventHandler(this.SvcManMenuItem2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(215, 6);
            // 
            // SvcManMenuItem3
            // 
            this.SvcManMenuItem3.Name = "SvcManMenuItem3";
            this.SvcManMenuItem3.Size = new System.Drawing.Size(218, 22);
            this.SvcManMenuItem3.Text = "View the service properties";
            this.SvcManMenuItem3.Click += new System.EventHandler(this.SvcManMenuItem3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(215, 6);
            // 
            // SvcManMenuItem6
            // 
            this.SvcManMenuItem6.Name = "SvcManMenuItem6";
            this.SvcManMenuItem6.Size = new System.Drawing.Size(218, 22);
            this.SvcManMenuItem6.Text = "Exit";
            this.SvcManMenuItem6.Click += new System.EventHandler(this.SvcManMenuItem6_Click);
            // 
            // BtnHide
            // 
            this.BtnHide.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnHide.Location = new System.Drawing.Point(303, 333);
            this.BtnHide.Name = "BtnHide";
            this.BtnHide.Size = new System.Drawing.Size(75, 27);
            this.BtnHide.TabIndex = 1;
            this.BtnHide.Text = "Close";
            this.BtnHide.UseVisualStyleBackColor = true;
            this.BtnHide.Click += new System.EventHandler(this.BtnHide_Click);
            // 
            // BtnApply
            // 
            this.BtnApply.Location = new System.Drawing.Point(222, 333);
            this.BtnApply.Name = "BtnApply";
            this.BtnApply.Size = new System.Drawing.Size(75, 27);
            this.BtnApply.TabIndex = 1;
            this.BtnApply.Text = "Apply";
            this.BtnApply.UseVisualStyleBackColor = true;
            this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // MainTabCtrl
            // 
            this.MainTabCtrl.Controls.Add(this.TabPage_Startup);
            this.MainTabCtrl.Controls.Add(this.TabPage_NTPClient);
            this.MainTabCtrl.Controls.Add(this.TabPage_Network);
            this.MainTabCtrl.Controls.Add(this.TabPage_User);
            this.MainTabCtrl.Controls.Add(this.TabPage_Language);
            this.MainTabCtrl.Controls.Add(this.TabPage_Update);
            this.MainTabCtrl.Controls.Add(this.TabPage_Version);
            this.MainTabCtrl.Location = new System.Drawing.Point(12, 42);
            this.MainTabCtrl.Name = "MainTabCtrl";
            this.MainTabCtrl.SelectedIndex = 0;
            this.MainTabCtrl.Size = new System.Drawing.Size(370, 285);
            this.MainTabCtrl.TabIndex = 8;
            this.MainTabCtrl.SelectedIndexChanged += new System.EventHandler(this.MainTabCtrl_SelectedIndexChanged);
            // 
            // TabPage_Startup
            // 
            this.TabPage_Startup.BackColor = System.Drawing.Color.White;
            this.TabPage_Startup.Controls.Add(this.Tab1BtnMGUnregister);
            this.TabPage_Startup.Controls.Add(this.Tab1LblRecord2);
            this.TabPage_Startup.Controls.Add(this.Tab1LblRecord);
            this.TabPage_Startup.Controls.Add(this.Tab1LblLicensing2);
            this.TabPage_Startup.Controls.Add(this.Tab1LblLicensing);
            this.TabPage_Startup.Controls.Add(this.Tab1LblStorage2);
            this.TabPage_Startup.Controls.Add(this.Tab1LblStorage);
            this.TabPage_Startup.Controls.Add(this.Tab1LblMaster2);
            this.TabPage_Startup.Controls.Add(this.Tab1LblMaster);
            this.TabPage_Startup.Controls.Add(this.Tab1LblWatchdog2);
            this.TabPage_Startup.Controls.Add(this.Tab1LblWatchdog);
            this.TabPage_Startup.Controls.Add(this.Tab1BtnStopService);
            this.TabPage_Startup.Controls.Add(this.Tab1BtnStartService);
            this.TabPage_Startup.Location = new System.Drawing.Point(4, 23);
            this.TabPage_Startup.Name = "TabPage_Startup";
            this.TabPage_Startup.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Startup.Size = new System.Drawing.Size(362, 258);
            this.TabPage_Startup.TabIndex = 0;
            this.TabPage_Startup.Text = "Services Startup";
            this.TabPage_Startup.UseVisualStyleBackColor = true;
            // 
            // Tab1BtnMGUnregister
            // 
            this.Tab1BtnMGUnregister.Enabled = false;
            this.Tab1BtnMGUnregister.Location = new System.Drawing.Point(57, 221);
            this.Tab1BtnMGUnregister.Name = "Tab1BtnMGUnregister";
            this.Tab1BtnMGUnregister.Size = new System.Drawing.Size(241, 30);
            this.Tab1BtnMGUnregister.TabIndex = 8;
            this.Tab1BtnMGUnregister.Text = "Unregister MediaGateway";
            this.Tab1BtnMGUnregister.UseVisualStyleBackColor = true;
            this.Tab1BtnMGUnregister.Click += new System.EventHandler(this.Tab1BtnMGUnregister_Click);
            // 
            // Tab1LblRecord2
            // 
            this.Tab1LblRecord2.AutoSize = true;
            this.Tab1LblRecord2.Location = new System.Drawing.Point(254, 95);
            this.Tab1LblRecord2.Name = "Tab1LblRecord2";
            this.Tab1LblRecord2.Size = new System.Drawing.Size(54, 14);
            this.Tab1LblRecord2.TabIndex = 7;
            this.Tab1LblRecord2.Text = "Stopped";
            // 
            // Tab1LblRecord
            // 
            this.Tab1LblRecord.AutoSize = true;
            this.Tab1LblRecord.Location = new System.Drawing.Point(16, 95);
            this.Tab1LblRecord.Name = "Tab1LblRecord";
            this.Tab1LblRecord.Size = new System.Drawing.Size(145, 14);
            this.Tab1LblRecord.TabIndex = 6;
            this.Tab1LblRecord.Text = "Status of record service :";
            // 
            // Tab1LblLicensing2
            // 
            this.Tab1LblLicensing2.AutoSize = true;
            this.Tab1LblLicensing2.Location = new System.Drawing.Point(254, 121);
            this.Tab1LblLicensing2.Name = "Tab1LblLicensing2";
            this.Tab1LblLicensing2.Size = new System.Drawing.Size(59, 14);
            this.Tab1LblLicensing2.TabIndex = 5;
            this.Tab1LblLicensing2.Text = "Activated";
            this.Tab1LblLicensing2.TextChanged += new System.EventHandler(this.Tab1LblLicensing2_TextChanged);
            // 
            // Tab1LblLicensing
            // 
            this.Tab1LblLicensing.AutoSize = true;
            this.Tab1LblLicensing.Location = new System.Drawing.Point(16, 121);
            this.Tab1LblLicensing.Name = "Tab1LblLicensing";
            this.Tab1LblLicensing.Size = new System.Drawing.Size(118, 14);
            this.Tab1LblLicensing.TabIndex = 4;
            this.Tab1LblLicensing.Text = "Status of Licensing :";
            // 
            // Tab1LblStorage2
            // 
            this.Tab1LblStorage2.AutoSize = true;
            this.Tab1LblStorage2.Location = new System.Drawing.Point(254, 69);
            this.Tab1LblStorage2.Name = "Tab1LblStorage2";
            this.Tab1LblStorage2.Size = new System.Drawing.Size(54, 14);
            this.Tab1LblStorage2.TabIndex = 3;
            this.Tab1LblStorage2.Text = "Stopped";
            // 
            // Tab1LblStorage
            // 
            this.Tab1LblStorage.AutoSize = true;
            this.Tab1LblStorage.Location = new System.Drawing.Point(16, 69);
            this.Tab1LblStorage.Name = "Tab1LblStorage";
            this.Tab1LblStorage.Size = new System.Drawing.Size(155, 14);
            this.Tab1LblStorage.TabIndex = 3;
            this.Tab1LblStorage.Text = "Status of Storage Service :";
            // 
            // Tab1LblMaster2
            // 
            this.Tab1LblMaster2.AutoSize = true;
            this.Tab1LblMaster2.Location = new System.Drawing.Point(254, 43);
            this.Tab1LblMaster2.Name = "Tab1LblMaster2";
            this.Tab1LblMaster2.Size = new System.Drawing.Size(54, 14);
            this.Tab1LblMaster2.TabIndex = 3;
            this.Tab1LblMaster2.Text = "Stopped";
            // 
            // Tab1LblMaster
            // 
            this.Tab1LblMaster.AutoSize = true;
            this.Tab1LblMaster.Location = new System.Drawing.Point(16, 43);
            this.Tab1LblMaster.Name = "Tab1LblMaster";
            this.Tab1LblMaster.Size = new System.Drawing.Size(148, 14);
            this.Tab1LblMaster.TabIndex = 3;
            this.Tab1LblMaster.Text = "Status of Master Service :";
            // 
            // Tab1LblWatchdog2
            // 
            this.Tab1LblWatchdog2.AutoSize = true;
            this.Tab1LblWatchdog2.Location = new System.Drawing.Point(254, 17);
            this.Tab1LblWatchdog2.Name = "Tab1LblWatchdog2";
            this.Tab1LblWatchdog2.Size = new System.Drawing.Size(54, 14);
            this.Tab1LblWatchdog2.TabIndex = 3;
            this.Tab1LblWatchdog2.Text = "Stopped";
            // 
            // Tab1LblWatchdog
            // 
            this.Tab1LblWatchdog.AutoSize = true;
            this.Tab1LblWatchdog.Location = new System.Drawing.Point(16, 17);
            this.Tab1LblWatchdog.Name = "Tab1LblWatchdog";
            this.Tab1LblWatchdog.Size = new System.Drawing.Size(169, 14);
            this.Tab1LblWatchdog.TabIndex = 3;
            this.Tab1LblWatchdog.Text = "Status of Watchdog Service :";
            // 
            // Tab1BtnStopService
            // 
            this.Tab1BtnStopService.Enabled = false;
            this.Tab1BtnStopService.Location = new System.Drawing.Point(57, 185);
            this.Tab1BtnStopService.Name = "Tab1BtnStopService";
            this.Tab1BtnStopService.Size = new System.Drawing.Size(241, 30);
            this.Tab1BtnStopService.TabIndex = 2;
            this.Tab1BtnStopService.Text = "Stop Recording Server Services";
            this.Tab1BtnStopService.UseVisualStyleBackColor = true;
            this.Tab1BtnStopService.Click += new System.EventHandler(this.Tab1BtnStopService_Click);
            // 
            // Tab1BtnStartService
            // 
            this.Tab1BtnStartService.Location = new System.Drawing.Point(57, 149);
            this.Tab1BtnStartService.Name = "Tab1BtnStartService";
            this.Tab1BtnStartService.Size = new System.Drawing.Size(241, 30);
            this.Tab1BtnStartService.TabIndex = 2;
            this.Tab1BtnStartService.Text = "Start Recording Server Services";
            this.Tab1BtnStartService.UseVisualStyleBackColor = true;
            this.Tab1BtnStartService.Click += new System.EventHandler(this.Tab1BtnStartService_Click);
            // 
            // TabPage_NTPClient
            // 
            this.TabPage_NTPClient.Controls.Add(this.checkUseTimeSync);
            this.TabPage_NTPClient.Controls.Add(this.cbNTPSchedule);
            this.TabPage_NTPClient.Controls.Add(this.textNTPServerAddress);
            this.TabPage_NTPClient.Controls.Add(this.lbNTPServerAddress);
            this.TabPage_NTPClient.Location = new System.Drawing.Point(4, 23);
            this.TabPage_NTPClient.Name = "TabPage_NTPClient";
            this.TabPage_NTPClient.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_NTPClient.Size = new System.Drawing.Size(362, 258);
            this.TabPage_NTPClient.TabIndex = 5;
            this.TabPage_NTPClient.Text = "NTP Client";
            this.TabPage_NTPClient.UseVisualStyleBackColor = true;
            // 
            // checkUseTimeSync
            // 
            this.checkUseTimeSync.AutoSize = true;
            this.checkUseTimeSync.Location = new System.Drawing.Point(17, 94);
            this.checkUseTimeSync.Name = "checkUseTimeSync";
            this.checkUseTimeSync.Size = new System.Drawing.Size(179, 18);
            this.checkUseTimeSync.TabIndex = 9;
            this.checkUseTimeSync.Text = "Time sync on a regular basis";
            this.checkUseTimeSync.UseVisualStyleBackColor = true;
            // 
            // cbNTPSchedule
            // 
            this.cbNTPSchedule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNTPSchedule.FormattingEnabled = true;
            this.cbNTPSchedule.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbNTPSchedule.Location = new System.Drawing.Point(34, 120);
            this.cbNTPSchedule.Name = "cbNTPSchedule";
            this.cbNTPSchedule.Size = new System.Drawing.Size(307, 22);
            this.cbNTPSchedule.TabIndex = 8;
            // 
            // textNTPServerAddress
            // 
            this.textNTPServerAddress.Location = new System.Drawing.Point(34, 52);
            this.textNTPServerAddress.MaxLength = 128;
            this.textNTPServerAddress.Name = "textNTPServerAddress";
            this.textNTPServerAddress.Size = new System.Drawing.Size(307, 22);
            this.textNTPServerAddress.TabIndex = 7;
            this.textNTPServerAddress.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.textNTPServerAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // lbNTPServerAddress
            // 
            this.lbNTPServerAddress.AutoSize = true;
            this.lbNTPServerAddress.Location = new System.Drawing.Point(14, 29);
            this.lbNTPServerAddress.Name = "lbNTPServerAddress";
            this.lbNTPServerAddress.Size = new System.Drawing.Size(89, 14);
            this.lbNTPServerAddress.TabIndex = 4;
            this.lbNTPServerAddress.Text = "Server Address";
            // 
            // TabPage_Network
            // 
            this.TabPage_Network.Controls.Add(this.textNetworkSystemPort);
            this.TabPage_Network.Controls.Add(this.udNetworkSystemPort);
            this.TabPage_Network.Controls.Add(this.lbNetworkSystemPort);
            this.TabPage_Network.Controls.Add(this.grNetwork2);
            this.TabPage_Network.Controls.Add(this.grNetwork1);
            this.TabPage_Network.Location = new System.Drawing.Point(4, 23);
            this.TabPage_Network.Name = "TabPage_Network";
            this.TabPage_Network.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Network.Size = new System.Drawing.Size(362, 258);
            this.TabPage_Network.TabIndex = 6;
            this.TabPage_Network.Text = "Network";
            this.TabPage_Network.UseVisualStyleBackColor = true;
            // 
            // textNetworkSystemPort
            // 
            this.textNetworkSystemPort.Location = new System.Drawing.Point(39, 216);
            this.textNetworkSystemPort.Name = "textNetworkSystemPort";
            this.textNetworkSystemPort.ReadOnly = true;
            this.textNetworkSystemPort.Size = new System.Drawing.Size(287, 22);
            this.textNetworkSystemPort.TabIndex = 11;
            this.textNetworkSystemPort.Text = "4505 - 4506 - 4507 - 4508 - 4509";
            // 
            // udNetworkSystemPort
            // 
            this.udNetworkSystemPort.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udNetworkSystemPort.Location = new System.Drawing.Point(298, 216);
            this.udNetworkSystemPort.Maximum = new decimal(new int[] {
            65530,
            0,
            0,
            0});
            this.udNetworkSystemPort.Minimum = new decimal(new int[] {
            4505,
            0,
            0,
            0});
            this.udNetworkSystemPort.Name = "udNetworkSystemPort";
            this.udNetworkSystemPort.Size = new System.Drawing.Size(46, 22);
            this.udNetworkSystemPort.TabIndex = 10;
            this.udNetworkSystemPort.Value = new decimal(new int[] {
            4505,
            0,
            0,
            0});
            this.udNetworkSystemPort.ValueChanged += new System.EventHandler(this.udNetworkSystemPort_ValueChanged);
            // 
            // lbNetworkSystemPort
            // 
            this.lbNetworkSystemPort.AutoSize = true;
            this.lbNetworkSystemPort.Location = new System.Drawing.Point(27, 190);
            this.lbNetworkSystemPort.Name = "lbNetworkSystemPort";
            this.lbNetworkSystemPort.Size = new System.Drawing.Size(74, 14);
            this.lbNetworkSystemPort.TabIndex = 9;
            this.lbNetworkSystemPort.Text = "System Port";
            // 
            // grNetwork2
            // 
            this.grNetwork2.Controls.Add(this.checkNetworkNIC2);
            this.grNetwork2.Controls.Add(this.cbNetworkNIC2);
            this.grNetwork2.Controls.Add(this.lbNetworkNIC2);
            this.grNetwork2.Location = new System.Drawing.Point(20, 89);
            this.grNetwork2.Name = "grNetwork2";
            this.grNetwork2.Size = new System.Drawing.Size(324, 75);
            this.grNetwork2.TabIndex = 7;
            this.grNetwork2.TabStop = false;
            this.grNetwork2.Text = "Network 2";
            // 
            // checkNetworkNIC2
            // 
            this.checkNetworkNIC2.AutoSize = true;
            this.checkNetworkNIC2.Location = new System.Drawing.Point(19, 51);
            this.checkNetworkNIC2.Name = "checkNetworkNIC2";
            this.checkNetworkNIC2.Size = new System.Drawing.Size(62, 18);
            this.checkNetworkNIC2.TabIndex = 2;
            this.checkNetworkNIC2.Text = "Enable";
            this.checkNetworkNIC2.UseVisualStyleBackColor = true;
            this.checkNetworkNIC2.CheckedChanged += new System.EventHandler(this.checkNetworkNIC2_CheckedChanged);
            // 
            // cbNetworkNIC2
            // 
            this.cbNetworkNIC2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkNIC2.FormattingEnabled = true;
            this.cbNetworkNIC2.Location = new System.Drawing.Point(126, 24);
            this.cbNetworkNIC2.Name = "cbNetworkNIC2";
            this.cbNetworkNIC2.Size = new System.Drawing.Size(180, 22);
            this.cbNetworkNIC2.TabIndex = 1;
            this.cbNetworkNIC2.DropDown += new System.EventHandler(this.cbNetworkNIC_DropDown);
            this.cbNetworkNIC2.SelectedIndexChanged += new System.EventHandler(this.cbNetworkNIC2_SelectedIndexChanged);
            // 
            // lbNetworkNIC2
            // 
            this.lbNetworkNIC2.AutoSize = true;
            this.lbNetworkNIC2.Location = new System.Drawing.Point(7, 27);
            this.lbNetworkNIC2.Name = "lbNetworkNIC2";
            this.lbNetworkNIC2.Size = new System.Drawing.Size(82, 14);
            this.lbNetworkNIC2.TabIndex = 0;
            this.lbNetworkNIC2.Text = "Network Card";
            // 
            // grNetwork1
            // 
            this.grNetwork1.Controls.Add(this.cbNetworkNIC1);
            this.grNetwork1.Controls.Add(this.lbNetworkNIC1);
            this.grNetwork1.Location = new System.Drawing.Point(20, 16);
            this.grNetwork1.Name = "grNetwork1";
            this.grNetwork1.Size = new System.Drawing.Size(324, 60);
            this.grNetwork1.TabIndex = 6;
            this.grNetwork1.TabStop = false;
            this.grNetwork1.Text = "Network 1";
            // 
            // cbNetworkNIC1
            // 
            this.cbNetworkNIC1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkNIC1.FormattingEnabled = true;
            this.cbNetworkNIC1.Location = new System.Drawing.Point(124, 25);
            this.cbNetworkNIC1.Name = "cbNetworkNIC1";
            this.cbNetworkNIC1.Size = new System.Drawing.Size(180, 22);
            this.cbNetworkNIC1.TabIndex = 1;
            this.cbNetworkNIC1.DropDown += new System.EventHandler(this.cbNetworkNIC_DropDown);
            this.cbNetworkNIC1.SelectedIndexChanged += new System.EventHandler(this.cbNetworkNIC1_SelectedIndexChanged);
            // 
            // lbNetworkNIC1
            // 
            this.lbNetworkNIC1.AutoSize = true;
            this.lbNetworkNIC1.Location = new System.Drawing.Point(6, 28);
            this.lbNetworkNIC1.Name = "lbNetworkNIC1";
            this.lbNetworkNIC1.Size = new System.Drawing.Size(82, 14);
            this.lbNetworkNIC1.TabIndex = 0;
            this.lbNetworkNIC1.Text = "Network Card";
            // 
            // TabPage_User
            // 
            this.TabPage_User.Controls.Add(this.grUser);
            this.TabPage_User.Location = new System.Drawing.Point(4, 23);
            this.TabPage_User.Name = "TabPage_User";
            this.TabPage_User.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_User.Size = new System.Drawing.Size(362, 258);
            this.TabPage_User.TabIndex = 7;
            this.TabPage_User.Text = "User";
            this.TabPage_User.UseVisualStyleBackColor = true;
            // 
            // grUser
            // 
            this.grUser.Controls.Add(this.btnChangePassword);
            this.grUser.Controls.Add(this.txtUserPassword);
            this.grUser.Controls.Add(this.lbUserPassword);
            this.grUser.Controls.Add(this.txtUserName);
            this.grUser.Controls.Add(this.lbUserName);
            this.grUser.Location = new System.Drawing.Point(20, 16);
            this.grUser.Name = "grUser";
            this.grUser.Size = new System.Drawing.Size(324, 132);
            this.grUser.TabIndex = 7;
            this.grUser.TabStop = false;
            this.grUser.Text = "User Information";
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Location = new System.Drawing.Point(190, 89);
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new System.Drawing.Size(114, 27);
            this.btnChangePassword.TabIndex = 5;
            this.btnChangePassword.Text = "Change pwd";
            this.btnChangePassword.UseVisualStyleBackColor = true;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // txtUserPassword
            // 
            this.txtUserPassword.Location = new System.Drawing.Point(111, 61);
            this.txtUserPassword.Name = "txtUserPassword";
            this.txtUserPassword.PasswordChar = '*';
            this.txtUserPassword.ReadOnly = true;
            this.txtUserPassword.Size = new System.Drawing.Size(193, 22);
            this.txtUserPassword.TabIndex = 4;
            // 
            // lbUserPassword
            // 
            this.lbUserPassword.AutoSize = true;
            this.lbUserPassword.Location = new System.Drawing.Point(16, 64);
            this.lbUserPassword.Name = "lbUserPassword";
            this.lbUserPassword.Size = new System.Drawing.Size(58, 14);
            this.lbUserPassword.TabIndex = 3;
            this.lbUserPassword.Text = "Password";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(111, 24);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(193, 22);
            this.txtUserName.TabIndex = 2;
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(16, 27);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(19, 14);
            this.lbUserName.TabIndex = 0;
            this.lbUserName.Text = "ID";
            // 
            // TabPage_Language
            // 
            this.TabPage_Language.Controls.Add(this.grLanguage);
            this.TabPage_Language.Location = new System.Drawing.Point(4, 23);
            this.TabPage_Language.Name = "TabPage_Language";
            this.TabPage_Language.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Language.Size = new System.Drawing.Size(362, 258);
            this.TabPage_Language.TabIndex = 8;
            this.TabPage_Language.Text = "Language";
            this.TabPage_Language.UseVisualStyleBackColor = true;
            // 
            // grLanguage
            // 
            this.grLanguage.Controls.Add(this.cbLanguage);
            this.grLanguage.Location = new System.Drawing.Point(20, 16);
            this.grLanguage.Name = "grLanguage";
            this.grLanguage.Size = new System.Drawing.Size(324, 67);
            this.grLanguage.TabIndex = 7;
            this.grLanguage.TabStop = false;
            this.grLanguage.Text = "Language";
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Location = new System.Drawing.Point(17, 25);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(288, 22);
            this.cbLanguage.TabIndex = 1;
            // 
            // TabPage_Update
            // 
            this.TabPage_Update.Controls.Add(this.btnUpdateCheck);
            this.TabPage_Update.Controls.Add(this.groupBoxTime);
            this.TabPage_Update.Controls.Add(this.groupBoxCycle);
            this.TabPage_Update.Controls.Add(this.grpCycle);
            this.TabPage_Update.Location = new System.Drawing.Point(4, 23);
            this.TabPage_Update.Name = "TabPage_Update";
            this.TabPage_Update.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Update.Size = new System.Drawing.Size(362, 258);
            this.TabPage_Update.TabIndex = 9;
            this.TabPage_Update.Text = "Update";
            this.TabPage_Update.UseVisualStyleBackColor = true;
            // 
            // btnUpdateCheck
            // 
            this.btnUpdateCheck.Location = new System.Drawing.Point(15, 197);
            this.btnUpdateCheck.Name = "btnUpdateCheck";
            this.btnUpdateCheck.Size = new System.Drawing.Size(332, 47);
            this.btnUpdateCheck.TabIndex = 19;
            this.btnUpdateCheck.Text = "Update Check";
            this.btnUpdateCheck.UseVisualStyleBackColor = true;
            this.btnUpdateCheck.Click += new System.EventHandler(this.btnUpdateCheck_Click);
            // 
            // groupBoxTime
            // 
            this.groupBoxTime.Controls.Add(this.comboBoxValue);
            this.groupBoxTime.Controls.Add(this.labelDay);
            this.groupBoxTime.Controls.Add(this.labelTime);
            this.groupBoxTime.Controls.Add(this.dateTimeValue);
            this.groupBoxTime.Location = new System.Drawing.Point(15, 106);
            this.groupBoxTime.Name = "groupBoxTime";
            this.groupBoxTime.Size = new System.Drawing.Size(333, 78);
            this.groupBoxTime.TabIndex = 18;
            this.groupBoxTime.TabStop = false;
            this.groupBoxTime.Text = "Update Check Interval";
            // 
            // comboBoxValue
            // 
            this.comboBoxValue.FormattingEnabled = true;
            this.comboBoxValue.Items.AddRange(new object[] {
            "월요일",
            "화요일",
            "수요일",
            "목요일",
            "금요일",
            "토요일",
            "일요일"});
            this.comboBoxValue.Location = new System.Drawing.Point(124, 20);
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new System.Drawing.Size(200, 22);
            this.comboBoxValue.TabIndex = 8;
            // 
            // labelDay
            // 
            this.labelDay.Font = new System.Drawing.Font("굴림", 9F);
            this.labelDay.Location = new System.Drawing.Point(9, 23);
            this.labelDay.Name = "labelDay";
            this.labelDay.Size = new System.Drawing.Size(109, 20);
            this.labelDay.TabIndex = 60;
            this.labelDay.Text = "* Day";
            this.labelDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTime
            // 
            this.labelTime.Font = new System.Drawing.Font("굴림", 9F);
            this.labelTime.Location = new System.Drawing.Point(9, 49);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(109, 20);
            this.labelTime.TabIndex = 59;
            this.labelTime.Text = "* Time";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimeValue
            // 
            this.dateTimeValue.CustomFormat = "HH:mm:ss";
            this.dateTimeValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeValue.Location = new System.Drawing.Point(124, 46);
            this.dateTimeValue.Name = "dateTimeValue";
            this.dateTimeValue.ShowUpDown = true;
            this.dateTimeValue.Size = new System.Drawing.Size(200, 22);
            this.dateTimeValue.TabIndex = 9;
            this.dateTimeValue.Value = new System.DateTime(2008, 4, 11, 23, 0, 0, 0);
            // 
            // groupBoxCycle
            // 
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle3);
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle2);
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle1);
            this.groupBoxCycle.Location = new System.Drawing.Point(15, 56);
            this.groupBoxCycle.Name = "groupBoxCycle";
            this.groupBoxCycle.Size = new System.Drawing.Size(332, 46);
            this.groupBoxCycle.TabIndex = 17;
            this.groupBoxCycle.TabStop = false;
            this.groupBoxCycle.Text = "Define Check Interval ";
            // 
            // radioButtonCycle3
            // 
            this.radioButtonCycle3.AutoSize = true;
            this.radioButtonCycle3.Location = new System.Drawing.Point(239, 18);
            this.radioButtonCycle3.Name = "radioButtonCycle3";
            this.radioButtonCycle3.Size = new System.Drawing.Size(68, 18);
            this.radioButtonCycle3.TabIndex = 6;
            this.radioButtonCycle3.Text = "Monthly";
            this.radioButtonCycle3.UseVisualStyleBackColor = true;
            this.radioButtonCycle3.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // radioButtonCycle2
            // 
            this.radioButtonCycle2.AutoSize = true;
            this.radioButtonCycle2.Location = new System.Drawing.Point(124, 19);
            this.radioButtonCycle2.Name = "radioButtonCycle2";
            this.radioButtonCycle2.Size = new System.Drawing.Size(65, 18);
            this.radioButtonCycle2.TabIndex = 5;
            this.radioButtonCycle2.Text = "Weekly";
            this.radioButtonCycle2.UseVisualStyleBackColor = true;
            this.radioButtonCycle2.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // radioButtonCycle1
            // 
            this.radioButtonCycle1.AutoSize = true;
            this.radioButtonCycle1.Location = new System.Drawing.Point(21, 18);
            this.radioButtonCycle1.Name = "radioButtonCycle1";
            this.radioButtonCycle1.Size = new System.Drawing.Size(49, 18);
            this.radioButtonCycle1.TabIndex = 4;
            this.radioButtonCycle1.Text = "Daily";
            this.radioButtonCycle1.UseVisualStyleBackColor = true;
            this.radioButtonCycle1.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // grpCycle
            // 
            this.grpCycle.Controls.Add(this.checkBoxUse);
            this.grpCycle.Location = new System.Drawing.Point(15, 11);
            this.grpCycle.Name = "grpCycle";
            this.grpCycle.Size = new System.Drawing.Size(332, 42);
            this.grpCycle.TabIndex = 16;
            this.grpCycle.TabStop = false;
            this.grpCycle.Text = "AutoCheck Setting";
            // 
            // checkBoxUse
            // 
            this.checkBoxUse.AutoSize = true;
            this.checkBoxUse.Checked = true;
            this.checkBoxUse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUse.Location = new System.Drawing.Point(21, 19);
            this.checkBoxUse.Name = "checkBoxUse";
            this.checkBoxUse.Size = new System.Drawing.Size(110, 18);
            this.checkBoxUse.TabIndex = 3;
            this.checkBoxUse.Text = "Use AutoCheck";
            this.checkBoxUse.UseVisualStyleBackColor = true;
            // 
            // TabPage_Version
            // 
            this.TabPage_Version.Controls.Add(this.pictureBox2);
            this.TabPage_Version.Controls.Add(this.Tab4LblCopyRight);
            this.TabPage_Version.Controls.Add(this.Tab4LblVersion2);
            this.TabPage_Version.Controls.Add(this.Tab4LblModel2);
            this.TabPage_Version.Controls.Add(this.Tab4LblModel);
            this.TabPage_Version.Controls.Add(this.Tab4LblVersion);
            this.TabPage_Version.Location = new System.Drawing.Point(4, 23);
            this.TabPage_Version.Name = "TabPage_Version";
            this.TabPage_Version.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Version.Size = new System.Drawing.Size(362, 258);
            this.TabPage_Version.TabIndex = 4;
            this.TabPage_Version.Text = "S/W Version";
            this.TabPage_Version.UseVisualStyleBackColor = true;
            this.TabPage_Version.Enter += new System.EventHandler(this.TabPage_Version_Enter);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(21, 28);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // Tab4LblCopyRight
            // 
            this.Tab4LblCopyRight.AutoSize = true;
            this.Tab4LblCopyRight.Location = new System.Drawing.Point(18, 94);
            this.Tab4LblCopyRight.Name = "Tab4LblCopyRight";
            this.Tab4LblCopyRight.Size = new System.Drawing.Size(248, 14);
            this.Tab4LblCopyRight.TabIndex = 9;
            this.Tab4LblCopyRight.Text = "Copyright (C) ELMEBEX VELNELOR CO.,LTD.";
            // 
            // Tab4LblVersion2
            // 
            this.Tab4LblVersion2.AutoSize = true;
            this.Tab4LblVersion2.Location = new System.Drawing.Point(140, 50);
            this.Tab4LblVersion2.Name = "Tab4LblVersion2";
            this.Tab4LblVersion2.Size = new System.Drawing.Size(89, 14);
            this.Tab4LblVersion2.TabIndex = 8;
            this.Tab4LblVersion2.Text = "V1.00_090731";
            // 
            // Tab4LblModel2
            // 
            this.Tab4LblModel2.AutoSize = true;
            this.Tab4LblModel2.Location = new System.Drawing.Point(140, 27);
            this.Tab4LblModel2.Name = "Tab4LblModel2";
            this.Tab4LblModel2.Size = new System.Drawing.Size(62, 14);
            this.Tab4LblModel2.TabIndex = 7;
            this.Tab4LblModel2.Text = "SSM-RS00";
            // 
            // Tab4LblModel
            // 
            this.Tab4LblModel.AutoSize = true;
            this.Tab4LblModel.Location = new System.Drawing.Point(70, 27);
            this.Tab4LblModel.Name = "Tab4LblModel";
            this.Tab4LblModel.Size = new System.Drawing.Size(47, 14);
            this.Tab4LblModel.TabIndex = 6;
            this.Tab4LblModel.Text = "Model :";
            // 
            // Tab4LblVersion
            // 
            this.Tab4LblVersion.AutoSize = true;
            this.Tab4LblVersion.Location = new System.Drawing.Point(70, 50);
            this.Tab4LblVersion.Name = "Tab4LblVersion";
            this.Tab4LblVersion.Size = new System.Drawing.Size(55, 14);
            this.Tab4LblVersion.TabIndex = 5;
            this.Tab4LblVersion.Text = "Version :";
            // 
            // Tab3lbSubChannels
            // 
            this.Tab3lbSubChannels.AutoSize = true;
            this.Tab3lbSubChannels.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Tab3lbSubChannels.Location = new System.Drawing.Point(8, 128);
            this.Tab3lbSubChannels.Name = "Tab3lbSubChannels";
            this.Tab3lbSubChannels.Size = new System.Drawing.Size(38, 14);
            this.Tab3lbSubChannels.TabIndex = 5;
            this.Tab3lbSubChannels.Text = "label1";
            // 
            // Tab3tbSubChannels
            // 
            this.Tab3tbSubChannels.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Tab3tbSubChannels.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Tab3tbSubChannels.Location = new System.Drawing.Point(6, 124);
            this.Tab3tbSubChannels.Name = "Tab3tbSubChannels";
            this.Tab3tbSubChannels.ReadOnly = true;
            this.Tab3tbSubChannels.Size = new System.Drawing.Size(350, 21);
            this.Tab3tbSubChannels.TabIndex = 4;
            // 
            // Tab3lvProductKey
            // 
            this.Tab3lvProductKey.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Type,
            this.Key});
            this.Tab3lvProductKey.FullRowSelect = true;
            this.Tab3lvProductKey.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.Tab3lvProductKey.Location = new System.Drawing.Point(6, 6);
            this.Tab3lvProductKey.Name = "Tab3lvProductKey";
            this.Tab3lvProductKey.Size = new System.Drawing.Size(350, 119);
            this.Tab3lvProductKey.TabIndex = 0;
            this.Tab3lvProductKey.UseCompatibleStateImageBehavior = false;
            this.Tab3lvProductKey.View = System.Windows.Forms.View.Details;
            // 
            // Type
            // 
            this.Type.Text = "";
            this.Type.Width = 25;
            // 
            // Key
            // 
            this.Key.Text = "제품 키 목록";
            this.Key.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Key.Width = 255;
            // 
            // timerCycle
            // 
            this.timerCycle.Enabled = true;
            this.timerCycle.Interval = 5000;
            this.timerCycle.Tick += new System.EventHandler(this.timerCycle_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::ServiceManagerApp.Properties.Resources.fensafen_115x20;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(263, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(115, 20);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // PropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 372);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.MainTabCtrl);
            this.Controls.Add(this.BtnHide);
            this.Controls.Add(this.BtnApply);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recording Server Service Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropertiesForm_FormClosing);
            this.Shown += new System.EventHandler(this.PropertiesForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PropertiesForm_KeyUp);
            this.SvcManContextMenu.ResumeLayout(false);
            this.MainTabCtrl.ResumeLayout(false);
            this.TabPage_Startup.ResumeLayout(false);
            this.TabPage_Startup.PerformLayout();
            this.TabPage_NTPClient.ResumeLayout(false);
            this.TabPage_NTPClient.PerformLayout();
            this.TabPage_Network.ResumeLayout(false);
            this.TabPage_Network.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udNetworkSystemPort)).EndInit();
            this.grNetwork2.ResumeLayout(false);
            this.grNetwork2.PerformLayout();
            this.grNetwork1.ResumeLayout(false);
            this.grNetwork1.PerformLayout();
            this.TabPage_User.ResumeLayout(false);
            this.grUser.ResumeLayout(false);
            this.grUser.PerformLayout();
            this.TabPage_Language.ResumeLayout(false);
            this.grLanguage.ResumeLayout(false);
            this.TabPage_Update.ResumeLayout(false);
            this.groupBoxTime.ResumeLayout(false);
            this.groupBoxCycle.ResumeLayout(false);
            this.groupBoxCycle.PerformLayout();
            this.grpCycle.ResumeLayout(false);
            this.grpCycle.PerformLayout();
            this.TabPage_Version.ResumeLayout(false);
            this.TabPage_Version.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.NotifyIcon SvcManNotifyIcon;
        private System.Windows.Forms.ContextMenuStrip SvcManContextMenu;
        private System.Windows.Forms.ToolStripMenuItem SvcManMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem SvcManMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem SvcManMenuItem6;
        private System.Windows.Forms.Button BtnHide;
        private System.Windows.Forms.Button BtnApply;
        private System.Windows.Forms.ToolStripMenuItem SvcManMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabControl MainTabCtrl;
        private System.Windows.Forms.TabPage TabPage_Startup;
        private System.Windows.Forms.Label Tab1LblLicensing2;
        private System.Windows.Forms.Label Tab1LblLicensing;
        private System.Windows.Forms.Label Tab1LblStorage2;
        private System.Windows.Forms.Label Tab1LblStorage;
        private System.Windows.Forms.Label Tab1LblMaster2;
        private System.Windows.Forms.Label Tab1LblMaster;
        private System.Windows.Forms.Label Tab1LblWatchdog2;
        private System.Windows.Forms.Label Tab1LblWatchdog;
        private System.Windows.Forms.Button Tab1BtnStopService;
        private System.Windows.Forms.Button Tab1BtnStartService;
        private System.Windows.Forms.ListView Tab3lvProductKey;
        private System.Windows.Forms.ColumnHeader Type;
        private System.Windows.Forms.ColumnHeader Key;
        private System.Windows.Forms.TabPage TabPage_Version;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label Tab4LblCopyRight;
        private System.Windows.Forms.Label Tab4LblVersion2;
        private System.Windows.Forms.Label Tab4LblModel2;
        private System.Windows.Forms.Label Tab4LblModel;
        private System.Windows.Forms.Label Tab4LblVersion;
        private System.Windows.Forms.TextBox Tab3tbSubChannels;
        private System.Windows.Forms.Label Tab3lbSubChannels;
        private System.Windows.Forms.Label Tab1LblRecord2;
        private System.Windows.Forms.Label Tab1LblRecord;
        private System.Windows.Forms.TabPage TabPage_NTPClient;
        private System.Windows.Forms.ComboBox cbNTPSchedule;
        private System.Windows.Forms.TextBox textNTPServerAddress;
        private System.Windows.Forms.Label lbNTPServerAddress;
        private System.Windows.Forms.TabPage TabPage_Network;
        private System.Windows.Forms.Label lbNetworkSystemPort;
        private System.Windows.Forms.GroupBox grNetwork2;
        private System.Windows.Forms.CheckBox checkNetworkNIC2;
        private System.Windows.Forms.ComboBox cbNetworkNIC2;
        private System.Windows.Forms.Label lbNetworkNIC2;
        private System.Windows.Forms.GroupBox grNetwork1;
        private System.Windows.Forms.ComboBox cbNetworkNIC1;
        private System.Windows.Forms.Label lbNetworkNIC1;
        private System.Windows.Forms.TextBox textNetworkSystemPort;
        private System.Windows.Forms.NumericUpDown udNetworkSystemPort;
        private System.Windows.Forms.CheckBox checkUseTimeSync;
        private System.Windows.Forms.TabPage TabPage_User;
        private System.Windows.Forms.GroupBox grUser;
        private System.Windows.Forms.Button btnChangePassword;
        private System.Windows.Forms.TextBox txtUserPassword;
        private System.Windows.Forms.Label lbUserPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.TabPage TabPage_Language;
        private System.Windows.Forms.GroupBox grLanguage;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.Button Tab1BtnMGUnregister;
        private System.Windows.Forms.TabPage TabPage_Update;
        private System.Windows.Forms.Button btnUpdateCheck;
        public System.Windows.Forms.GroupBox groupBoxTime;
        public System.Windows.Forms.ComboBox comboBoxValue;
        public System.Windows.Forms.Label labelDay;
        public System.Windows.Forms.Label labelTime;
        public System.Windows.Forms.DateTimePicker dateTimeValue;
        public System.Windows.Forms.GroupBox groupBoxCycle;
        public System.Windows.Forms.RadioButton radioButtonCycle3;
        public System.Windows.Forms.RadioButton radioButtonCycle2;
        public System.Windows.Forms.RadioButton radioButtonCycle1;
        public System.Windows.Forms.GroupBox grpCycle;
        public System.Windows.Forms.CheckBox checkBoxUse;
        private System.Windows.Forms.Timer timerCycle;
    }
}
