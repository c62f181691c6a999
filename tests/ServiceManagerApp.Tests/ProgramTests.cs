/*
 * Drives the tray program through its window lifecycle on a Desktop of its own, outside the shared
 * fixture. The window is hidden at start, shown from a tray menu item, hidden rather than disposed
 * on close, reopened by double-click, hidden by the button, and ended by Exit.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace ServiceManagerApp.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Window_hides_at_start_opens_from_the_tray_hides_on_close_and_exit_ends_it()
        {
            Desktop desktop = new Desktop();
            try
            {
                Assert.False(desktop.OnWindow(() => desktop.Form.Visible));
                desktop.Call("SvcManMenuItem3_Click", null, EventArgs.Empty);
                Assert.True(desktop.OnWindow(() => desktop.Form.Visible));
                desktop.OnWindow(() => desktop.Form.Close());
                Assert.False(desktop.OnWindow(() => desktop.Form.Visible));
                desktop.Call("SvcManNotifyIcon_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                desktop.Call("BtnHide_Click", null, EventArgs.Empty);
                Assert.False(desktop.OnWindow(() => desktop.Form.Visible || desktop.Form.IsDisposed));

                desktop.Exit();
                Assert.True(desktop.Ended);
            }
            finally
            {
                desktop.Dispose();
                // Kills any processes under the service names, so later tests start without them.
                RecordingServer.EndServices();
            }
        }
    }
}
