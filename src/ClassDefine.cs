/*
 * Holds the fixed values and numbered texts of the software update, along with helpers the update
 * code calls. Texts are looked up by number. Log lines go to a folder read from MSInfoManager's
 * Update section. Compact timestamps are parsed, and a host name is resolved to an IPv4 address,
 * with lookup failures written to that same log. A release note is read and shown as plain text in
 * a modal window. The helpers keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ServiceManagerApp
{
    /// <summary>
    /// Constants and helpers of the software update: the update server's layout, the update
    /// messages, the update log and the release-note preview.
    /// </summary>
    public static class ClassDefine
    {
        public const int HTTP_SERVER_PORT_NO = 8080;
        public const string LOCK_FILE_NAME = "update.lock";
        public const string INFO_FILE_NAME = "history.txt";
        public const char UPDATE_DELIMETER = '|';
        public const string NETI_GROUP_NAME = "Release";
        public const string SERVER_ADDRESS_TYPE_URL = "URL";

        /// <summary>
        /// The keys are sparse numbers and several share one text. The %s in some texts is not
        /// filled anywhere in this class, so callers must replace it.
        /// </summary>
        private static readonly Dictionary<int, string> messages = new Dictionary<int, string>
        {
            { 3, "Software update" },
            { 7, "Check for updates automatically" },
            { 8, "Check cycle" },
            { 9, "Daily" },
            { 10, "Weekly" },
            { 11, "Monthly" },
            { 12, "Check time" },
            { 13, "Day" },
            { 14, "Time" },
            { 21, "Cannot connect to the update server." },
            { 23, "Sunday" },
            { 24, "Monday" },
            { 25, "Tuesday" },
            { 26, "Wednesday" },
            { 27, "Thursday" },
            { 28, "Friday" },
            { 29, "Saturday" },
            { 36, "The update server is being updated. Please try again later." },
            { 38, "Cannot download %s." },
            { 39, "Check the update server's settings." },
            { 40, "Update information" },
            { 44, " could not be run." },
            { 46, "A new version is available." },
            { 51, "Do you want to install version %s?" },
            { 53, "Software update" },
            { 56, "Cannot close the running programs." },
            { 57, "Close them and try again." },
            { 58, "Software update" },
            { 59, "Cannot download %s." },
            { 60, "Check the update server and the network." },
            { 61, "Release note" },
            { 62, "Cannot run the update file." },
            { 63, "Run it from the download folder." },
            { 64, "Software update" },
            { 65, "Cannot download the release note %s." },
            { 66, "The update goes on without it." },
            { 67, "This release note cannot be shown here." },
            { 68, "Open it from the download folder." },
            { 69, "Release note" },
            { 70, "Release note" },
            { 71, "Close" },
            { 72, "Cannot open the release note." },
            { 75, "Check for updates now" },
            { 78, "No update server is set." },
            { 87, "The update was cancelled." },
            { 89, "Update now" },
            { 90, "View release note" },
            { 91, "Later" },
            { 92, "day" },
            { 94, "To install the update, the running programs will be closed." },
            { 95, "Save your work first." },
            { 96, "Do you want to go on?" },
            { 97, "Software update" },
            { 99, "The latest version is already installed." },
            { 105, "Program" },
            { 106, "Version" },
            { 107, "File name" },
            { 108, "File size" },
            { 109, "Received" },
            { 110, "Elapsed time" },
            { 111, "Remaining time" },
            { 112, "Speed" },
            { 113, "Downloading the update" },
            { 115, "Update" },
        };

        /// <summary>
        /// Gives "" for a number that has no entry, such as 4, instead of throwing.
        /// </summary>
        public static string GetMessage(int nIndex)
        {
            string message;
            return messages.TryGetValue(nIndex, out message) ? message : "";
        }

        /// <summary>
        /// Appends a line to the update log, Log\KIND_yyyyMMdd.txt in the download folder.
        /// </summary>
        public static void WriteUpdateLog(string szKind, string szMessage)
        {
            // The trailing backslash is trimmed so that joining does not double it: a folder
            // "C:\Upd\" and kind "HTTP" give the prefix "C:\Upd\Log\HTTP_".
            string szFolder = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.UpdateSession, "DownloadFolder").TrimEnd('\\');
            // A new ClassFileLog is built from that prefix on every call.
            new ClassFileLog(szFolder + "\\Log\\" + szKind + "_").WriteLog(szMessage);
        }

        /// <summary>
        /// Reads a date and time written as yyyyMMddHHmmss; anything else gives DateTime.MinValue.
        /// </summary>
        public static DateTime DTFormat(string szDateTime)
        {
            DateTime result;
            // Trimming lets a value with surrounding spaces or a line break still parse. Only
            // exactly 14 digits pass; separators, or 12 digits without seconds, fall through to
            // MinValue. A null argument throws at Trim.
            if (DateTime.TryParseExact(szDateTime.Trim(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            // MinValue serves as the "unreadable" marker, so callers must compare against it.
            return DateTime.MinValue;
        }

        /// <summary>
        /// The IPv4 address of a URL's host name, or "" when it cannot be resolved.
        /// </summary>
        public static string GetURLIPaddress(string szURL)
        {
            try
            {
                string szHost = szURL.Trim();
                Uri uri;
                if (Uri.TryCreate(szHost, UriKind.Absolute, out uri) && uri.Host != "")
                    szHost = uri.Host;
                // The first IPv4 address in the resolver's order wins. A host with only IPv6
                // addresses ends at the final "".
                foreach (IPAddress address in Dns.GetHostAddresses(szHost))
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                        return address.ToString();
                }
            }
            catch (Exception ex)
            {
                // Resolution failures land here, and so does a null argument, since Trim is inside
                // the try. Both are logged under the kind HTTP and give "".
                WriteUpdateLog("HTTP", "Address Lookup Error : " + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Shows a release note, a text or an html file, as plain text in a window of its own.
        /// </summary>
        public static void PreviewReleaseNote(string szFileName, string szType, string szTitle, string szClose, string szError)
        {
            string szText;
            try
            {
                szText = File.ReadAllText(szFileName);
            }
            catch (Exception)
            {
                // Any read failure shows szError and returns before any window is built.
                MessageBox.Show(szError, szTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The comparison is case-sensitive: "HTML" or "htm" is shown with its tags as raw
            // text.
            if (szType == "html")
            {
                // Line-ending tags become line breaks before all tags are stripped, so blocks do
                // not run together. For example, "<p>A</p><p>B</p>" ends as "A", a line break, "B"
                // and a line break.
                szText = Regex.Replace(szText, @"<(br|/p|/h\d|/li|/tr)[^>]*>", Environment.NewLine, RegexOptions.IgnoreCase);
                // Entities are decoded after stripping, so an encoded "&lt;b&gt;" stays visible
                // text instead of being removed as a tag.
                szText = WebUtility.HtmlDecode(Regex.Replace(szText, "<[^>]*>", ""));
            }

            // The using disposes the form and the controls it owns once ShowDialog returns.
            using (Form frmNote = new Form())
            {
                frmNote.Text = szTitle;
                frmNote.Size = new Size(520, 420);
                frmNote.StartPosition = FormStartPosition.CenterScreen;

                TextBox txtNote = new TextBox();
                txtNote.Multiline = true;
                txtNote.ReadOnly = true;
                txtNote.ScrollBars = ScrollBars.Both;
                txtNote.Dock = DockStyle.Fill;
                // Converting \r\n to \n first keeps it from becoming \r\r\n on Windows. Mixed line
                // endings come out uniform.
                txtNote.Text = szText.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

                Button btnClose = new Button();
                btnClose.Text = szClose;
                btnClose.Dock = DockStyle.Bottom;
                btnClose.DialogResult = DialogResult.OK;

                // The fill control is added before the bottom-docked button. Docking lays out the
                // collection from its end, so the button takes its strip first and the text box
                // fills the rest. Added in the other order, the text box would cover the button.
                frmNote.Controls.Add(txtNote);
                frmNote.Controls.Add(btnClose);
                // Clicking the button closes the dialog because its DialogResult is set.
                // AcceptButton lets Enter do the same.
                frmNote.AcceptButton = btnClose;
                frmNote.ShowDialog();
            }
        }
    }
}
