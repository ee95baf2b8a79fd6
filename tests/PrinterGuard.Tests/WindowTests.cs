using System;
using System.Threading;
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
                // What the program did on minimizing: Mono, recreating the window for ShowInTaskbar,
                // may report it Normal again afterwards and so hide the icon
                bool in_tray = false;
                int resizes = 0;
                run.ui(() =>
                {
                    run.form.Resize += (sender, e) =>
                    {
                        resizes++;
                        in_tray |= tray.Visible && !run.form.ShowInTaskbar;
                    };
                    run.form.WindowState = FormWindowState.Minimized;
                });
                ProgramRun.wait_for(() => in_tray, 10);
                // Restore as a user would, once the window manager's answers to the minimize are in
                for (int seen = -1; seen != resizes; Thread.Sleep(1000))
                    seen = resizes;

                run.ui(() => run.get<ToolStripMenuItem>("printerGuardToolStripMenuItem").PerformClick());
                Assert.Equal(FormWindowState.Normal, run.ui(() => run.form.WindowState));
                Assert.False(run.ui(() => tray.Visible));
                Assert.True(run.ui(() => run.form.ShowInTaskbar));

                run.exit_answer = DialogResult.No;
                run.ui(() => run.get<ToolStripMenuItem>("exitToolStripMenuItem").PerformClick());
                run.wait_for_message("Do you still want to exit?");
                Assert.True(run.ui(() => run.form.Visible));
            }
        }
    }
}
