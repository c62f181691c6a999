/*
 * Runs a tray-resident settings window for a set of recording server services and keeps its pages
 * in step with the services' configuration. The constructor creates a SystemControl and subscribes
 * RefreshUI to its RefreshEvent, which routes each incoming configurator object by type name to
 * the matching page refresher; switching tabs reloads that page directly. Apply acts on the
 * visible tab: it sends an edited clone of that page's configurator, writes the update schedule to
 * the INI store, or falls back to SystemControl.Apply. A thread-pool timer polls service state
 * about every five seconds through Invoke, while a WinForms timer compares the stored update
 * schedule with the clock and, when due, starts a worker thread that checks the HTTP update
 * server, reads the release history, downloads the installer and launches it. The first Shown
 * event hides the window, and closing only hides it until the Exit menu item sets m_DoClose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;
using System.Timers;
using System.IO;
using System.Diagnostics;

namespace ServiceManagerApp
{
    public partial class PropertiesForm : Form
    {
        /// <summary>
        /// Set to true by DownloadProgram when the installer file already exists in the download
        /// folder, and passed to the HTTP download as its resume flag; no code in this class sets
        /// it back to false, so later downloads in the same session also pass true.
        /// </summary>
        private bool m_bResumeFile { get; set; }
        /// <summary>
        /// Passed to the HTTP download together with the release note path; ReleaseNoteDownload
        /// sets it to true when the history line names no note or the note was fetched, and leaves
        /// it unchanged when fetching the note fails.
        /// </summary>
        private bool m_bReleaseNote { get; set; }
        /// <summary>
        /// Exposes the pending admin password in encrypted form; the value set here is what
        /// BtnApply_Click sends for the User tab, while OriginalAdminPassword reads the value
        /// currently held by SystemControl.
        /// </summary>
        public String AdminPassword
        {
            get
            {
                return adminEncryptedPassword;
            }
            set
            {
                adminEncryptedPassword = value;
                // The setter marshals to the UI thread with Invoke, so it can be called from
                // another thread but needs the window handle to exist; the box shows one '0' per
                // decrypted character, e.g. a six-character password shows "000000", so only the
                // length is displayed.
                this.Invoke(new MethodInvoker(delegate
                {
                    string decryptedPassword = MSLib.Utility.Encrypt.DecryptString(adminEncryptedPassword);
                    txtUserPassword.Text = new string('0', decryptedPassword.Length);
                }));
            }
        }
        /// <summary>
        /// Reads straight from the user configurator held by SystemControl on every call, so it
        /// reflects the stored admin password and not a value assigned through AdminPassword but
        /// not yet applied.
        /// </summary>
        public string OriginalAdminPassword
        {
            get
            {
                UserConfigurator userConf = m_SysCtrl.GetUserConfigurator();
                return userConf.admin.password;
            }
        }
        /// <summary>
        /// Same pattern as AdminPassword for the second account; its setter also writes the masked
        /// length into txtUserPassword, the box that otherwise shows the admin password's length.
        /// </summary>
        public String UserPassword
        {
            get
            {
                return userEncryptedPassword;
            }
            set
            {
                userEncryptedPassword = value;
                this.Invoke(new MethodInvoker(delegate
                {
                    string decryptedPassword = MSLib.Utility.Encrypt.DecryptString(userEncryptedPassword);
                    txtUserPassword.Text = new string('0', decryptedPassword.Length);
                }));
            }
        }
        /// <summary>
        /// Like OriginalAdminPassword, read fresh from SystemControl's user configurator on each
        /// call.
        /// </summary>
        public string OriginalUserPassword
        {
            get
            {
                UserConfigurator userConf = m_SysCtrl.GetUserConfigurator();
                return userConf.user.password;
            }
        }
        
        
        /// <summary>
        /// With sequential layout and four ints, dbcv_devicetype sits at byte offset 4, the same
        /// offset WndProc reads directly from LParam with Marshal.ReadInt32 to pick out volume
        /// events.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
        }
        /// <summary>
        /// currentRSVersion takes GetVersion().Substring(VERSION_INDEX), so the version string must
        /// be at least ten characters long or the field initializer throws while the form is being
        /// constructed.
        /// </summary>
        private const int VERSION_INDEX = 10;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DBT_DEVTYP_HANDLE = 6;
        private const int BROADCAST_QUERY_DENY = 0x424D5144;// Return this value to deny a query.
        /// <summary>
        /// A WM_DEVICECHANGE message carries the event code in WParam; WndProc acts on
        /// DBT_DEVICEARRIVAL and DBT_DEVICEREMOVECOMPLETE when the header's device type equals
        /// DBT_DEVTYP_VOLUME.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEQUERYREMOVE = 0x8001;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x00000002;
        private const int CP_NOCLOSE_BUTTON = 0x200;
        /// <summary>
        /// Pending encrypted passwords for the admin and user accounts: filled from the user
        /// configurator by RefreshUserPage and on each switch to the User tab, overwritten through
        /// AdminPassword or UserPassword, and sent as they are when the User tab is applied.
        /// Switching back to the User tab replaces any value set but not yet applied.
        /// </summary>
        private string adminEncryptedPassword = "";
        private string userEncryptedPassword = "";
        /// <summary>
        /// Copied into reqTargetAccount when the User tab is applied, so a caller changing a
        /// password through the public properties has to set it to the account being changed.
        /// </summary>
        public string targetAccount = "admin";

        /// <summary>
        /// Bridge to the services: supplies the configurators, raises RefreshEvent, and starts,
        /// stops and resets the services; created in the constructor and cleared in FormClosing
        /// when the form really closes.
        /// </summary>
        private SystemControl m_SysCtrl;
        /// <summary>
        /// Status poll timer; AutoReset is false and OnTimer restarts it in its finally block, so
        /// polls never overlap and each starts five seconds after the previous one finished.
        /// </summary>
        private System.Timers.Timer m_hTimer;
        private List<string> m_ListKey = new List<string>();
        /// <summary>
        /// Set on the first Shown event so the initial hide to the tray happens once and later Show
        /// calls leave the window visible.
        /// </summary>
        private bool m_bInit; // flag to check the initialization of PropertiesForm
        /// <summary>
        /// Interval choices for the NTP schedule, keyed by seconds: 3600 is one hour, 7200 two,
        /// 18000 five and 86400 a day. SortedDictionary keeps that order in the combo, and the lock
        /// is shared with LoadTextList, which rebuilds the same dictionary.
        /// </summary>
        private BindingSource NTPScheduleBindingSource = new BindingSource();
        private SortedDictionary<int, string> lstNtpScheduleData = new SortedDictionary<int, string>();
        /// <summary>
        /// These binding sources wrap lists that RefreshComboBoxNicInfo clears and refills in
        /// place; List&lt;T&gt; raises no change events, so the currency managers are refreshed by
        /// hand after each refill.
        /// </summary>
        private BindingSource NICInfoBindSource1 = new BindingSource();
        private BindingSource NICInfoBindSource2 = new BindingSource();
        private List<ComboBoxNicInfo> lstComboBoxNicInfoData1 = new List<ComboBoxNicInfo>();
        private List<ComboBoxNicInfo> lstComboBoxNicInfoData2 = new List<ComboBoxNicInfo>();
        
        /// <summary>
        /// Only the Exit menu item sets it; until then FormClosing turns every close, except one
        /// caused by Windows shutdown, into a hide.
        /// </summary>
        private bool m_DoClose; // Flag to check whether properties has to close.
        /// <summary>
        /// Last licensing state seen by Tab1LblLicensing2_TextChanged; comparing against it detects
        /// a change from inactive to active, which triggers a fresh InitialSetting.
        /// </summary>
        private bool m_bActivate;
        private int TimerTick;

        /// <summary>
        /// Current update cycle: 1 daily, 2 weekly, 3 monthly, taken from the last digit of the
        /// checked radio button's name and saved as CheckCycle on Apply.
        /// </summary>
        private int m_nCycleIndex = 1;
        /// <summary>
        /// Field initializers cannot call instance methods, which is why GetServerIP is static; the
        /// address read here is set again by SetHTTPModel at the start of each UpdateProcess run.
        /// </summary>
        private ClassUpdateHTTP updateHTTP = new ClassUpdateHTTP(GetServerIP());
        /// <summary>
        /// Server-side folder for update files, built by LoadUpdateSettingFromMSInfo from the group
        /// name and the Layer entries of the update section.
        /// </summary>
        private string m_szUpdateFolder = "";
        /// <summary>
        /// LoadUpdateSettingFromMSInfo strips one trailing backslash and then appends one, so
        /// repeated calls keep exactly one, e.g. "D:\Upd\" becomes "D:\Upd" and then "D:\Upd\"
        /// again; every local download path is this value with a file name appended.
        /// </summary>
        private string m_szDownloadPath = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "DownloadFolder");
        private string currentRSVersion = CommonLib.Control.NVRUtil.GetVersion().Substring(VERSION_INDEX);
        /// <summary>
        /// Guard against a second update run; checked by the schedule timer, CheckUpdateInformation
        /// and HTTPServerCheck, set at the start of UpdateProcess and cleared at its end.
        /// </summary>
        private bool m_bUpgrading = false;
        /// <summary>
        /// Confirmation dialog built by UserUpdateConfirm; its Tag holds the release note file
        /// name, which ButtonRelease_Click opens and DownloadProgram passes on to the download,
        /// reading it after the dialog has been disposed.
        /// </summary>
        private Form frmMessage;
        /// <summary>
        /// Worker thread running HTTPServerCheck; CheckUpdateInformation starts no other while this
        /// one is alive.
        /// </summary>
        private Thread m_thHTTPServer;
        
        public PropertiesForm()
        {
            InitializeComponent();
            // Fills and binds the combo boxes before SystemControl exists, so the first refresh
            // events find bound lists and NTP interval keys to select.
            InitializeComboBoxData();            
            m_SysCtrl = new SystemControl();
            // The communicator may raise ShowResPopup off the UI thread, which is why ShowResPopup
            // marshals with Invoke.
            m_SysCtrl.myCommunicator.ShowResPopup += ShowResPopup;

            // LoadTextList relabels only when SystemControl reports a language change, so
            // otherwise the designer captions stay.
            LoadTextList();

            // The first poll comes five seconds from here; if the window handle does not exist
            // yet, Invoke in OnTimer throws, the exception is swallowed and the timer restarted,
            // so polling resumes once the handle exists.
            m_hTimer = new System.Timers.Timer();
            m_hTimer.Interval = 5000;
            m_hTimer.AutoReset = false;
            m_hTimer.Elapsed += OnTimer;
            m_hTimer.Start();

            this.Load += new System.EventHandler(this.PropertiesForm_Load);
            // RefreshEvent is subscribed before InitialSetting runs, so refreshes raised while it
            // loads the settings already reach RefreshUI.
            m_SysCtrl.RefreshEvent += new EventHandler(RefreshUI);
            m_SysCtrl.InitialSetting();
            // Its -1 failure result is ignored here, leaving the Update tab with whatever parts
            // loaded before the failure.
            LoadUpdateSettingFromMSInfo();

            // A missing resource icon is replaced from a file in the application folder; if that
            // file is missing too, the Icon constructor throws out of the form's constructor.
            if (this.SvcManNotifyIcon.Icon == null)
            {
                CommonLib.Control.NVRUtil.OutputDebugString(
                    1,
                    "SERVICE MANAGER APP",
                    "[ERROR] NOTIFY ICON IS NULL!!!");
                this.SvcManNotifyIcon.Icon = new Icon(Path.Combine(Application.StartupPath, "net-i_manager_16.ico"));
            }
        }

        private void PropertiesForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Binds the NTP interval, NIC and language combos once at construction; LoadTextList later
        /// rebuilds the NTP texts but reuses the same dictionary and binding source.
        /// </summary>
        private void InitializeComboBoxData()
        {
            // Sets the text language to English before the first GetText calls, so the interval
            // and language entries start in English until LoadTextList reloads them.
            LangLib.MultilingualOperation.Language = "English";
            lock (lstNtpScheduleData)
            {
                lstNtpScheduleData.Clear();
                // Add throws on a duplicate key, which the Clear just above rules out for this
                // single call; LoadTextList uses the indexer instead.
                lstNtpScheduleData.Add(3600, LangLib.MultilingualOperation.GetText(772).Replace("%d", "1"));
                lstNtpScheduleData.Add(7200, LangLib.MultilingualOperation.GetText(772).Replace("%d", "2"));
                lstNtpScheduleData.Add(18000, LangLib.MultilingualOperation.GetText(772).Replace("%d", "5"));
                lstNtpScheduleData.Add(86400, LangLib.MultilingualOperation.GetText(773));
                
                this.NTPScheduleBindingSource.DataSource = lstNtpScheduleData;

                // With DisplayMember "Value" and ValueMember "Key", SelectedValue is the interval
                // in seconds, so the refresh code can select by CycleSec, e.g. 7200 picks the
                // entry built with "2".
                this.cbNTPSchedule.DataSource = NTPScheduleBindingSource;
                this.cbNTPSchedule.DisplayMember = "Value";
                this.cbNTPSchedule.ValueMember = "Key";
            }
            // networkCleint combobox data
            NICInfoBindSource1.DataSource = lstComboBoxNicInfoData1;
            // NIC 1 is keyed by IP address and NIC 2 by MAC address; RefreshNetworkPage and
            // MainTabCtrl_SelectedIndexChanged select them with IpAddress1 and MacAddress2, so
            // changing either ValueMember means changing those lines too.
            this.cbNetworkNIC1.DataSource = NICInfoBindSource1;
            this.cbNetworkNIC1.DisplayMember = "strDisplayName";
            this.cbNetworkNIC1.ValueMember = "strIPAddress";

            NICInfoBindSource2.DataSource = lstComboBoxNicInfoData2;
            this.cbNetworkNIC2.DataSource = NICInfoBindSource2;
            this.cbNetworkNIC2.DisplayMember = "strDisplayName";
            this.cbNetworkNIC2.ValueMember = "strMACAddress";

            //languageCombobox data
            cbLanguage.Items.Insert(0, LangLib.MultilingualOperation.GetText(289));
            cbLanguage.Items.Insert(1, LangLib.MultilingualOperation.GetText(288));
            cbLanguage.Items.Insert(2, LangLib.MultilingualOperation.GetText(290));
            cbLanguage.Items.Insert(3, LangLib.MultilingualOperation.GetText(291));
            cbLanguage.Items.Insert(4, LangLib.MultilingualOperation.GetText(292));
            cbLanguage.Items.Insert(5, LangLib.MultilingualOperation.GetText(660));
            cbLanguage.Items.Insert(6, LangLib.MultilingualOperation.GetText(287));
            cbLanguage.Items.Insert(7, LangLib.MultilingualOperation.GetText(293));
            cbLanguage.Items.Insert(8, LangLib.MultilingualOperation.GetText(294));
            cbLanguage.Items.Insert(9, LangLib.MultilingualOperation.GetText(693));
            cbLanguage.Items.Insert(10, LangLib.MultilingualOperation.GetText(738));
            cbLanguage.Items.Insert(11, LangLib.MultilingualOperation.GetText(739));
            cbLanguage.Items.Insert(12, LangLib.MultilingualOperation.GetText(740));
            cbLanguage.Items.Insert(13, LangLib.MultilingualOperation.GetText(741));
            cbLanguage.Items.Insert(14, LangLib.MultilingualOperation.GetText(742));
            cbLanguage.Items.Insert(15, LangLib.MultilingualOperation.GetText(743));
            cbLanguage.Items.Insert(16, LangLib.MultilingualOperation.GetText(757));
            cbLanguage.Items.Insert(17, LangLib.MultilingualOperation.GetText(758));
            cbLanguage.Items.Insert(18, LangLib.MultilingualOperation.GetText(759));
            cbLanguage.Items.Insert(19, LangLib.MultilingualOperation.GetText(883));
            cbLanguage.Items.Insert(20, LangLib.MultilingualOperation.GetText(778));
            cbLanguage.Items.Insert(21, LangLib.MultilingualOperation.GetText(783));
            cbLanguage.Items.Insert(22, LangLib.MultilingualOperation.GetText(784));
            cbLanguage.Items.Insert(23, LangLib.MultilingualOperation.GetText(785));
            cbLanguage.Items.Insert(24, LangLib.MultilingualOperation.GetText(756));
        }

        /// <summary>
        /// Routes on the runtime type's simple name, so a subclass or renamed configurator falls to
        /// the default branch and updates nothing; each page method then casts the sender and
        /// marshals to the UI thread itself.
        /// </summary>
        private void RefreshUI(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            switch (sender.GetType().Name)
            {
                case "NTPConfigurator":
                    RefreshNTPClientPage(sender);
                    break;
                case "NetworkConfigurator":
                    RefreshNetworkPage(sender);
                    break;
                case "UserConfigurator":
                    RefreshUserPage(sender);
                    break;
                case "SystemSettingConfigurator":
                    RefreshLanguagePage(sender);
                    break;
                case "ClientConfigurator":
                    RefreshStartupPage(sender);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Runs on whatever thread raised RefreshEvent, so control updates go through Invoke; an
        /// exception inside the delegate comes back out of Invoke and is swallowed, leaving the
        /// remaining fields of the page unchanged.
        /// </summary>
        private void RefreshNTPClientPage(object sender)
        {
            try
            {
                NTPConfigurator ntpConf = sender as NTPConfigurator;
                if (ntpConf == null)
                    return;
                this.Invoke(new MethodInvoker(delegate
                {
                    this.textNTPServerAddress.Text = ntpConf.NTPServerAddress;
                    // UseSchedule is an int flag: 1 ticks the box, any other value clears it.
                    if (ntpConf.UseSchedule == 1)
                        this.checkUseTimeSync.Checked = true;
                    else
                        this.checkUseTimeSync.Checked = false;
                    // Selects by key in seconds, so CycleSec has to be one of 3600, 7200, 18000 or
                    // 86400 to match an entry.
                    this.cbNTPSchedule.SelectedValue = ntpConf.CycleSec;
                }));
            }
            catch (Exception e)
            { }
        }
        private void RefreshNetworkPage(object sender)
        {
            try
            {
                NetworkConfigurator networkConf = sender as NetworkConfigurator;
                if (networkConf == null)
                    return;

                // RefreshComboBoxNicInfo does its own Invoke and refills the lists before the
                // rebind below, so the new entries exist when the selections are made.
                RefreshComboBoxNicInfo(networkConf.GetListNic1Info(), networkConf.GetListNic2Info());
                this.Invoke(new MethodInvoker(delegate
                {
                    // More than one NIC in use enables and ticks the second card; one or fewer
                    // disables it.
                    if (networkConf.NicUseCount > 1)
                    {
                        this.cbNetworkNIC2.Enabled = true;
                        this.checkNetworkNIC2.Checked = true;
                    }
                    else
                    {
                        this.cbNetworkNIC2.Enabled = false;
                        this.checkNetworkNIC2.Checked = false;
                    }
                    // The value must lie between the designer's 4505 and 65530 or NumericUpDown
                    // throws, skipping the rebind and selection lines after it; setting it also
                    // fires udNetworkSystemPort_ValueChanged, which rewrites the port range text.
                    this.udNetworkSystemPort.Value = networkConf.MasterControlPort;
                    // Setting DataSource to null and back makes the combo rebuild its items from
                    // the refilled list; the members are assigned again after each rebind, and the
                    // selection is made last so the rebind does not reset it.
                    this.cbNetworkNIC1.DataSource = null;
                    this.cbNetworkNIC1.DataSource = NICInfoBindSource1;
                    this.cbNetworkNIC1.DisplayMember = "strDisplayName";
                    this.cbNetworkNIC1.ValueMember = "strIPAddress";

                    this.cbNetworkNIC2.DataSource = null;
                    this.cbNetworkNIC2.DataSource = NICInfoBindSource2;
                    this.cbNetworkNIC2.DisplayMember = "strDisplayName";
                    this.cbNetworkNIC2.ValueMember = "strMACAddress";

                    this.cbNetworkNIC1.SelectedValue = networkConf.IpAddress1;
                    this.cbNetworkNIC2.SelectedValue = networkConf.MacAddress2;
                }));                
            }
            catch (Exception e)
            { }
        }
        private void RefreshUserPage(object sender)
        {
            try
            {
                UserConfigurator userConf = sender as UserConfigurator;
                if (userConf == null)
                    return;
                this.Invoke(new MethodInvoker(delegate
                {
                    this.txtUserName.Text = userConf.admin.name;
                    // Keeps both encrypted passwords for a later Apply, but the mask below shows
                    // only the admin password's length.
                    adminEncryptedPassword = userConf.admin.password; // encrypted data
                    userEncryptedPassword = userConf.user.password; // encrypted data

                    // The decrypted length drives the mask, e.g. an eight-character password shows
                    // eight zeros.
                    string decryptedPassword = MSLib.Utility.Encrypt.DecryptString(adminEncryptedPassword);
                    txtUserPassword.Text = new string('0', decryptedPassword.Length);
                }));
            }
            catch (Exception e)
            {

            }
        }
        private void RefreshLanguagePage(object sender)
        {
            try
            {
                SystemSettingConfigurator syssetConf = sender as SystemSettingConfigurator;
                if (syssetConf == null)
                    return;
                this.Invoke(new MethodInvoker(delegate
                {
                    // Language ID 1 selects index 0; see ConvertLangIDToSelectedIndex for the
                    // bounds.
                    cbLanguage.SelectedIndex = ConvertLangIDToSelectedIndex(syssetConf.Language);
                }));

                // Runs after the index is set; LoadTextList only relabels when SystemControl
                // reports a language change and does its own thread marshalling.
                LoadTextList();
            }
            catch (Exception e)
            {

            }
        }
        private void RefreshStartupPage(object sender)
        {
            try
            {
                ClientConfigurator clientConf = sender as ClientConfigurator;
                if (clientConf == null)
                    return;

                this.Invoke(new MethodInvoker(delegate
                {
                    // The unregister button follows IsClearEnable only while the licensing label
                    // shows the activation text written by UpdateServiceStatus; in any other state
                    // it stays disabled. Both sides of the comparison are localized strings from
                    // the same text list.
                    if (this.Tab1LblLicensing2.Text == SystemControl.GetText(LangLib.StringID.SSF_ACTIVATION))
                        Tab1BtnMGUnregister.Enabled = clientConf.IsClearEnable;
                    else
                        Tab1BtnMGUnregister.Enabled = false;
                }));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Rebuilds both NIC lists on the UI thread and refreshes their currency managers; it
        /// returns true in every case. Called from a UI-thread handler, Invoke runs the delegate
        /// straight away.
        /// </summary>
        private bool RefreshComboBoxNicInfo(List<CommonLib.Control.NicInfo> lstNic1Info, List<CommonLib.Control.NicInfo> lstNic2Info)
        {
            this.Invoke(new MethodInvoker(delegate
            {
                lstComboBoxNicInfoData1.Clear();
                lstComboBoxNicInfoData2.Clear();
                foreach (CommonLib.Control.NicInfo iter in lstNic1Info)
                {
                    ComboBoxNicInfo nicIter = new ComboBoxNicInfo();
                    nicIter.strIPAddress = iter.m_strIPAddress;
                    nicIter.strMACAddress = iter.m_strMACAddress;
                    nicIter.strNICName = iter.m_strNIC;
                    if (nicIter.strNICName != "Any Address")
                        nicIter.strDisplayName = string.Format("{0} ({1})", nicIter.strNICName, nicIter.strIPAddress);
                    else
                        nicIter.strDisplayName = SystemControl.GetText(LangLib.StringID.SSF_MSG_ANY_INTERFACE);
                    lstComboBoxNicInfoData1.Add(nicIter);
                }
                foreach (CommonLib.Control.NicInfo iter in lstNic2Info)
                {
                    ComboBoxNicInfo nicIter = new ComboBoxNicInfo();
                    nicIter.strIPAddress = iter.m_strIPAddress;
                    nicIter.strMACAddress = iter.m_strMACAddress;
                    nicIter.strNICName = iter.m_strNIC;
                    if (nicIter.strNICName != "Any Address")
                        nicIter.strDisplayName = string.Format("{0} ({1})", nicIter.strNICName, nicIter.strIPAddress);
                    else
                        nicIter.strDisplayName = SystemControl.GetText(LangLib.StringID.SSF_MSG_ANY_INTERFACE);
                    lstComboBoxNicInfoData2.Add(nicIter);
                }
                // The lists send no change notification, so the currency managers are told to
                // re-read them.
                NICInfoBindSource1.CurrencyManager.Refresh();
                NICInfoBindSource2.CurrencyManager.Refresh();
            }));
            
            return true;
        }

        /// <summary>
        /// Maps a language ID to a combo index: 1 gives 0, 7 gives 6, and 0 or below falls back to
        /// 0. IDs above 25 give an index past the 25 inserted entries, and setting that
        /// SelectedIndex throws.
        /// </summary>
        private int ConvertLangIDToSelectedIndex(int langID)
        {
            // LangId = 0 means ERROR!!!
            if (langID > 0)
                return langID - 1;
            else
                return 0;
        }
        /// <summary>
        /// Inverse of ConvertLangIDToSelectedIndex: index 0 gives ID 1; with nothing selected
        /// SelectedIndex is -1, which gives 0.
        /// </summary>
        private int ConvertSelectedIndexToLangID(int selectedIndex)
        {
            return selectedIndex + 1;
        }

        ~PropertiesForm()
        {
        }

        protected override CreateParams CreateParams
        {
            get
            {
                return base.CreateParams;
            }
        }

        /// <summary>
        /// Relabels every control from the loaded text list, returning early unless SystemControl
        /// reports a language change and loads the list. Both branches below do the same work, one
        /// marshalled through Invoke for callers off the UI thread, so a new caption has to be
        /// added to both.
        /// </summary>
        private void LoadTextList()
        {
            if (!SystemControl.IsChangedLanguage())
                return;
            if (!SystemControl.LoadTextList())
                return;
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_TITLE);
                    this.BtnApply.Text = SystemControl.GetText(LangLib.StringID.SSF_APPLY);
                    this.BtnHide.Text = SystemControl.GetText(LangLib.StringID.SSF_CLOSE);
                    this.TabPage_Startup.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_SERVICESTARTUP);
                    this.TabPage_Version.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_SW_VERSION);
                    this.SvcManMenuItem1.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_START);
                    this.SvcManMenuItem2.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_STOP);
                    this.SvcManMenuItem3.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_OPEN_PROPERTIES);
                    this.SvcManMenuItem6.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_EXIT);

                    this.Tab1LblWatchdog.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_WATCHDOG_SERVICE) + " :";
                    this.Tab1LblMaster.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_MASTER_SERVICE) + " :";
                    this.Tab1LblStorage.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_STORAGE_SERVICE) + " :";
                    this.Tab1LblRecord.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_RECORD_SERVICE) + " :";
                    this.Tab1LblLicensing.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_LICENCE) + " :";
                    this.Tab1BtnStartService.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_START);
                    this.Tab1BtnStopService.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_STOP);
                    this.Tab1BtnMGUnregister.Text = SystemControl.GetText(LangLib.StringID.SSF_UNREGISTER_MEDIAGATEWAY);
                    // Index 1 is the Key column; the Type column at index 0 keeps its empty
                    // header.
                    this.Tab3lvProductKey.Columns[1].Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_KEY);

                    this.Tab4LblModel.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_MODEL) + " :";
                    this.Tab4LblModel2.Text = CommonLib.Control.NVRUtil.GetModelName();
                    // An empty model name shows the inactivation text instead.
                    if (this.Tab4LblModel2.Text == "")
                    {
                        this.Tab4LblModel2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVATION);
                    }
                    this.Tab4LblVersion.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_VERSION) + " :";
                    this.Tab4LblVersion2.Text = CommonLib.Control.NVRUtil.GetVersion();

                    this.SvcManNotifyIcon.BalloonTipText = SystemControl.GetText(LangLib.StringID.SSF_MSG_TASKBAR_ICON);
                    this.SvcManNotifyIcon.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_TASKBAR_ICON);

                    this.TabPage_NTPClient.Text = SystemControl.GetText(LangLib.StringID.SSF_NTP_CLIENT);
                    this.lbNTPServerAddress.Text = SystemControl.GetText(LangLib.StringID.SSF_NTP_SERVER_ADDRESS);
                    this.checkUseTimeSync.Text = SystemControl.GetText(LangLib.StringID.SSF_TIME_SYNC);
                    
                    // The current interval in seconds is saved before the rebind, since clearing
                    // and rebinding the data source resets the selection; it is put back below
                    // when something was selected.
                    Object cmbSelectedValue = cbNTPSchedule.SelectedValue;

                    lock (lstNtpScheduleData)
                    {
                        lstNtpScheduleData.Clear();
                        // The indexer overwrites an existing key instead of throwing, so this
                        // rebuild can run any number of times.
                        lstNtpScheduleData[3600] = LangLib.MultilingualOperation.GetText(772).Replace("%d", "1");
                        lstNtpScheduleData[7200] = LangLib.MultilingualOperation.GetText(772).Replace("%d", "2");
                        lstNtpScheduleData[18000] = LangLib.MultilingualOperation.GetText(772).Replace("%d", "5");
                        lstNtpScheduleData[86400] = LangLib.MultilingualOperation.GetText(773);

                        // DataSource goes to null and back on both the binding source and the
                        // combo so they pick up the new display texts.
                        this.NTPScheduleBindingSource.DataSource = null;
                        this.NTPScheduleBindingSource.DataSource = lstNtpScheduleData;
                        this.cbNTPSchedule.DataSource = null;
                        this.cbNTPSchedule.DataSource = NTPScheduleBindingSource;
                        this.cbNTPSchedule.DisplayMember = "Value";
                        this.cbNTPSchedule.ValueMember = "Key";
                    }
                    if (cmbSelectedValue != null)
                    {
                        cbNTPSchedule.SelectedValue = cmbSelectedValue;
                    }

                    this.TabPage_Network.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK);
                    this.grNetwork1.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK) + " 1";
                    this.grNetwork2.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK) + " 2";
                    this.lbNetworkNIC1.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK_CARD);
                    this.lbNetworkNIC2.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK_CARD);
                    // The "%d" placeholder is filled with 2, the number of the second network.
                    this.checkNetworkNIC2.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_USE_NETWORK).Replace("%d", "2");
                    this.lbNetworkSystemPort.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_SERICE_PORT);

                    this.TabPage_User.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_ADMIN_ACCOUNT);
                    this.grUser.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_APPLICATION_USER);
                    this.lbUserName.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_ADMIN_USER_NAME);
                    this.lbUserPassword.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_ADMIN_PASSWORD);
                    this.btnChangePassword.Text = SystemControl.GetText(LangLib.StringID.SSF_CHANGE_PASSWORD);

                    this.TabPage_Language.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_LANGUAGE);
                    this.grLanguage.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_LANGUAGE);

                    // Update tab captions come from ClassDefine.GetMessage, a message table
                    // separate from SystemControl.GetText.
                    this.TabPage_Update.Text = ClassDefine.GetMessage(115);
                    this.grpCycle.Text = ClassDefine.GetMessage(3);
                    this.checkBoxUse.Text = ClassDefine.GetMessage(7);
                    this.groupBoxCycle.Text = ClassDefine.GetMessage(8);
                    this.radioButtonCycle1.Text = ClassDefine.GetMessage(9);
                    this.radioButtonCycle2.Text = ClassDefine.GetMessage(10);
                    this.radioButtonCycle3.Text = ClassDefine.GetMessage(11);
                    this.groupBoxTime.Text = ClassDefine.GetMessage(12);
                    this.labelDay.Text = ClassDefine.GetMessage(13);
                    this.labelTime.Text = ClassDefine.GetMessage(14);                    
                    this.btnUpdateCheck.Text = ClassDefine.GetMessage(75);
                   
                }));
            }
            else
            {
                this.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_TITLE);
                this.BtnApply.Text = SystemControl.GetText(LangLib.StringID.SSF_APPLY);
                this.BtnHide.Text = SystemControl.GetText(LangLib.StringID.SSF_CLOSE);
                this.TabPage_Startup.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_SERVICESTARTUP);
                this.TabPage_Version.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_SW_VERSION);
                this.SvcManMenuItem1.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_START);
                this.SvcManMenuItem2.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_STOP);
                this.SvcManMenuItem3.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_OPEN_PROPERTIES);
                this.SvcManMenuItem6.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_EXIT);

                this.Tab1LblWatchdog.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_WATCHDOG_SERVICE) + " :";
                this.Tab1LblMaster.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_MASTER_SERVICE) + " :";
                this.Tab1LblStorage.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_STORAGE_SERVICE) + " :";
                this.Tab1LblRecord.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_RECORD_SERVICE) + " :";
                this.Tab1LblLicensing.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_LICENCE) + " :";
                this.Tab1BtnStartService.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_START);
                this.Tab1BtnStopService.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_STOP);
                this.Tab1BtnMGUnregister.Text = SystemControl.GetText(LangLib.StringID.SSF_UNREGISTER_MEDIAGATEWAY);
                this.Tab3lvProductKey.Columns[1].Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_KEY);

                this.Tab4LblModel.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_MODEL) + " :";
                this.Tab4LblModel2.Text = CommonLib.Control.NVRUtil.GetModelName();
                if (this.Tab4LblModel2.Text == "")
                {
                    this.Tab4LblModel2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVATION);
                }
                this.Tab4LblVersion.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_VERSION) + " :";
                this.Tab4LblVersion2.Text = CommonLib.Control.NVRUtil.GetVersion();

                this.SvcManNotifyIcon.BalloonTipText = SystemControl.GetText(LangLib.StringID.SSF_MSG_TASKBAR_ICON);
                this.SvcManNotifyIcon.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_TASKBAR_ICON);

                this.TabPage_NTPClient.Text = SystemControl.GetText(LangLib.StringID.SSF_NTP_CLIENT);
                this.lbNTPServerAddress.Text = SystemControl.GetText(LangLib.StringID.SSF_NTP_SERVER_ADDRESS);
                this.checkUseTimeSync.Text = SystemControl.GetText(LangLib.StringID.SSF_TIME_SYNC);

                // Same selection save and restore as in the Invoke branch above.
                Object cmbSelectedValue = cbNTPSchedule.SelectedValue;

                lock (lstNtpScheduleData)
                {
                    lstNtpScheduleData.Clear();
                    lstNtpScheduleData[3600] = LangLib.MultilingualOperation.GetText(772).Replace("%d", "1");
                    lstNtpScheduleData[7200] = LangLib.MultilingualOperation.GetText(772).Replace("%d", "2");
                    lstNtpScheduleData[18000] = LangLib.MultilingualOperation.GetText(772).Replace("%d", "5");
                    lstNtpScheduleData[86400] = LangLib.MultilingualOperation.GetText(773);

                    this.NTPScheduleBindingSource.DataSource = null;
                    this.NTPScheduleBindingSource.DataSource = lstNtpScheduleData;
                    this.cbNTPSchedule.DataSource = null;
                    this.cbNTPSchedule.DataSource = NTPScheduleBindingSource;
                    this.cbNTPSchedule.DisplayMember = "Value";
                    this.cbNTPSchedule.ValueMember = "Key";
                }
                if (cmbSelectedValue != null)
                {
                    cbNTPSchedule.SelectedValue = cmbSelectedValue;
                }

                this.TabPage_Network.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK);
                this.grNetwork1.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK) + " 1";
                this.grNetwork2.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK) + " 2";
                this.lbNetworkNIC1.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK_CARD);
                this.lbNetworkNIC2.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_NETWORK_CARD);
                this.checkNetworkNIC2.Text = SystemControl.GetText(LangLib.StringID.SSF_MSG_USE_NETWORK).Replace("%d", "2");
                this.lbNetworkSystemPort.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_SERICE_PORT);

                this.TabPage_User.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_ADMIN_ACCOUNT);
                this.grUser.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_APPLICATION_USER);
                this.lbUserName.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_ADMIN_USER_NAME);
                this.lbUserPassword.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_ADMIN_PASSWORD);
                this.btnChangePassword.Text = SystemControl.GetText(LangLib.StringID.SSF_CHANGE_PASSWORD);

                this.TabPage_Language.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_LANGUAGE);
                this.grLanguage.Text = SystemControl.GetText(LangLib.StringID.SSF_LABEL_LANGUAGE);

                this.TabPage_Update.Text = ClassDefine.GetMessage(115);
                this.grpCycle.Text = ClassDefine.GetMessage(3);
                this.checkBoxUse.Text = ClassDefine.GetMessage(7);
                this.groupBoxCycle.Text = ClassDefine.GetMessage(8);
                this.radioButtonCycle1.Text = ClassDefine.GetMessage(9);
                this.radioButtonCycle2.Text = ClassDefine.GetMessage(10);
                this.radioButtonCycle3.Text = ClassDefine.GetMessage(11);                
                this.groupBoxTime.Text = ClassDefine.GetMessage(12);
                this.labelDay.Text = ClassDefine.GetMessage(13);
                this.labelTime.Text = ClassDefine.GetMessage(14);                
                this.btnUpdateCheck.Text = ClassDefine.GetMessage(75);

            }
        }

        // Show Response Popup from another module
        private void ShowResPopup(CommonLib.RES_CODE resCode, Object obj)
        {
            // Raised by the communicator, possibly off the UI thread, hence Invoke; only the
            // not-supported-OS code shows a message, all others are ignored.
            switch (resCode)
            {
                case CommonLib.RES_CODE.RES_CODE_ERROR_NOT_SUPPORTED_OS:
                    this.Invoke(new MethodInvoker(delegate
                    {
                        MessageBox.Show(SystemControl.GetText(LangLib.StringID.ID_CANNOT_GET_ENCODING_INFO_WARNING), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// The first Shown event requests the properties and hides the window at once, so the
        /// application starts as a tray icon only; m_bInit keeps later Show calls from hiding it
        /// again.
        /// </summary>
        private void PropertiesForm_Shown(object sender, EventArgs e)
        {
            if (!m_bInit)
            {
                m_bInit = true;
                ResetUIStatus();
                Hide();
            }
        }

        /// <summary>
        /// Closing from the X button or Alt+F4 is cancelled and turned into a hide; only after Exit
        /// has set m_DoClose, or on Windows shutdown, does the close go through and SystemControl
        /// get cleared.
        /// </summary>
        private void PropertiesForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (m_DoClose == false && e.CloseReason != System.Windows.Forms.CloseReason.WindowsShutDown)
            {
                e.Cancel = true; // cancel to close for X button
                Hide();
            }
            else
            {
                if (m_SysCtrl != null)
                {
                    m_SysCtrl.Clear();
                }
            }
        }

        /// <summary>
        /// Hidden shortcuts; KeyPreview is on in the designer, so the form sees the keys whichever
        /// control has focus. The modifiers must be exactly Ctrl+Shift+Alt: F5 resets the root
        /// password and F6 resets the database files, each after a Yes answer and on its own thread
        /// because the sequence sleeps for 30 seconds.
        /// </summary>
        private void PropertiesForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
            {
                if (e.KeyCode == Keys.F5)
                {
                    Debug.WriteLine(string.Format("--> KeyValue({0}), KeyCode({1}), Modifier({2}), Shift({3})",
                           e.KeyValue, e.KeyCode, e.Modifiers, e.Shift));
                    string strMessage = SystemControl.GetText(LangLib.StringID.SSF_RSM_CHANGE_PASSWD_Q);
                    string strTitle = SystemControl.GetText(LangLib.StringID.SSF_RSM_CHANGE_PASSWD);
                    if (DialogResult.Yes == MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        Thread thHandle = new Thread(new ThreadStart(ResetCallbackFunction));
                        thHandle.Start();
                    }
                }
                else if (e.KeyCode == Keys.F6)
                {
                    Debug.WriteLine(string.Format("--> KeyValue({0}), KeyCode({1}), Modifier({2}), Shift({3})",
                           e.KeyValue, e.KeyCode, e.Modifiers, e.Shift));

                    string strMessage =  "Clean DB files copy to system DB files.";
                    // The F6 prompt reuses the change-password title; only its message differs.
                    string strTitle = SystemControl.GetText(LangLib.StringID.SSF_RSM_CHANGE_PASSWD);

                    if (DialogResult.Yes == MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        Thread thHandle = new Thread(new ThreadStart(ResetDBCallbackFunction));
                        thHandle.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread: stops the services, waits a fixed 30 seconds, resets the
        /// password and starts them again; it touches no controls.
        /// </summary>
        public void ResetCallbackFunction()
        {
            m_SysCtrl.StopService();
            Thread.Sleep(30000);
            m_SysCtrl.ResetRootPassword();
            m_SysCtrl.StartService();
        }

        /// <summary>
        /// Same stop, wait, act, start sequence as ResetCallbackFunction, with the database files
        /// reset in the middle.
        /// </summary>
        public void ResetDBCallbackFunction()
        {
            m_SysCtrl.StopService();
            Thread.Sleep(30000);
            m_SysCtrl.ResetDBFile();
            m_SysCtrl.StartService();
        }
        
        /// <summary>
        /// show current properties
        /// </summary>
        private void ResetUIStatus()
        {
            // Requests the current properties from SystemControl and re-enables Apply; called
            // before each show of the window.
            m_SysCtrl.GetProperties();
            this.BtnApply.Enabled = true;
        }
        /// <summary>
        /// update service status
        /// </summary>
        private void UpdateServiceStatus()
        {
            // Touches controls directly, so it has to run on the UI thread; OnTimer marshals it
            // with Invoke and the click handlers already run there. Start is offered only when
            // none of the four service processes exists and none of the four services reports
            // Running; Stop is offered when the watchdog process exists; any other mix, e.g. a
            // storage process left without a watchdog, disables both.
            ServiceControllerStatus serviceCtrlStatus = new ServiceControllerStatus();
            bool activated = false;
            try
            {
                serviceCtrlStatus = SystemControl.GetStatusWin32Service(SystemControl.m_strWatchdogServiceName);
                Process[] proc = Process.GetProcesses();
                // Process names are matched exactly and case-sensitively; the && chain stops at
                // the first false clause, so later services are queried only when every earlier
                // check passed.
                if (proc.Where(obj => obj.ProcessName.Equals("RSWatchDogService")).Count() == 0
                    && proc.Where(obj => obj.ProcessName.Equals("RSStorageService")).Count() == 0
                    && proc.Where(obj => obj.ProcessName.Equals("RSRecordService")).Count() == 0
                    && proc.Where(obj => obj.ProcessName.Equals("RSMasterService")).Count() == 0
                    && (serviceCtrlStatus = SystemControl.GetStatusWin32Service(SystemControl.m_strWatchdogServiceName)) != ServiceControllerStatus.Running
                    && (serviceCtrlStatus = SystemControl.GetStatusWin32Service(SystemControl.m_strStorageServiceName)) != ServiceControllerStatus.Running
                    && (serviceCtrlStatus = SystemControl.GetStatusWin32Service(SystemControl.m_strRecordServiceName)) != ServiceControllerStatus.Running
                    && (serviceCtrlStatus = SystemControl.GetStatusWin32Service(SystemControl.m_strMasterServiceName)) != ServiceControllerStatus.Running)
                {
                    this.Tab1BtnStartService.Enabled = true;
                    this.SvcManMenuItem1.Enabled = true;
                    this.Tab1BtnStopService.Enabled = false;
                    this.SvcManMenuItem2.Enabled = false;
                }
                else if (proc.Where(obj => obj.ProcessName.Equals("RSWatchDogService")).Count() >= 1)
                {
                    this.Tab1BtnStartService.Enabled = false;
                    this.SvcManMenuItem1.Enabled = false;
                    this.Tab1BtnStopService.Enabled = true;
                    this.SvcManMenuItem2.Enabled = true;
                }
                else
                {
                    this.Tab1BtnStartService.Enabled = false;
                    this.SvcManMenuItem1.Enabled = false;
                    this.Tab1BtnStopService.Enabled = false;
                    this.SvcManMenuItem2.Enabled = false;
                }

                if (serviceCtrlStatus.ToString() == "Running")
                {
                    this.Tab1LblWatchdog2.Text = SystemControl.GetText(LangLib.StringID.SSF_ACTIVE);
                }
                else
                {
                    this.Tab1LblWatchdog2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVE);
                }

                // The master service's state also gates the licensing label below.
                if (SystemControl.GetStatusWin32Service(SystemControl.m_strMasterServiceName).ToString() == "Running")
                {
                    this.Tab1LblMaster2.Text = SystemControl.GetText(LangLib.StringID.SSF_ACTIVE);
                    activated = true;
                }
                else
                {
                    this.Tab1LblMaster2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVE);
                    activated = false;
                }

                if (SystemControl.GetStatusWin32Service(SystemControl.m_strStorageServiceName).ToString() == "Running")
                {
                    this.Tab1LblStorage2.Text = SystemControl.GetText(LangLib.StringID.SSF_ACTIVE);
                }
                else
                {
                    this.Tab1LblStorage2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVE);
                }

                if (SystemControl.GetStatusWin32Service(SystemControl.m_strRecordServiceName).ToString() == "Running")
                {
                    this.Tab1LblRecord2.Text = SystemControl.GetText(LangLib.StringID.SSF_ACTIVE);
                }
                else
                {
                    this.Tab1LblRecord2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVE);
                }

                // The label reads activated only when the master service runs and the license
                // check passes; changing this text drives tab enabling through
                // Tab1LblLicensing2_TextChanged.
                if (activated && m_SysCtrl.IsLicenseActivated())
                    this.Tab1LblLicensing2.Text = SystemControl.GetText(LangLib.StringID.SSF_ACTIVATION);
                else
                    this.Tab1LblLicensing2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVATION);

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("[EXCEPTION] NiwServiceManager's UpdateServiceStatus() : " + ex.Message);
            }
        }

        /// <summary>
        /// A click on the tray icon reloads captions if the language changed and refreshes the
        /// status before the menu is used.
        /// </summary>
        private void SvcManNotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            LoadTextList();
            UpdateServiceStatus();
        }

        /// <summary>
        /// Waits five seconds on the UI thread after starting the services so the status read
        /// afterwards has had time to change; the window and tray menu do not respond during that
        /// wait.
        /// </summary>
        private void SvcManMenuItem1_Click(object sender, EventArgs e)
        {
            m_SysCtrl.StartService();
            Thread.Sleep(5000);
            UpdateServiceStatus();
        }

        /// <summary>
        /// Same five-second wait after stopping the services.
        /// </summary>
        private void SvcManMenuItem2_Click(object sender, EventArgs e)
        {
            m_SysCtrl.StopService();
            Thread.Sleep(5000);
            UpdateServiceStatus();
        }

        /// <summary>
        /// Requests fresh properties, restores the window if minimized and shows it in front.
        /// </summary>
        private void SvcManMenuItem3_Click(object sender, EventArgs e)
        {
            ResetUIStatus();
            if (WindowState != FormWindowState.Normal)
                WindowState = FormWindowState.Normal;
            Show();
            this.BringToFront();
        }

        /// <summary>
        /// m_DoClose is set before Close so FormClosing lets the close through and clears
        /// SystemControl; the poll timer and tray icon are disposed first so no new poll starts and
        /// the icon leaves the tray.
        /// </summary>
        private void SvcManMenuItem6_Click(object sender, EventArgs e)
        {
            m_DoClose = true;
            m_hTimer.Dispose();
            SvcManNotifyIcon.Dispose();
            Close();
            Dispose();
        }
        
        /// <summary>
        /// Same start, wait and refresh sequence as the tray menu item.
        /// </summary>
        private void Tab1BtnStartService_Click(object sender, EventArgs e)
        {
            m_SysCtrl.StartService();
            Thread.Sleep(5000);
            UpdateServiceStatus();
        }

        /// <summary>
        /// Same stop, wait and refresh sequence as the tray menu item.
        /// </summary>
        private void Tab1BtnStopService_Click(object sender, EventArgs e)
        {
            m_SysCtrl.StopService();
            Thread.Sleep(5000);
            UpdateServiceStatus();
        }

        /// <summary>
        /// Acts only on the visible tab: NTP, Network, User and Language send an edited clone of
        /// their configurator, Update writes the schedule to the INI update section, and any other
        /// tab calls SystemControl.Apply.
        /// </summary>
        private void BtnApply_Click(object sender, EventArgs e)
        {
            if (MainTabCtrl.SelectedTab == this.TabPage_NTPClient)
            {
                // An apostrophe in the server address is refused before anything is sent.
                if (textNTPServerAddress.Text.Contains("'"))
                {
                    MessageBox.Show(SystemControl.GetText(LangLib.StringID.SSF_INFO_AllOWED_CHARACTER), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Edits go into a clone, so the communicator's own configurator changes only
                // through ApplyNtpSetting.
                NTPConfigurator ntpConfigurator = (NTPConfigurator)m_SysCtrl.myCommunicator.ntpConfigurator.Clone();
                if (cbNTPSchedule == null || cbNTPSchedule.SelectedItem == null)
                    return;
                var obj = cbNTPSchedule.SelectedItem;
                // Items bound from the SortedDictionary are KeyValuePair<int, string>, so Key is
                // the interval in seconds, e.g. 18000 for the entry built with "5".
                if (obj is KeyValuePair<int, string>)
                {
                    var item = obj as KeyValuePair<int, string>?;
                    if (item != null)
                    {
                        ntpConfigurator.SetConf(textNTPServerAddress.Text, (checkUseTimeSync.Checked) ? 1 : 0, item.Value.Key);
                        m_SysCtrl.ApplyNtpSetting(ntpConfigurator);
                     }
                }
            }
            else if (MainTabCtrl.SelectedTab == this.TabPage_Network)
            {
                ComboBoxNicInfo nic1 = cbNetworkNIC1.SelectedItem as ComboBoxNicInfo;
                ComboBoxNicInfo nic2 = cbNetworkNIC2.SelectedItem as ComboBoxNicInfo;
                // Both cards need a selection even when the second network is off, since both
                // address sets are passed to SetConf.
                if (nic1 == null || nic2 == null)
                    return;
                if (checkNetworkNIC2.Checked == true)
                {
                    // With the second network on, the same MAC in both combos is refused.
                    if (nic1 != null && nic2 != null && nic1.strMACAddress == nic2.strMACAddress)
                    {
                        MessageBox.Show(SystemControl.GetText(LangLib.StringID.SSF_ERROR_SAME_NIC2), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if(cbNetworkNIC2.SelectedValue == null || cbNetworkNIC2.SelectedValue == (object)"")
                    {
                        MessageBox.Show(SystemControl.GetText(LangLib.StringID.SSF_ERROR_SAME_NIC2_MSG), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                NetworkConfigurator networkConfigurator = (NetworkConfigurator)m_SysCtrl.myCommunicator.networkConfigurator.Clone();
                // nicCount is 2 with the second network ticked and 1 otherwise; NIC 2's addresses
                // are sent either way.
                int nicCount = checkNetworkNIC2.Checked == true ? 2 : 1;
                networkConfigurator.SetConf(nicCount                            // nicCount
                                            , nic1.strMACAddress                // macAddress1
                                            , nic1.strIPAddress                 // ipAddress1 
                                            , nic2.strMACAddress                // macAddress2
                                            , nic2.strIPAddress                 // ipAddress2
                                            , (int)udNetworkSystemPort.Value    //  masterControlPort
                                            );
                m_SysCtrl.ApplyNetworkSetting(networkConfigurator);                
            }
            else if (MainTabCtrl.SelectedTab == this.TabPage_User)
            {
                UserConfigurator userConfigurator = (UserConfigurator)m_SysCtrl.myCommunicator.userConfigurator.Clone();
                // Sends the pending encrypted passwords kept by the form, not those in the cloned
                // configurator, together with the target account.
                userConfigurator.admin.password = adminEncryptedPassword;
                userConfigurator.user.password = userEncryptedPassword;
                userConfigurator.reqTargetAccount = targetAccount;
                m_SysCtrl.ApplyUserSetting(userConfigurator);                
            }
            else if (MainTabCtrl.SelectedTab == this.TabPage_Language)
            {                
                SystemSettingConfigurator systemSettingConfigurator = (SystemSettingConfigurator)m_SysCtrl.myCommunicator.systemSettingConfigurator.Clone();
                // Index 0 is stored as language ID 1.
                systemSettingConfigurator.Language = ConvertSelectedIndexToLangID(cbLanguage.SelectedIndex);
                m_SysCtrl.ApplySystemSetting(systemSettingConfigurator);                
            }
            else if (MainTabCtrl.SelectedTab == TabPage_Update)
            {               

                // AutoCheck is written as "Y" or "N", and timerCycle_Tick acts only on an exact
                // "Y".
                MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "AutoCheck", (checkBoxUse.Checked ? "Y" : "N"));
                MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckCycle", m_nCycleIndex.ToString());
                // Daily mode empties the day combo, so CheckValue1 is written empty; otherwise the
                // index is stored one-based, e.g. the fifteenth monthly entry, index 14, writes
                // "15".
                if (comboBoxValue.Text.Trim() != "")
                    MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue1", (comboBoxValue.SelectedIndex + 1).ToString());
                else
                    MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue1", "");
                // The time is stored as six digits, e.g. 23:05:00 becomes "230500", which
                // LoadUpdateSettingFromMSInfo parses back and timerCycle_Tick compares by its
                // first four digits.
                MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue2", dateTimeValue.Value.ToString("HHmmss"));        
            }
            else
            {
                m_SysCtrl.Apply();
            }            
        }

        /// <summary>
        /// Hides rather than closes, keeping the form and its timers alive behind the tray icon.
        /// </summary>
        private void BtnHide_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void TabPage_Startup_Layout(object sender, LayoutEventArgs e)
        {
            UpdateServiceStatus();
        }
        
        /// <summary>
        /// Delegate type that lets OnTimer hand UpdateServiceStatus to Invoke.
        /// </summary>
        private delegate void DeleUpdateServiceStatus();
        /// <summary>
        /// Raised on a thread-pool thread, since the timer has no synchronizing object, so the
        /// status update is marshalled with Invoke; any failure, such as a missing window handle,
        /// is swallowed and the finally block restarts the one-shot timer.
        /// </summary>
        private void OnTimer(object sender, ElapsedEventArgs e)
        {
            try
            {                
                PropertiesForm.DeleUpdateServiceStatus updateServiceStatus = new DeleUpdateServiceStatus(UpdateServiceStatus);
                this.Invoke(updateServiceStatus);                
            }
            catch { }
            finally
            {
                m_hTimer.Start();
            }
        }

        /// <summary>
        /// Runs on the UI thread, so Invoke executes the delegate at once. Each switch reloads the
        /// newly selected page from SystemControl, replacing any unapplied edits on it.
        /// </summary>
        private void MainTabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (MainTabCtrl.SelectedTab == this.TabPage_Network)
                {
                    NetworkConfigurator networkConf= m_SysCtrl.GetNetworkConfigurator();
                    if (networkConf != null)
                    {
                        // Get Network List
                        RefreshComboBoxNicInfo(networkConf.GetListNic1Info(), networkConf.GetListNic2Info());
                        // Selections are made after RefreshComboBoxNicInfo has refilled the lists,
                        // or they would find no matching value.
                        this.cbNetworkNIC1.SelectedValue = networkConf.IpAddress1;
                        this.cbNetworkNIC2.SelectedValue = networkConf.MacAddress2;
                        this.checkNetworkNIC2.Checked = networkConf.NicUseCount > 1 ? true : false;
                        // Setting the port also rewrites the port range text through ValueChanged;
                        // a value outside 4505 to 65530 throws here.
                        this.udNetworkSystemPort.Value = networkConf.MasterControlPort;
                        if (networkConf.NicUseCount > 1)
                        {
                            this.cbNetworkNIC2.Enabled = true;
                        }
                        else
                        {
                            this.cbNetworkNIC2.Enabled = false;
                        }
                    }
                }
                else if (MainTabCtrl.SelectedTab == this.TabPage_NTPClient)
                {
                    NTPConfigurator ntpConf = m_SysCtrl.GetNTPConfigurator();
                    if (ntpConf != null)
                    {
                        this.textNTPServerAddress.Text = ntpConf.NTPServerAddress;
                        this.checkUseTimeSync.Checked = ntpConf.UseSchedule == 1 ? true : false;
                        this.cbNTPSchedule.SelectedValue = ntpConf.CycleSec;
                    }
                }
                else if (MainTabCtrl.SelectedTab == this.TabPage_User)
                {
                    UserConfigurator userConf = m_SysCtrl.GetUserConfigurator();
                    if (userConf != null)
                    {
                        this.txtUserName.Text = userConf.admin.name;
                        adminEncryptedPassword = userConf.admin.password; // encrypted data
                        userEncryptedPassword = userConf.user.password; // encrypted data

                        string decryptedPassword = MSLib.Utility.Encrypt.DecryptString(adminEncryptedPassword);
                        txtUserPassword.Text = new string('0', decryptedPassword.Length);
                    }
                }
                else if (MainTabCtrl.SelectedTab == this.TabPage_Language)
                {
                    SystemSettingConfigurator syssetConf = m_SysCtrl.GetSystemSettingConfigurator();
                    if (syssetConf != null)
                    {
                        cbLanguage.SelectedIndex = ConvertLangIDToSelectedIndex(syssetConf.Language);                        
                    }
                }
                else if (MainTabCtrl.SelectedTab == this.TabPage_Update)
                {
                    // Rereads the schedule from the INI store each time the Update tab is opened,
                    // discarding unsaved changes on it.
                    LoadUpdateSettingFromMSInfo();
                }
            }));
        }

        protected override void WndProc(ref Message m)
        {
            // Base processing runs first, so the device check below only observes messages.
            base.WndProc(ref m);

            if (m.Msg == WM_DEVICECHANGE)
            {
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICEARRIVAL:
                        {
                            // Offset 4 of the broadcast header is the device type; only volume
                            // arrivals and removals start a worker to save the network drive info,
                            // keeping the message loop free.
                            int nVal = Marshal.ReadInt32(m.LParam, 4);
                            if (DBT_DEVTYP_VOLUME == nVal)
                            {
                                Thread thUpdateNetworkDrive = new Thread(new ThreadStart(UpdateNetworkDriveInfo));
                                thUpdateNetworkDrive.Start();
                            }
                            break;
                        }
                    case DBT_DEVICEREMOVECOMPLETE:
                        {
                            int nVal = Marshal.ReadInt32(m.LParam, 4);
                            if (DBT_DEVTYP_VOLUME == nVal)
                            {
                                Thread thUpdateNetworkDrive = new Thread(new ThreadStart(UpdateNetworkDriveInfo));
                                thUpdateNetworkDrive.Start();
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread started by WndProc.
        /// </summary>
        public void UpdateNetworkDriveInfo()
        {
            SystemControl.SaveNetworkDriveInfo();
        }        

        /// <summary>
        /// Returns the letter for the highest set bit of a drive mask: 1 gives 'A', 4 gives 'C',
        /// 0x10 gives 'E'. A mask of 0 also gives 'A', and a highest bit at position 26 or above
        /// gives '?'.
        /// </summary>
        static char DriveMaskToLetter(int mask)
        {
            char letter;
            string drives = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int cnt = 0;
            int shifted = mask / 2;
            while (shifted != 0)
            {
                shifted = shifted / 2;
                cnt++;
            }

            if (cnt < drives.Length)
                letter = drives[cnt];
            else
                letter = '?';

            return letter;
        }

        private void cbNetworkNIC1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbNetworkNIC2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The combo's enabled state follows the box; BtnApply_Click reads the box itself to choose
        /// between one and two networks.
        /// </summary>
        private void checkNetworkNIC2_CheckedChanged(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(delegate
            {
                if (this.checkNetworkNIC2.Checked)
                {
                    this.cbNetworkNIC2.Enabled = true;
                }
                else
                {
                    this.cbNetworkNIC2.Enabled = false;
                }
            }));
        }

        /// <summary>
        /// Shows the five consecutive ports from the chosen base, e.g. 4510 gives "4510 - 4511 -
        /// 4512 - 4513 - 4514"; the designer's step of 5 moves to the next block, and its maximum
        /// of 65530 keeps the last port at 65534.
        /// </summary>
        private void udNetworkSystemPort_ValueChanged(object sender, EventArgs e)
        {
            var numUpDown = sender as NumericUpDown;
            if (numUpDown != null)
            {
                int port = (int)numUpDown.Value;
                textNetworkSystemPort.Text = string.Format("{0} - {1} - {2} - {3} - {4}", port, port + 1, port + 2, port + 3, port + 4);
            }
        }

        /// <summary>
        /// Driven by the licensing label text that UpdateServiceStatus writes. Activation enables
        /// the controls on the NTP, Network, User and Language tabs and, when IsClearEnable holds,
        /// the unregister button; any other text disables them.
        /// </summary>
        private void Tab1LblLicensing2_TextChanged(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            bool refresh = false;
            if (lbl != null)
            {

                if (lbl.Text == SystemControl.GetText(LangLib.StringID.SSF_ACTIVATION))
                {
                    if (m_bActivate == false)
                    {
                        refresh = true;
                    }
                    m_bActivate = true;
                    EnableTab(TabPage_NTPClient, true);                    
                    EnableTab(TabPage_Network, true);
                    EnableTab(TabPage_User, true);
                    EnableTab(TabPage_Language, true);
                    if (m_SysCtrl.GetClientInfoConfigurator().IsClearEnable)
                        Tab1BtnMGUnregister.Enabled = true;
                }
                else
                {
                    if (m_bActivate == true)
                    {
                        refresh = true;
                    }
                    m_bActivate = false;
                    EnableTab(TabPage_NTPClient, false);                    
                    EnableTab(TabPage_Network, false);
                    EnableTab(TabPage_User, false);
                    EnableTab(TabPage_Language, false);                    
                    Tab1BtnMGUnregister.Enabled = false;
                }
            }
            // refresh marks a flip of state, and only a flip to active reruns InitialSetting, e.g.
            // on the first status poll with an active license, since m_bActivate starts false and
            // the designer sets the label text before subscribing this handler.
            if (refresh && m_bActivate)
            {
                m_SysCtrl.InitialSetting();
            }
        }

        /// <summary>
        /// Enables or disables the page's direct children only; group boxes pass their state on to
        /// the controls inside them, and the tab itself stays selectable.
        /// </summary>
        private void EnableTab(TabPage page, bool enable)
        {
            foreach (Control ctr in page.Controls)
            {
                ctr.Enabled = enable;
            }
        }

        /// <summary>
        /// Widens the drop-down to the widest item text, plus the scroll bar width when there are
        /// more items than MaxDropDownItems; it starts from the current DropDownWidth, so the width
        /// only grows across openings.
        /// </summary>
        private void cbNetworkNIC_DropDown(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            int width = cb.DropDownWidth;
            Graphics g = cb.CreateGraphics();
            Font font = cb.Font;
            int vertScrollBarWidth =
                (cb.Items.Count > cb.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;
            foreach (ComboBoxNicInfo s in ((ComboBox)sender).Items)
            {
                newWidth = (int)g.MeasureString(s.strDisplayName, font).Width + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            g.Dispose();
            cb.DropDownWidth = width;
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // Shown modally with this form as Owner, so the dialog holds a reference to it.
            ChangePasswordForm cpf = new ChangePasswordForm();
            cpf.Owner = this;
            cpf.ShowDialog();
        }

        private void Tab1BtnMGUnregister_Click(object sender, EventArgs e)
        {
            m_SysCtrl.UnregisterMediaGatewayInfo();
        }

        /// <summary>
        /// Blocks every Ctrl shortcut except Ctrl+C, Ctrl+V and Ctrl+X (and Ctrl pressed alone),
        /// e.g. Ctrl+A; the error box is posted with BeginInvoke so it opens after the key event
        /// has finished.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode != Keys.ControlKey 
                && e.KeyCode != Keys.V
                && e.KeyCode != Keys.C
                && e.KeyCode != Keys.X)
            {
                e.SuppressKeyPress = true;
                this.BeginInvoke(new Action(() =>
                {
                    MessageBox.Show(SystemControl.GetText(LangLib.StringID.SSF_INFO_DISALLOW_CHARACTER), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        /// <summary>
        /// Limits the text by byte size, not just by characters: when Encoding.Default needs more
        /// bytes than MaxLength, characters are kept from the start, counting any above 0xFF as two
        /// units and the rest as one, until the next would pass MaxLength. With MaxLength 128, 100
        /// ASCII characters followed by 20 wide ones keep all 100 and the first 14 wide ones.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox == null)
                return;

            int byteSize = Encoding.Default.GetBytes(textbox.Text).Length;
            if (byteSize > textbox.MaxLength)
            {
                StringBuilder str = new StringBuilder();
                int totalSize = 0;
                foreach (var c in textbox.Text)
                {
                    int charSize = 0;
                    if ((c & 0xFFFFFF00) != 0)
                        charSize = 2;
                    else
                        charSize = 1;
                    if (totalSize + charSize > textbox.MaxLength)
                        break;
                    totalSize += charSize;
                    str.Append(c);
                }
                textbox.Text = str.ToString();
            }
        }

        /// <summary>
        /// Refreshes model and version each time the tab is entered, with the same empty-model
        /// fallback as LoadTextList.
        /// </summary>
        private void TabPage_Version_Enter(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(()=>
                {
                    this.Tab4LblModel2.Text = CommonLib.Control.NVRUtil.GetModelName();
                    if (this.Tab4LblModel2.Text == "")
                    {
                        this.Tab4LblModel2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVATION);
                    }
                    this.Tab4LblVersion2.Text = CommonLib.Control.NVRUtil.GetVersion();
                }));
            }
            else
            {
                this.Tab4LblModel2.Text = CommonLib.Control.NVRUtil.GetModelName();
                if (this.Tab4LblModel2.Text == "")
                {
                    this.Tab4LblModel2.Text = SystemControl.GetText(LangLib.StringID.SSF_INACTIVATION);
                }
                this.Tab4LblVersion2.Text = CommonLib.Control.NVRUtil.GetVersion();
            }
        }

        /// <summary>
        /// Loads the update settings from the INI store into the Update tab, returning 0 on success
        /// and -1 if any step throws; settings applied before a failure stay applied. It also
        /// builds the server folder and makes sure the download folder and its Log subfolder exist.
        /// </summary>
        public int LoadUpdateSettingFromMSInfo()
        {
            string strCheck = null, strCycleIndex = null;
            int nCheckDay = 1;
            int nCheckTime = 0;

            try
            {
                // The folder is the group name followed by four Layer values joined with '/', e.g.
                // group/a/b/c/d.
                m_szUpdateFolder = ClassDefine.NETI_GROUP_NAME + "/" + MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "Layer2 ") +
                                "/" + MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "Layer3") +
                                "/" + MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "Layer4") +
                                "/" + MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "Layer5");
               
                // An empty download path makes Substring throw here, so the method returns -1
                // before any control is set.
                if (m_szDownloadPath.Substring(m_szDownloadPath.Length - 1, 1) == "\\")
                    m_szDownloadPath = m_szDownloadPath.Substring(0, m_szDownloadPath.Length - 1);

                if (!Directory.Exists(m_szDownloadPath))
                    Directory.CreateDirectory(m_szDownloadPath); //폴더가 없다면 생성한다.

                if (!Directory.Exists(m_szDownloadPath + "\\Log"))
                    Directory.CreateDirectory(m_szDownloadPath + "\\Log");
                
                m_szDownloadPath += "\\";

                strCheck = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "AutoCheck");
                // Any value containing "Y" counts as on here, while the schedule timer needs
                // exactly "Y".
                if (strCheck.Contains("Y"))
                    checkBoxUse.Checked = true;
                else
                    checkBoxUse.Checked = false;

                strCycleIndex = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckCycle");
                // Tested from 3 downwards, so a value containing "3" wins; anything without 2 or
                // 3, empty included, selects daily.
                if (strCycleIndex.Contains("3"))
                {
                    // Checking a radio fires radioButtonCycle_CheckedChanged, which rebuilds the
                    // day list and sets the time to now, so the stored time and day have to be
                    // applied after this block, as they are below.
                    radioButtonCycle3.Checked = true;
                }
                else if (strCycleIndex.Contains("2"))
                {
                    radioButtonCycle2.Checked = true;
                }
                else
                {
                    radioButtonCycle1.Checked = true;
                }
                // The six-digit time is split arithmetically, e.g. "070500" parses to 70500,
                // giving 7 h, 5 min and 0 s; only the picker's time part is used.
                nCheckTime = int.Parse(MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue2"));
                dateTimeValue.Value = new DateTime(2008, 4, 11, nCheckTime / 10000, (nCheckTime / 100) % 100, nCheckTime % 100);

                // Daily cycles store no day; otherwise the one-based stored value selects index
                // value - 1 in the list the radio handler built.
                if (!strCycleIndex.Contains("1"))
                {
                    nCheckDay = int.Parse(MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue1"));
                    comboBoxValue.SelectedIndex = nCheckDay - 1;
                }
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Fires for the button losing its check as well as the one gaining it, and only the
        /// checked one continues. The cycle number is the last character of the control's name, so
        /// radioButtonCycle2 gives 2 and renaming the buttons changes the mapping.
        /// </summary>
        private void radioButtonCycle_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbRadio = (RadioButton)sender;
            if (!rbRadio.Checked)
                return;

            m_nCycleIndex = Convert.ToInt32(rbRadio.Name.Substring(rbRadio.Name.Length - 1, 1));
            comboBoxValue.Text = "";

            // Daily empties and disables the day list; weekly fills it with messages 23 to 29 and
            // monthly with 1 to 31 plus the suffix of message 92, both selecting the first entry.
            // Each case resets the time to now.
            switch (m_nCycleIndex)
            {
                case 1:
                    comboBoxValue.Items.Clear();
                    comboBoxValue.Text = "";
                    comboBoxValue.Enabled = false;
                    dateTimeValue.Value = DateTime.Now;
                    break;
                case 2:
                    comboBoxValue.Items.Clear();
                    for (int i = 23; i <= 29; i++)
                        comboBoxValue.Items.Add(ClassDefine.GetMessage(i));
                    comboBoxValue.Enabled = true;
                    comboBoxValue.SelectedIndex = 0;
                    dateTimeValue.Value = DateTime.Now;
                    break;
                case 3:
                    comboBoxValue.Items.Clear();
                    for (int i = 1; i <= 31; i++)
                        comboBoxValue.Items.Add(i.ToString() + " " + ClassDefine.GetMessage(92));
                    comboBoxValue.Enabled = true;
                    comboBoxValue.SelectedIndex = 0;
                    dateTimeValue.Value = DateTime.Now;
                    break;
            }
        }
        
        private void btnUpdateCheck_Click(object sender, EventArgs e)
        {
            CheckUpdateInformation();
        }
        /// <summary>
        /// Refuses to start while an update runs or a check thread is alive; an empty server
        /// address shows message 78 instead. The check itself runs on a new thread so the UI stays
        /// responsive.
        /// </summary>
        private void CheckUpdateInformation()
        {
            if (m_bUpgrading || (m_thHTTPServer != null && m_thHTTPServer.IsAlive))
                return;

            if (GetServerIP() != "")
            {                
                m_thHTTPServer = new Thread(new ThreadStart(HTTPServerCheck));
                m_thHTTPServer.Start();

                
            }
            else
            {
                MessageBox.Show(ClassDefine.GetMessage(78));
            }
        }
        
        /// <summary>
        /// Static so the updateHTTP field initializer can call it. When ServerType is the URL type,
        /// the URL is resolved through ClassDefine.GetURLIPaddress; otherwise the ServerIP entry is
        /// used as it is.
        /// </summary>
        static private string GetServerIP()
        {
            string sServerIP = "";

            if (MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "ServerType") == ClassDefine.SERVER_ADDRESS_TYPE_URL)
            {
                sServerIP = ClassDefine.GetURLIPaddress(MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "ServerURL")).Trim();
            }
            else
            {
                sServerIP = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "ServerIP").Trim();
            }
            return sServerIP;
        }
        /// <summary>
        /// Same choice as GetServerIP but returns the configured URL or IP without resolving it.
        /// </summary>
        static private string GetServerName()
        {
            string sServerName = "";

            if (MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "ServerType") == ClassDefine.SERVER_ADDRESS_TYPE_URL)
            {
                sServerName = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "ServerURL").Trim();
            }
            else
            {
                sServerName = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "ServerIP").Trim();
            }
            return sServerName;
        }
       

        /// <summary>
        /// Entry point of the check thread; the m_bUpgrading test repeats the guard for a run that
        /// began after the caller's check. Message 21 is shown when CheckHTTPServer reports
        /// failure.
        /// </summary>
        private void HTTPServerCheck()
        {
            if (m_bUpgrading)
                return;

            try
            {
                if (updateHTTP.CheckHTTPServer())
                {                    
                    UpdateProcess();
                }
                else
                {             
                    MessageBox.Show(ClassDefine.GetMessage(21));
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Server Check Error : " + ex.Message);
            }
            
            Thread.CurrentThread.Abort();
            
        }
        /// <summary>
        /// Each step runs only if every earlier one returned true. fSkip starts true,
        /// AnalysisUpdateHistory resets it to false, and UpdateRecordingServerProcess sets it back
        /// to true when the user declines, which is when message 87 appears. m_bUpgrading is
        /// cleared after the catch, so errors reset it too.
        /// </summary>
        private void UpdateProcess()
        {
            m_bUpgrading = true;

            bool fResult = true;
            bool fSkip = true;
            try
            {               
                // Points the HTTP client at the current server address and folder, read again here
                // rather than kept from construction.
                updateHTTP.SetHTTPModel(GetServerIP(), m_szUpdateFolder);

                // 1. 업데이트 가능여부 판단
                if (fResult)
                    fResult = LockingCheck();
                // 2. 업데이트 정보(차수, 파일명, 릴리즈노트파일명)를 파일로 다운로드
                if (fResult)
                    fResult = HistoryFileDownload();
                // 3. 업데이트 정보파일(history)을 분석하여 다운로드 대상파일 파악, 확인을 받음.
                if (fResult)
                    fResult = AnalysisUpdateHistory(ref fSkip);
                // 4. 업데이트 결과 정리.
                if (fResult == true)
                {
                    if (fSkip == true)
                        MessageBox.Show(ClassDefine.GetMessage(87));                    
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Update Error : " + ex.Message);
            }
            m_bUpgrading = false;
        }
        /// <summary>
        /// Ends the run with message 36 when the server reports a lock.
        /// </summary>
        private bool LockingCheck()
        {
            if (updateHTTP.IsLocking())
            {
                MessageBox.Show(ClassDefine.GetMessage(36));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fetches the history file into the download folder; a failure shows messages 38 to 40
        /// with the client's last message and ends the run.
        /// </summary>
        private bool HistoryFileDownload()
        {
            if (updateHTTP.BlockDownload(ClassDefine.INFO_FILE_NAME, m_szDownloadPath + ClassDefine.INFO_FILE_NAME) == false)
            {
                MessageBox.Show(ClassDefine.GetMessage(38).Replace(@"%s", ClassDefine.INFO_FILE_NAME) + System.Environment.NewLine +
                                ClassDefine.GetMessage(39) + System.Environment.NewLine + updateHTTP.LastMessage, ClassDefine.GetMessage(40), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reads the history file line by line, but only the last line is evaluated: its version is
        /// compared with the installed one and, if newer, handed to UpdateRecordingServerProcess.
        /// Fields by position: 0 version, 1 and 2 release date and time, 3 forced flag, 4 cache
        /// flag, 5 installer file, 6 release note file. An empty file returns true with fSkip
        /// false.
        /// </summary>
        private bool AnalysisUpdateHistory(ref bool fSkip)
        {
            bool fResult = true;
            fSkip = false;
            Collection<string> strLine = new Collection<string>();
          
            StreamReader SR = new StreamReader(m_szDownloadPath + ClassDefine.INFO_FILE_NAME, Encoding.Default);
            string sLine;
            while ((sLine = SR.ReadLine()) != null)
            {
                strLine.Add(sLine);
            }
            SR.Close();

            bool fForced = false;
            bool fCache = false;
            int nCacheIndex = 0;

            for (int index = 0; index < strLine.Count; index++)
            {
                string[] szToken = strLine[index].Split(ClassDefine.UPDATE_DELIMETER);

                // 릴리즈번호 확인
                bool isInstall = false;

                // 마지막 릴리즈의 경우
                {
                    if (index == strLine.Count - 1)
                    {
                        szToken = strLine[index].Split(ClassDefine.UPDATE_DELIMETER);
                        string installVersionStr = CommonLib.Control.NVRUtil.GetVersion();
                        string serverVersionStr = szToken[0].ToLower().Trim();

                        // Versions are split on '_'. A three-part installed version is shifted so
                        // part 0 is the dotted number and part 1 the build suffix, matching the
                        // server's two-part form, e.g. "X_V1.2_15" becomes "V1.2" and "15".
                        string[] tokenInstallVersion = System.Text.RegularExpressions.Regex.Split(installVersionStr, "_");
                        string[] tokenTargetVersion = System.Text.RegularExpressions.Regex.Split(serverVersionStr, "_");
                        if (tokenInstallVersion.Length == 3)
                        {
                            tokenInstallVersion[0] = tokenInstallVersion[1];
                            tokenInstallVersion[1] = tokenInstallVersion[2];
                        }
                        string[] strInstallVersion = System.Text.RegularExpressions.Regex.Split(tokenInstallVersion[0], "\\.");
                        string[] strTargetVersion = System.Text.RegularExpressions.Regex.Split(tokenTargetVersion[0], "\\.");

                        // The first character of each dotted number, the 'V' or lowercased 'v', is
                        // dropped, and a two-part number gets a third part of "0", so "v1.3"
                        // compares as 1, 3, 0.
                        strInstallVersion[0] = strInstallVersion[0].Substring(1);
                        strTargetVersion[0] = strTargetVersion[0].Substring(1);

                        string[] strChangedInstallVersion = new string[3];
                        string[] strChangedTargetVersion = new string[3];

                        if (strInstallVersion.Length != 3)
                        {
                            Array.Copy(strInstallVersion, strChangedInstallVersion, 2);
                            strChangedInstallVersion[2] = "0";
                        }
                        else
                        {
                            Array.Copy(strInstallVersion, strChangedInstallVersion, 3);
                        }

                        if (strTargetVersion.Length != 3)
                        {
                            Array.Copy(strTargetVersion, strChangedTargetVersion, 2);
                            strChangedTargetVersion[2] = "0";
                        }
                        else
                        {
                            Array.Copy(strTargetVersion, strChangedTargetVersion, 3);
                        }

                        isInstall = false;
                        // Compares major, then minor, then patch, then the build suffixes, all as
                        // integers. Installed 1.2.0 build 15 against server 1.2 build 20 ties on
                        // all three parts and 15 < 20 sets isInstall; against server 1.1.9 the
                        // minor 2 > 1 leaves it false.
                        if (Convert.ToInt32(strChangedInstallVersion[0]) < Convert.ToInt32(strChangedTargetVersion[0]))
                        {
                            isInstall = true;
                        }
                        else if (IsLowerOrEqual(strChangedInstallVersion[0], strChangedTargetVersion[0]))
                        {
                            if (Convert.ToInt32(strChangedInstallVersion[1]) < Convert.ToInt32(strChangedTargetVersion[1]))
                            {
                                isInstall = true;
                            }
                            else if (IsLowerOrEqual(strChangedInstallVersion[1], strChangedTargetVersion[1]))
                            {
                                if (Convert.ToInt32(strChangedInstallVersion[2]) < Convert.ToInt32(strChangedTargetVersion[2]))
                                {
                                    isInstall = true;
                                }
                                else if (Convert.ToInt32(strChangedInstallVersion[2]) == Convert.ToInt32(strChangedTargetVersion[2]))
                                {
                                    if (Convert.ToInt32(tokenInstallVersion[1]) < Convert.ToInt32(tokenTargetVersion[1]))
                                    {
                                        isInstall = true;
                                    }
                                }
                                else
                                {
                                    isInstall = false;
                                }
                            }
                        }
                        if (isInstall == true)
                        {
                            // Fields 3 and 4 count as set when they equal "Y" in any case; a line
                            // with fewer than five fields throws and the run ends in
                            // UpdateProcess's catch.
                            fForced = (szToken[3].ToUpper() == "Y") ? true : false;
                            if (szToken[4].ToUpper() == "Y")
                            {
                                fCache = true;
                                nCacheIndex = index;
                            }
                            // Whichever branch runs, confirmation is asked only when the cache
                            // flag is not "Y"; with it the install goes ahead without the dialog.
                            // nCacheIndex holds the last line here, so the cached branch uses the
                            // same fields.
                            if (fForced == true)
                            {
                                fResult = UpdateRecordingServerProcess(fCache == false, szToken, ref fSkip);
                                break;
                            }
                            else
                            {
                                if (fCache == true)
                                {
                                    var szCacheToken = strLine[nCacheIndex].Split(ClassDefine.UPDATE_DELIMETER);
                                    fResult = UpdateRecordingServerProcess(false, szCacheToken, ref fSkip);
                                    break;
                                }
                                else
                                {
                                    fResult = UpdateRecordingServerProcess(true, szToken, ref fSkip);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Message 99 is shown when the server's version is not newer than the
                            // installed one.
                            MessageBox.Show(ClassDefine.GetMessage(99));

                        }

                    }
                }

            }

            return fResult;
        }

        /// <summary>
        /// Runs the install steps in order: check both file names stay inside the download folder,
        /// fetch the release note, ask for confirmation when fConfirm is set, download the
        /// installer, ask before closing the affected processes, close them and launch the
        /// installer. A refusal at either prompt sets fCancel and returns true; a failed name check
        /// or download returns false.
        /// </summary>
        private bool UpdateRecordingServerProcess(bool fConfirm, string[] szToken, ref bool fCancel)
        {
            bool fResult = true;

            // Parses fields 1 and 2 joined; a bad format throws into UpdateProcess's catch.
            DateTime dateReleaseDateTime = ClassDefine.DTFormat(szToken[1] + szToken[2]);
            string szReleaseDateTime = dateReleaseDateTime.ToString("yyyy-MM-dd HH:mm:ss");

            // The names come from the server's history file, so each is checked against the
            // download folder before it forms a local path; the release note is optional and
            // checked only when present.
            if (!IsInDownloadFolder(szToken[5]))
            {
                MessageBox.Show(ClassDefine.GetMessage(59).Replace(@"%s", szToken[5]));
                return false;
            }
            if (szToken[6].Trim() != "" && !IsInDownloadFolder(szToken[6]))
            {
                MessageBox.Show(ClassDefine.GetMessage(65).Replace(@"%s", szToken[6]));
                return false;
            }
            
            // release note 다운로드
            ReleaseNoteDownload(szToken[0], szToken[6]);

            // 업데이트 확인
            if (fConfirm == true)
            {
                if (UserUpdateConfirm(szToken[0], szToken[6]) == false)
                {
                    fCancel = true;
                    return true;
                }
            }

            if (DownloadProgram(szToken[0], szToken[5]) == false)
                return false;

            if (ModelKillConfirm() == false)
            {
                fCancel = true;
                return true;
            }

            if (ModelProcessKill() == false)
                return false;

            if (ExecuteUpdateFile(m_szDownloadPath + szToken[5]) == true)
            {
                // After a successful launch the note's local path, or an empty value, is written
                // to the update section.
                if (szToken[6].Trim() != "")
                {
                    MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "LastReleaseNote ", m_szDownloadPath + szToken[6]);                    
                }
                else
                {
                    MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "LastReleaseNote ", "");
                }
                m_bUpgrading = false;
                return true;
            }
            else
            {
                MessageBox.Show("[" + szToken[0] + "] " + szToken[5] + ClassDefine.GetMessage(44));
            }
            return fResult;
        }

        /// <summary>
        /// Accepts a name only when its resolved full path lies strictly below the download folder,
        /// compared without case: with base "D:\Upd\", "setup.exe" resolves to "D:\Upd\setup.exe"
        /// and passes, while "..\setup.exe" resolves to "D:\setup.exe" and fails. Any exception
        /// from path handling gives false.
        /// </summary>
        private bool IsInDownloadFolder(string szFileName)
        {
            try
            {
                // Twice: mapping backslashes, Mono gives "Download\" as ".../Download\/" the first time and as
                // ".../Download/" the second, the form a file's full path below takes.
                string basePath = Path.GetFullPath(Path.GetFullPath(string.IsNullOrEmpty(m_szDownloadPath) ? "." : m_szDownloadPath));
                // The trailing separator keeps a sibling such as "D:\Upd2\x.exe" from matching the
                // prefix "D:\Upd".
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(basePath + szFileName);
                // The length test rejects a name that resolves to the folder itself, such as "" or
                // ".".
                return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Numeric comparison; a non-numeric part throws FormatException.
        /// </summary>
        private bool IsLowerOrEqual(string installed, string newInstall)
        {
            if (Convert.ToInt32(installed) <= Convert.ToInt32(newInstall))
                return true;

            return false;
        }
        /// <summary>
        /// Fetches the note only when one is named; a failed fetch shows messages 65, 66 and 61 but
        /// returns normally, and the update continues without it.
        /// </summary>
        private void ReleaseNoteDownload(string szVersion, string szRelease)
        {
            if (szRelease.Trim() != "")
            {
                if (updateHTTP.BlockDownload(szRelease, m_szDownloadPath + szRelease) == false)
                {
                    MessageBox.Show(ClassDefine.GetMessage(65).Replace(@"%s", szRelease) + System.Environment.NewLine +
                                    ClassDefine.GetMessage(66) + System.Environment.NewLine + updateHTTP.LastMessage, ClassDefine.GetMessage(61), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                m_bReleaseNote = true;
            }
            else
            {
                m_bReleaseNote = true;
            }
        }
        /// <summary>
        /// Chooses the preview by extension, ignoring case: .txt and .xls pass their own extension
        /// name, .html and .htm both pass "html", and anything else shows an information box.
        /// </summary>
        private void ViewReleaseNote(string szRelease)
        {
            FileInfo file = new FileInfo(szRelease);
            if (file.Extension.ToLower() == ".txt" || file.Extension.ToLower() == ".xls")
            {
                ClassDefine.PreviewReleaseNote(file.FullName, file.Extension.ToLower().Replace(".", ""), ClassDefine.GetMessage(70), ClassDefine.GetMessage(71), ClassDefine.GetMessage(72));
            }
            else if (file.Extension.ToLower() == ".html" || file.Extension.ToLower() == ".htm")
            {
                ClassDefine.PreviewReleaseNote(file.FullName, "html", ClassDefine.GetMessage(70), ClassDefine.GetMessage(71), ClassDefine.GetMessage(72));
            }
            else
            {
                MessageBox.Show(ClassDefine.GetMessage(67) + System.Environment.NewLine + ClassDefine.GetMessage(68), ClassDefine.GetMessage(69), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Builds the confirmation dialog in code; it is 30 pixels taller and gains a release note
        /// button when a note is named. With no control box, only the Yes and No buttons close it,
        /// and only Yes returns true; the note button opens the note and leaves the dialog up.
        /// </summary>
        private bool UserUpdateConfirm(string szVersion, string szRelease)
        {
            frmMessage = new Form();
            frmMessage.Controls.Clear();
            frmMessage.WindowState = FormWindowState.Normal;
            frmMessage.StartPosition = FormStartPosition.CenterParent;
            frmMessage.TopMost = true;
            frmMessage.Text = ClassDefine.GetMessage(53);
            frmMessage.ControlBox = false;
            frmMessage.MinimizeBox = false;
            frmMessage.Width = 440;
            frmMessage.Height = 175 + ((szRelease.Trim() == "") ? 0 : 30);
            frmMessage.SizeGripStyle = SizeGripStyle.Hide;

            Label label1 = new Label();
            label1.Top = 20;
            label1.Left = 20;
            label1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            label1.Width = frmMessage.Width - 20;
            label1.Height = 20;
            label1.TextAlign = ContentAlignment.MiddleLeft;
            label1.Text = ClassDefine.GetMessage(46);

            frmMessage.Controls.Add(label1);

            Label label2 = new Label();
            label2.Top = 35;
            label2.Left = 20;
            label2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            label2.Width = frmMessage.Width - 40;
            label2.Height = 40;
            label2.TextAlign = ContentAlignment.MiddleLeft;
            label2.Text = ClassDefine.GetMessage(51).Replace("%s", szVersion);
            frmMessage.Controls.Add(label2);

            Button btnYes = new Button();
            btnYes.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            btnYes.Top = 75;
            btnYes.Left = 4;
            btnYes.Width = frmMessage.Width - 15;
            btnYes.Height = 25;
            btnYes.Text = ClassDefine.GetMessage(89);
            btnYes.TabIndex = 0;
            btnYes.Click += new EventHandler(this.ButtonYes_Click);
            frmMessage.Controls.Add(btnYes);

            Button btnNo = new Button();
            btnNo.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            btnNo.Top = 105;
            btnNo.Left = 4;
            btnNo.Width = frmMessage.Width - 15;
            btnNo.Height = 25;
            btnNo.Text = ClassDefine.GetMessage(91);
            btnNo.TabIndex = 1;
            btnNo.Click += new EventHandler(this.ButtonNo_Click);
            frmMessage.Controls.Add(btnNo);

            if (szRelease.Trim() != "")
            {
                Button btnRelease = new Button();
                btnRelease.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
                btnRelease.Top = 135;
                btnRelease.Left = frmMessage.Width / 2 - 100;
                btnRelease.Width = 200;
                btnRelease.Height = 25;
                btnRelease.Text = ClassDefine.GetMessage(90);
                btnRelease.TabIndex = 2;

                // The note name travels in Tag for ButtonRelease_Click and for DownloadProgram.
                frmMessage.Tag = szRelease;
                btnRelease.Click += new EventHandler(this.ButtonRelease_Click);

                frmMessage.Controls.Add(btnRelease);
            }
            else
            {
                frmMessage.Tag = "";
            }
            frmMessage.BringToFront();
            btnYes.Focus();
            if (frmMessage.ShowDialog() == DialogResult.Yes)
            {
                frmMessage.Dispose();
                return true;
            }
            frmMessage.Dispose();
            return false;

        }
        private void ButtonYes_Click(object sender, EventArgs e)
        {
            frmMessage.DialogResult = DialogResult.Yes;
            frmMessage.Close();
        }
        private void ButtonRelease_Click(object sender, EventArgs e)
        {
            ViewReleaseNote(m_szDownloadPath + frmMessage.Tag.ToString());
        }
        private void ButtonNo_Click(object sender, EventArgs e)
        {
            frmMessage.DialogResult = DialogResult.No;
            frmMessage.Close();
        }

        /// <summary>
        /// An existing file of the same name switches the download into resume mode; on success the
        /// version is recorded as DownloadVersion.
        /// </summary>
        private bool DownloadProgram(string szVersion, string szFileName)
        {
            if (File.Exists(m_szDownloadPath + szFileName))
            {
                m_bResumeFile = true;

            }

            // The note name comes from the last confirmation dialog built, or is empty when none
            // exists or its Tag is null.
            string releaseNoteName = (frmMessage != null && frmMessage.Tag != null) ? frmMessage.Tag.ToString() : "";

            if (updateHTTP.Download(szFileName, m_szDownloadPath + szFileName, currentRSVersion, szVersion, m_bResumeFile, m_bReleaseNote, m_szDownloadPath + releaseNoteName) == false)
            {
                MessageBox.Show(ClassDefine.GetMessage(59).Replace(@"%s", szFileName) + System.Environment.NewLine +
                                                     ClassDefine.GetMessage(60) + System.Environment.NewLine +
                                                                  "Program File Load Error : " + updateHTTP.LastMessage);
                return false;
            }
            MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "DownloadVersion", szVersion);

            return true;
        }

        /// <summary>
        /// Starts the downloaded installer; a failure to start shows messages 62 to 64 and returns
        /// false.
        /// </summary>
        private bool ExecuteUpdateFile(string szExeFile)
        {
            try
            {
                System.Diagnostics.Process.Start(szExeFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ClassDefine.GetMessage(62) + System.Environment.NewLine +
                                ClassDefine.GetMessage(63) + System.Environment.NewLine + ex.Message, ClassDefine.GetMessage(64), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Yes is the only answer that lets the install continue.
        /// </summary>
        private bool ModelKillConfirm()
        {
            DialogResult dlgResult = MessageBox.Show(ClassDefine.GetMessage(94) + System.Environment.NewLine +
                                                     ClassDefine.GetMessage(95) + System.Environment.NewLine +
                                                     ClassDefine.GetMessage(96), ClassDefine.GetMessage(97), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dlgResult == DialogResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Kills every process named setupapp or niwservicemanagerapp, compared in lower case; the
        /// first Kill that throws stops the loop and reports messages 56 to 58.
        /// </summary>
        private bool ModelProcessKill()
        {
            try
            {

                Process[] mProcs = Process.GetProcesses();

                foreach (var item in mProcs)
                {
                    if (item.ProcessName.ToLower() == "setupapp" || item.ProcessName.ToLower() == "niwservicemanagerapp")
                        item.Kill();
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ClassDefine.GetMessage(56) + System.Environment.NewLine +
                                                ClassDefine.GetMessage(57) + System.Environment.NewLine + "Error Msg : " + ex.Message,
                                                ClassDefine.GetMessage(58), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// WinForms timer set in the designer to tick every 5 seconds on the UI thread. A check is
        /// due when the clock's hour and minute equal the first four digits of CheckValue2 and, for
        /// weekly or monthly cycles, the day matches CheckValue1. The minute of each check is saved
        /// as LastCheckCycle, so the remaining ticks of that minute return early and at most one
        /// check runs per minute.
        /// </summary>
        private void timerCycle_Tick(object sender, EventArgs e)
        {
            if (m_bUpgrading)
                return;

            if (MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "AutoCheck") != "Y")
                return;
            
            bool fCheck = false;
            DateTime dtNow = DateTime.Now;
            // Seconds are written as "00" so the run stamp and LastCheckCycle compare at minute
            // precision through their first twelve characters; an empty LastCheckCycle is replaced
            // by a fixed early stamp so the first check can run.
            string sCurrentRun = dtNow.ToString("yyyyMMddHHmm00");
            string sLastCheck = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "LastCheckCycle");
            string sCheckDay = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue1");
            string sCheckTime = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckValue2");

            try
            {
                if (sLastCheck == "")
                    sLastCheck = "20000101000000";
                if (sCurrentRun.Substring(0, 12).CompareTo(sLastCheck.Substring(0, 12)) <= 0)               
                    return;

                switch (Convert.ToInt32(MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "CheckCycle")))
                {
                    // Daily: with CheckValue2 "230500" the check fires on the tick whose time
                    // reads 23:05.
                    case 1:                        
                        if (sCurrentRun.Substring(8, 4).CompareTo(sCheckTime.Substring(0, 4)) == 0)
                            fCheck = true;

                        break;
                    case 2:                        
                        // DayOfWeek counts Sunday as 0, so a stored 1 matches Sunday, 2 Monday and
                        // so on up to 7 for Saturday; an empty or non-numeric value throws and the
                        // tick returns from the catch.
                        if (Convert.ToInt32(dtNow.DayOfWeek) == (Convert.ToInt32(sCheckDay) - 1))
                        {   
                            if (sCurrentRun.Substring(8, 4).CompareTo(sCheckTime.Substring(0, 4)) == 0)
                                fCheck = true;
                        }
                        break;
                    case 3:                       
                        // Monthly compares the day of the month directly, so a stored 31 matches
                        // only in months that have 31 days.
                        if (dtNow.Day == Convert.ToInt32(sCheckDay))
                        {
                            
                            if (sCurrentRun.Substring(8, 4).CompareTo(sCheckTime.Substring(0, 4)) == 0)
                                fCheck = true;
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Check Cycle Error : " + ex.Message);
                return;
            }

            if (fCheck)
            {
                // LastCheckCycle is written right after the check thread is started, whether or
                // not the check later succeeds.
                CheckUpdateInformation();
                MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "LastCheckCycle", sCurrentRun);
            }
        }

        /// <summary>
        /// Opens the properties window the same way as the "View the service properties" menu item.
        /// </summary>
        private void SvcManNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ResetUIStatus();
            if (WindowState != FormWindowState.Normal)
                WindowState = FormWindowState.Normal;
            Show();
            this.BringToFront();
        }
    }
}
