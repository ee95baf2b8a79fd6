/*
 * Checks the program's start: a first start on a fresh copy of the data files, starts on a damaged
 * data folder, and a second instance on the same folder. Starts that exit run in a child process
 * through run_child, which returns the message texts shown. The second-instance test launches both
 * instances through start.sh and finds the second one's message window through xwininfo, because
 * it runs outside the test process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PrinterGuard.Tests
{
    public class StartTests
    {
        [Fact]
        public void first_start_writes_machine_id_and_lists_the_queue()
        {
            // With no folder given, ProgramRun copies the files of the bin data folder into a new
            // temporary folder.
            using (ProgramRun run = new ProgramRun())
            {
                byte[] machiva = File.ReadAllBytes(Path.Combine(run.data, "Machiva.dll"));
                byte[] pfvap = File.ReadAllBytes(Path.Combine(run.data, "PFvap.dll"));

                // The first start must leave '@' at offsets 800 and 10000 of Machiva.dll and the
                // value 150 at offset 1050 of PFvap.dll.
                Assert.Equal((byte)'@', machiva[800]);
                Assert.Equal((byte)'@', machiva[10000]);
                Assert.Equal(150, pfvap[1050]);
                Assert.Contains(ProgramRun.queue, run.ui(() => run.get<ComboBox>("printer_validation_combobox").Items.Cast<string>().ToArray()));
                Assert.Contains("Demo", run.ui(() => run.get<ComboBox>("subkeytype_combobox").Items.Cast<string>().ToArray()));
                // A normal first start shows no message box.
                Assert.Empty(run.messages);
            }
        }

        [Fact]
        public void missing_or_short_data_file_stops_the_start()
        {
            string missing = ProgramRun.new_data_home();
            File.Delete(Path.Combine(missing, "Printer Guard", "Pvalk.dll"));
            // A missing Pvalk.dll must stop the start with ERROR: 1250, and a Chavel.dll cut to
            // 100 bytes must stop it with ERROR: 1260.
            Assert.Contains("ERROR: 1250", ProgramRun.run_child(missing));

            string short_file = ProgramRun.new_data_home();
            File.WriteAllBytes(Path.Combine(short_file, "Printer Guard", "Chavel.dll"), new byte[100]);
            Assert.Contains("ERROR: 1260", ProgramRun.run_child(short_file));
        }

        [Fact]
        public void second_start_says_already_running()
        {
            // Unlike new_data_home, this neither creates the folder nor copies data files; the
            // first instance creates Machiva.dll there.
            string home = Path.Combine(Path.GetTempPath(), "pg-test-" + Guid.NewGuid().ToString("N"));
            string machiva = Path.Combine(home, "Printer Guard", "Machiva.dll");
            Process first = start_sh(home), second = null;
            try
            {
                // The '@' at 800 shows that the first instance has finished its start before the
                // second is launched.
                ProgramRun.wait_for(() => File.Exists(machiva) && File.ReadAllBytes(machiva)[800] == '@', 120);

                second = start_sh(home);
                // The second instance's message window is found by its title; no box is answered,
                // so the second instance keeps running.
                ProgramRun.wait_for(() => ProgramRun.output_of("xwininfo", "-root -tree").Contains("Application Running"), 120);
                Assert.False(second.HasExited);
            }
            finally
            {
                // Both processes are killed in finally, so none outlives a failing test.
                first.Kill();
                if (second != null)
                    second.Kill();
            }
        }

        private static Process start_sh(string data_home)
        {
            string root = ProgramRun.bin_dir;
            // Walks up from the test's bin folder until a folder holding start.sh is found.
            while (!File.Exists(Path.Combine(root, "start.sh")))
                root = Path.GetDirectoryName(root);

            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(root, "start.sh")) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["XDG_DATA_HOME"] = data_home;
            Process start = Process.Start(info);
            // Reading the redirected output in the background keeps the pipe drained while the
            // process runs.
            start.BeginOutputReadLine();
            return start;
        }
    }
}
