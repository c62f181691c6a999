/*
 * Downloads one file over HTTP to a local path while showing progress, and reports through
 * DialogResult whether the whole file arrived. The constructor fills the labels, starts
 * DownloadProgram on a worker thread and starts a timer that closes the form once that thread has
 * ended. The worker can continue a partial file with a byte-range request, copies the response in
 * 1 MiB blocks and passes each running total to ViewDownloadProcess, which moves onto the window's
 * thread to update the labels and bar. The worker sets m_fFileDownload on success and polls
 * m_fQuit; FormClosing reads the first to pick OK or Abort and sets the second to stop the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.ServiceProcess;

namespace ServiceManagerApp
{
    public partial class DownloadForm : Form
    {
        private string m_szDownloadPath = "";
        private string m_szDownloadName = "";
        private string m_szFileName = "";
        private string m_szReleaseNote = "";

        private Thread m_Download;

        private long m_lFileSize;
        private DateTime m_dtStartTime;

        /// <summary>
        /// Set by FormClosing on the window's thread and read by the download thread before each
        /// block, which then stops copying.
        /// </summary>
        private bool m_fQuit;
        private bool m_bDownloadComplete;
        private bool m_fFileDownload;
        private bool m_fResumeDownload;

        public DownloadForm(string szProgram, string szOldVersion, string szNewVersion, string szPath, string szDownloadName, string szFileName,
            long lFileSize, bool fResumeDownload, bool fReleaseNote, string szReleaseNote)
        {
            InitializeComponent();

            try
            {
                // Without resume, any earlier file is removed first; a failed delete is only
                // written to debug output, and File.Create later truncates the file anyway.
                if (!fResumeDownload)
                {
                    if (File.Exists(szFileName)) File.Delete(szFileName);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Updater Error : " + ex.Message);
            }

            m_fResumeDownload = fResumeDownload;
            m_szDownloadPath = szPath;
            m_szDownloadName = szDownloadName;
            m_szFileName = szFileName;
            m_lFileSize = lFileSize;
            m_dtStartTime = DateTime.Now;

            // szProgram needs at least three '/'-separated parts: for "a/b/c" the label reads "b
            // c".
            string[] szNames = szProgram.Split(new char[] { '/' });
            lblProgram.Text = szNames[1] + " " + szNames[2];
            lblVersion.Text = szOldVersion + " -> " + szNewVersion;
            lblFileName.Text = szDownloadName;
            // Integer division drops the remainder, so the N format always ends in ".00", which
            // Replace strips where '.' is the decimal point: 1,536,000 bytes gives 1500, shown as
            // "1,500 KB".
            lblFileSize.Text = String.Format("{0:N} KB", lFileSize / 1024).Replace(".00", "");

            lblRecvSize.Text    = "0 KB";       
            lblPassTime.Text    = "00:00:00";
            lblRemTime.Text     = "00:00:00";
            lblSpeed.Text       = "0"; 

            Text            = ClassDefine.GetMessage(113);
            lblProgramT.Text    = ClassDefine.GetMessage(105);
            lblVersionT.Text    = ClassDefine.GetMessage(106);
            lblFileNameT.Text   = ClassDefine.GetMessage(107);
            lblFileSizeT.Text   = ClassDefine.GetMessage(108);
            lblRecvSizeT.Text   = ClassDefine.GetMessage(109);
            lblPassTimeT.Text   = ClassDefine.GetMessage(110);
            lblRemTimeT.Text    = ClassDefine.GetMessage(111);
            lblSpeedT.Text      = ClassDefine.GetMessage(112);
            btnReleaseNote.Text = ClassDefine.GetMessage(90);
            btnReleaseNote.Enabled = fReleaseNote;
            m_szReleaseNote  = szReleaseNote;

            // The worker starts before the form can be shown; the timer, left at the default 100
            // ms interval because the designer sets none, then polls it to close the form.
            m_Download = new Thread(new ThreadStart(DownloadProgram));
            m_Download.Start();

            timerCloseCheck.Start();
        }

        private void FormClose()
        {
            Close();
        }

        private void DownloadProgram()
        {
            Stream responseStream = null;
            FileStream fileStream = null;
            StreamReader sr = null;

            try
            {
                long lStartSize          = 0;
                long lReadSize           = 0;

                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(m_szDownloadPath + m_szDownloadName);
                string szRequestFileName = Path.GetFileName(httpReq.RequestUri.AbsolutePath);
                
                if (m_fResumeDownload && File.Exists(m_szFileName))
                {
                    fileStream = File.Open(m_szFileName, FileMode.Append);

                    if (fileStream.Length >= m_lFileSize)
                    {
                        // 파일이 이미 존재하고 기존에 다운로드되었던 파일과 가은 경우 파일 다운로드 성공으로 간주
                        m_fFileDownload = true;
                        // Returning here still runs finally, which closes the append stream; no
                        // request is sent.
                        return;
                    }
                    else
                    {
                        if (fileStream.CanSeek)
                        {
                            lStartSize = fileStream.Length;
                            fileStream.Seek(0, SeekOrigin.End);
                            // Adds a Range header from lStartSize to the end, so a server that
                            // honours it answers 206 with only the missing bytes: 4,000 of 10,000
                            // bytes on disk asks for byte 4000 onward.
                            httpReq.AddRange(lStartSize);
                        }
                    }
                }
                else
                {
                    fileStream = File.Create(m_szFileName);
                }

                httpReq.Timeout     = 20000;
                HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
                responseStream = httpResp.GetResponseStream();

                if (lStartSize > 0 && httpResp.StatusCode != HttpStatusCode.PartialContent)
                {
                    // The server ignored the range and sends the whole file: it is written anew.
                    fileStream.Close();
                    fileStream = File.Create(m_szFileName);
                    // Resetting the start keeps progress and the success check counting only the
                    // fresh full copy.
                    lStartSize = 0;
                }

                if (szRequestFileName.Length == 0)
                {
                    sr = new StreamReader(responseStream);
                }
                else
                {
                    long lMaxReadSize       = 1024 * 1024;
                    long lReadCount         = 0;
                    byte[] bytebuffer       = new byte[lMaxReadSize];

                    while (true)
                    {
                        // Checked once per block, so closing the form stops the copy after the
                        // current read at most.
                        if (m_fQuit) break;

                        lReadCount = responseStream.Read(bytebuffer, 0, bytebuffer.Length);
                        if (lReadCount == 0) break;

                        fileStream.Write(bytebuffer, 0, Convert.ToInt32(lReadCount));
                        lReadSize += lReadCount;

                        // Invoke blocks this thread until the window's thread has run the update,
                        // which paces the loop to the UI.
                        ViewDownloadProcess(lStartSize, lReadSize);

                        Thread.Sleep(1);
                    }
                }

                // Success needs the bytes on disk to reach the expected size; a stopped or cut
                // transfer leaves m_fFileDownload false, so the form ends with Abort.
                if (lReadSize + lStartSize >= m_lFileSize)
                {
                    m_fFileDownload = true;
                }
            }
            catch( Exception ex )
            {
                ClassDefine.WriteUpdateLog("HTTP", "File Download Error : " + ex.Message);
            }
            finally
            {
                // Closing the reader also closes the response stream it wraps, so only one of the
                // two is closed.
                if (sr != null) sr.Close();
                else if (responseStream != null) responseStream.Close();
                if(fileStream != null) fileStream.Close();
            }
        }

        /// <summary>
        /// Runs on every close, whether from the timer or the user, and turns the worker's outcome
        /// into the dialog result.
        /// </summary>
        private void FormDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_fQuit = true;
            timerCloseCheck.Stop();

            if (m_fFileDownload)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Abort;
            }
        }
                
        private delegate void SetDisplayItems(long lStartSize, long lReadSize);
        private void ViewDownloadProcess(long lStartSize, long lReadSize)
        {
            // Asked of the form: the download starts before the window is made, and under Mono a
            // label made meanwhile on the download thread answered true on the window's own thread,
            // so that Invoke, run there at once, called this again until the stack overflowed.
            if (InvokeRequired)
            {
                SetDisplayItems ViewItem = new SetDisplayItems(ViewDownloadProcess);
                Invoke(ViewItem, new object[] { lStartSize, lReadSize });
            }
            else
            {
                // Remaining time scales elapsed time by the bytes still needed this session over
                // the bytes read: with 10,000 KB to fetch and 2,000 KB read in 10 s, 10,000 × 10 /
                // 2,000 − 10 gives 40 s. lReadSize is non-zero here, since the loop calls only
                // after a non-empty read.
                TimeSpan tsPassTime = DateTime.Now - m_dtStartTime;
                long lRemainTick    = ((m_lFileSize - lStartSize) * tsPassTime.Ticks / lReadSize) - tsPassTime.Ticks;
                TimeSpan tsRemainTime = new TimeSpan(lRemainTick);

                lblRecvSize.Text = String.Format("{0:N} KB", (lStartSize + lReadSize) / 1024).Replace(".00", "");
                lblPassTime.Text = tsPassTime.ToString().Substring(0, 8);
                lblRemTime.Text = tsRemainTime.ToString().Substring(0, 8);
                // Speed counts only this session's bytes, so a resumed part does not inflate it.
                lblSpeed.Text = String.Format("{0:N} KB/s", Convert.ToInt32((lReadSize / 1024) / tsPassTime.TotalSeconds)).Replace(".00", "");
                // The designer sets the bar's maximum to 1000, giving tenths of a percent: 2,000
                // of 10,000 KB gives 200 and the label shows "20 %".
                probarDownload.Value = 0 < m_lFileSize ? (int)((lStartSize + lReadSize) * 1000 / m_lFileSize) : 0;
                lblPercent.Text = (probarDownload.Value / 10).ToString() + " %";
            }
        }

        private void timerCloseCheck_Tick(object sender, EventArgs e)
        {
            if (m_Download.IsAlive == false  || m_bDownloadComplete == true)
            {
                Close();
            }
        }

        private void btnReleaseNote_Click(object sender, EventArgs e)
        {
            // The preview mode comes from the lowercased extension: .txt and .xls pass the
            // extension without its dot, .html and .htm pass "html", and anything else only shows
            // a message.
            if (m_szReleaseNote == "") return;

            FileInfo fileinfo = new FileInfo(m_szReleaseNote);
            if (fileinfo.Extension.ToLower() == ".txt" || fileinfo.Extension.ToLower() == ".xls")
            {
                ClassDefine.PreviewReleaseNote(fileinfo.FullName, fileinfo.Extension.ToLower().Replace(".", ""), ClassDefine.GetMessage(70), ClassDefine.GetMessage(71), ClassDefine.GetMessage(72));
            }
            else if (fileinfo.Extension.ToLower() == ".html" || fileinfo.Extension.ToLower() == ".htm")
            {
                ClassDefine.PreviewReleaseNote(fileinfo.FullName, "html", ClassDefine.GetMessage(70), ClassDefine.GetMessage(71), ClassDefine.GetMessage(72));
            }
            else
            {
                MessageBox.Show(ClassDefine.GetMessage(67) + Environment.NewLine + ClassDefine.GetMessage(68), ClassDefine.GetMessage(69), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
