using System;
using System.Windows.Forms;
using Xunit;

namespace PrinterGuard.Tests
{
    public class WindowTests
    {
        [Fact]
        public void minimizing_goes_to_the_tray_whose_menu_restores_and_asks_before_exit()
        {
            using (ProgramRun run = new ProgramRun())
            {
                NotifyIcon tray = run.get<NotifyIcon>("tray_notifyicon");
                run.ui(() => run.form.WindowState = FormWindowState.Minimized);
                ProgramRun.wait_for(() => run.ui(() => tray.Visible && !run.form.ShowInTaskbar), 10);

                run.ui(() => run.get<ToolStripMenuItem>("printerGuardToolStripMenuItem").PerformClick());
                Assert.Equal(FormWindowState.Normal, run.ui(() => run.form.WindowState));
                Assert.False(run.ui(() => tray.Visible));

                run.exit_answer = DialogResult.No;
                run.ui(() => run.get<ToolStripMenuItem>("exitToolStripMenuItem").PerformClick());
                run.wait_for_message("Do you still want to exit?");
                Assert.True(run.ui(() => run.form.Visible));
            }
        }
    }
}
