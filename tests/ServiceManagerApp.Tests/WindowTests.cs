/*
 * Drives the settings window as a user would, on the shared fixture's Desktop. Each test edits
 * controls and presses Apply on a tab. It then checks the dialogs raised with TakeSeen, or waits
 * for the Communicator to carry the service's reply. Refused bundles an apply that must fail with
 * its one expected message. Private reaches the password dialog's non-public fields and handlers
 * by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LangLib;
using MSLib.MSInfo;
using MSLib.Utility;
using Xunit;
using static ServiceManagerApp.Tests.CommunicatorTests;

namespace ServiceManagerApp.Tests
{
    /// <summary>The settings tabs, the password dialog and the hidden keys, driven as a user drives them.</summary>
    [Collection("recording server")]
    public class WindowTests
    {
        private readonly Desktop desktop;
        private readonly Communicator communicator;

        public WindowTests(RecordingServer server)
        {
            desktop = server.Desktop;
            communicator = server.Control.myCommunicator;
            server.Settle();
        }

        private void Refused(string tab, Action edit, StringID message)
        {
            desktop.Apply(tab, edit);
            // Exactly one dialog, showing the given message, must appear; any extra dialog fails
            // the test.
            Assert.Equal(new[] { SystemControl.GetText(message) }, desktop.TakeSeen());
        }

        [Fact]
        public void Apply_refuses_a_quote_in_the_ntp_address_and_the_same_or_an_empty_second_nic()
        {
            Refused("TabPage_NTPClient", () => desktop.Get<TextBox>("textNTPServerAddress").Text = "ntp'lan", StringID.SSF_INFO_AllOWED_CHARACTER);

            ComboBox nic2 = desktop.Get<ComboBox>("cbNetworkNIC2");
            Refused("TabPage_Network", () =>
            {
                desktop.Get<CheckBox>("checkNetworkNIC2").Checked = true;
                // Index 0 of the second NIC list must bring SSF_ERROR_SAME_NIC2, and the loopback
                // entry below must bring SSF_ERROR_SAME_NIC2_MSG.
                nic2.SelectedIndex = 0;
            }, StringID.SSF_ERROR_SAME_NIC2);
            Refused("TabPage_Network", () =>
            {
                desktop.Get<CheckBox>("checkNetworkNIC2").Checked = true;
                nic2.SelectedIndex = nic2.FindStringExact("lo (127.0.0.1)");
            }, StringID.SSF_ERROR_SAME_NIC2_MSG);

            // Gives any update a second to arrive, so the checks below show that neither refused
            // apply reached the service.
            Thread.Sleep(1000);
            Assert.NotEqual("ntp'lan", communicator.ntpConfigurator.NTPServerAddress);
            Assert.Equal(1, communicator.networkConfigurator.NicUseCount);
        }

        [Fact]
        public void Network_apply_sends_the_second_nic_by_its_mac_and_ip_address()
        {
            CheckBox useNic2 = desktop.Get<CheckBox>("checkNetworkNIC2");
            ComboBox nic2 = desktop.Get<ComboBox>("cbNetworkNIC2");
            ComboBoxNicInfo card = null;
            try
            {
                desktop.Apply("TabPage_Network", () =>
                {
                    useNic2.Checked = true;
                    // Picks the first entry with a non-empty MAC and an address other than
                    // 0.0.0.0.
                    card = nic2.Items.Cast<ComboBoxNicInfo>().First(nic => nic.strMACAddress != "" && nic.strIPAddress != "0.0.0.0");
                    nic2.SelectedItem = card;
                });
                WaitFor(() => communicator.networkConfigurator.NicUseCount == 2);
                Assert.Equal(card.strMACAddress, communicator.networkConfigurator.MacAddress2);
                Assert.Equal(card.strIPAddress, communicator.networkConfigurator.IpAddress2);
            }
            finally
            {
                // Turns the second NIC off again and waits for a count of 1, so later tests start
                // from one NIC.
                desktop.Apply("TabPage_Network", () => useNic2.Checked = false);
                WaitFor(() => communicator.networkConfigurator.NicUseCount == 1);
            }
        }

        [Fact]
        public void Change_password_checks_the_current_one_and_the_rules_and_apply_sends_it()
        {
            string current = Encrypt.DecryptString(desktop.Form.OriginalAdminPassword);
            // Alternates between two passwords, so the new one always differs from the current
            // one, whichever an earlier run left.
            string chosen = current == "Zx8$wNp3&cV" ? "Tr7#kLm2@vQ" : "Zx8$wNp3&cV";
            UserProperty before = communicator.userConfigurator.admin;
            desktop.OnWindow(() => desktop.Get<TabControl>("MainTabCtrl").SelectedTab = desktop.Get<TabPage>("TabPage_User"));
            // One turn of the window's thread, so that no reply refreshes the tab in between.
            desktop.OnWindow(() =>
            {
                ChangePasswordForm dialog = new ChangePasswordForm { Owner = desktop.Form };
                Func<string, TextBox> box = name => Private<TextBox>(dialog, name);
                Action ok = () => Private<Action<object, EventArgs>>(dialog, "btnOK_Click")(null, EventArgs.Empty);
                // The dialog is never shown, so its Load handler is run by hand and its handlers
                // are called directly inside this turn of the window's thread.
                Private<Action<object, EventArgs>>(dialog, "ChangePasswordForm_Load")(null, EventArgs.Empty);

                // OK is pressed four times: with a wrong current password, with a mismatched
                // confirmation, with a weak password, then with the chosen one. Only the last may
                // change AdminPassword, and it raises no dialog, as the count of 3 below shows.
                box("textCurrentPwd").Text = current + "x";
                ok();
                box("textCurrentPwd").Text = current;
                box("textNewPwd").Text = chosen;
                box("textConfirmNewPwd").Text = chosen + "x";
                ok();
                box("textNewPwd").Text = box("textConfirmNewPwd").Text = "password1";
                ok();
                // The weak password was refused, so the stored password is still the current one.
                Assert.Equal(current, Encrypt.DecryptString(desktop.Form.AdminPassword));
                box("textNewPwd").Text = box("textConfirmNewPwd").Text = chosen;
                ok();
                Assert.Equal(chosen, Encrypt.DecryptString(desktop.Form.AdminPassword));
                // Apply is pressed within the same window turn as the dialog.
                desktop.CallHere("BtnApply_Click", null, EventArgs.Empty);
            });
            List<string> seen = desktop.TakeSeen();
            Assert.Equal(3, seen.Count);
            Assert.Equal(SystemControl.GetText(StringID.TXT_CURRPWDNOTMATCHED), seen[0]);
            Assert.Equal(SystemControl.GetText(StringID.TXT_PWDREQUESTNOTANCHED), seen[1]);
            Assert.StartsWith(SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_TITLE), seen[2]);

            // Reference inequality together with the decrypted value shows the reply from the
            // service, not the locally edited object.
            WaitFor(() => communicator.userConfigurator.admin != before
                && Encrypt.DecryptString(communicator.userConfigurator.admin.password) == chosen);
        }

        /// <summary>A field of the dialog, or one of its methods as a delegate.</summary>
        private static T Private<T>(object owner, string name) where T : class
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // Delegate types are bound to the named non-public instance method on owner; any other
            // T is read from a non-public instance field.
            if (typeof(Delegate).IsAssignableFrom(typeof(T)))
                return (T)(object)Delegate.CreateDelegate(typeof(T), owner, owner.GetType().GetMethod(name, flags));
            return (T)owner.GetType().GetField(name, flags).GetValue(owner);
        }

        [Fact]
        public void Language_apply_stores_the_language_and_the_window_texts_follow()
        {
            string english = desktop.OnWindow(() => desktop.Form.Text);
            // Index 6 is stored in the INI as korean and sent as language 7; index 1 below
            // restores the original window text.
            desktop.Apply("TabPage_Language", () => desktop.Get<ComboBox>("cbLanguage").SelectedIndex = 6);
            WaitFor(() => desktop.OnWindow(() => desktop.Form.Text) != english);
            Assert.Equal("korean", MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language"));
            Assert.Equal(7, communicator.systemSettingConfigurator.Language);
            // As a user, who takes longer to change back: the Master's event for the INI's new
            // language follows within a second, and late it would bring back Korean.
            Thread.Sleep(2000);

            desktop.Apply("TabPage_Language", () => desktop.Get<ComboBox>("cbLanguage").SelectedIndex = 1);
            WaitFor(() => desktop.OnWindow(() => desktop.Form.Text) == english);
        }

        [Fact]
        public void Version_tab_shows_the_model_or_inactivation_and_the_version()
        {
            string model = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Model");
            desktop.Call("TabPage_Version_Enter", null, EventArgs.Empty);
            Assert.Equal(model, desktop.Get<Label>("Tab4LblModel2").Text);
            Assert.Equal(MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Version"), desktop.Get<Label>("Tab4LblVersion2").Text);

            // An empty model must make the tab show the inactivation text. The model is written
            // back before the assertion, so a failure leaves the INI intact.
            MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "Model", "");
            desktop.Call("TabPage_Version_Enter", null, EventArgs.Empty);
            MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "Model", model);
            Assert.Equal(SystemControl.GetText(StringID.SSF_INACTIVATION), desktop.Get<Label>("Tab4LblModel2").Text);
        }

        [Fact]
        public void Ctrl_shift_alt_f5_stops_resets_the_admin_password_and_starts_again()
        {
            // Sets a different password first, so the later change to admin can only come from the
            // reset.
            UserConfigurator users = desktop.Control.GetUserConfigurator();
            users.admin.password = Encrypt.EncryptString("Tr7#kLm2@vQ");
            desktop.Control.ApplyUserSetting(users);
            // Deleting the log leaves only the hotkey's commands in it, so the first line must be
            // the stop.
            File.Delete(RecordingServer.Log);

            // The flags combine into the single KeyData of Ctrl+Shift+Alt+F5.
            desktop.Call("PropertiesForm_KeyUp", null, new KeyEventArgs(Keys.F5 | Keys.Shift | Keys.Control | Keys.Alt));
            // Exactly one dialog, the reset question, must appear.
            Assert.Equal(new[] { SystemControl.GetText(StringID.SSF_RSM_CHANGE_PASSWD_Q) }, desktop.TakeSeen());
            // The reset and the start go out together, each to an executor of its own, so either may log first.
            WaitFor(() =>
            {
                string log = File.Exists(RecordingServer.Log) ? File.ReadAllText(RecordingServer.Log) : "";
                return log.Contains(" /start") && log.Contains(" /Password:reset");
            }, 60000);
            Assert.EndsWith(" /stop", File.ReadAllLines(RecordingServer.Log)[0]);

            WaitFor(() =>
            {
                // Reloads on every poll until the service reports the reset password.
                desktop.Control.InitialSetting();
                return Encrypt.DecryptString(communicator.userConfigurator.admin.password) == "admin";
            });
        }
    }
}
