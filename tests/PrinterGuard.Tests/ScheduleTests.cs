/*
 * Drives the scheduler tab of PrinterGuard through ProgramRun and checks the message boxes it
 * records, the bytes it writes to its data files and the jobs in the print queue. Each test starts
 * from a data folder built by validated_home, so the queue is already listed for scheduling. The
 * helper schedule sets the printer and day and clicks in one UI-thread call. schedule_at wraps
 * that in a run of its own and closes it, so a later child process started with mode "tick" reads
 * the saved schedule. queue_jobs counts jobs through lpstat, before and after that tick.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PrinterGuard.Tests
{
    // Jobs behind the licence: each begins with a printer validated through the program's own add_printer
    public class ScheduleTests
    {
        [Fact]
        public void schedule_is_saved_shown_again_and_reset()
        {
            // validated_home has already run and closed one instance to add the queue; this second
            // instance starts on that folder, so the queue is listed in the schedule combobox.
            using (ProgramRun run = new ProgramRun(ProgramRun.validated_home(ProgramRun.queue)))
            {
                // Only the field references are read here, by reflection; their properties are
                // read or set inside run.ui on the UI thread.
                ComboBox printers = run.get<ComboBox>("schedule_printer_combobox");
                ComboBox days = run.get<ComboBox>("day_combobox");

                // With neither printer nor day selected, the click must stop at the prompt and
                // save nothing.
                run.ui(() => run.get<Button>("schedule_button").PerformClick());
                run.wait_for_message("Please select printer and/or day.");

                schedule(run, ProgramRun.queue, "Monday");
                run.wait_for_message("The printer has been scheduled for Monday at 00:00");
                // Chavel.dll is read as ASCII; for "InkjetPDF" the substring of length 9 + 2 = 11
                // from offset 10000 must read "@InkjetPDF$", and the 8 characters from 10300 must
                // read "@Monday$".
                string chavel = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(run.data, "Chavel.dll")));
                Assert.Equal("@" + ProgramRun.queue + "$", chavel.Substring(10000, ProgramRun.queue.Length + 2));
                Assert.Equal("@Monday$", chavel.Substring(10300, 8));

                run.ui(() =>
                {
                    // Clearing the selection first makes the next assignment a real index change,
                    // so the combobox raises its selection event again and the form shows the
                    // saved day.
                    printers.SelectedIndex = -1;
                    printers.SelectedItem = ProgramRun.queue;
                });
                Assert.Equal("Monday", run.ui(() => days.Text));

                // "Reset" is picked like a day, and the click cancels the printer's schedule.
                schedule(run, ProgramRun.queue, "Reset");
                run.wait_for_message("The scheduling has been cancelled.");
            }
        }

        [Fact]
        public void due_schedule_prints_the_test_page_and_another_day_prints_nothing()
        {
            string home = ProgramRun.validated_home(ProgramRun.queue);
            // A run takes seconds, so the hour and minute taken in now must stay current until the
            // tick; past second 40 this sleeps into the next minute, e.g. at second 45 for 61 - 45
            // = 16 s, waking at second 1.
            if (DateTime.Now.Second > 40)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            DateTime now = DateTime.Now;

            int jobs = queue_jobs("all");
            // Scheduling for tomorrow at the current time must add no job, so the count over all
            // jobs stays the same after one tick.
            schedule_at(home, now.AddDays(1).DayOfWeek.ToString(), now);
            ProgramRun.run_child(home, "", "tick");
            Assert.Equal(jobs, queue_jobs("all"));

            int completed = queue_jobs("completed");
            // Scheduling for today at the current time must print; the completed count may grow
            // only once the queue has finished the job, hence the wait of up to 60 s.
            schedule_at(home, now.DayOfWeek.ToString(), now);
            ProgramRun.run_child(home, "", "tick");
            ProgramRun.wait_for(() => queue_jobs("completed") > completed, 60);
        }

        [Fact]
        public void expired_printer_and_its_schedule_are_removed_at_start()
        {
            // validated_home places "InkjetPDF" at 5000 and "Other" at 7000.
            string home = ProgramRun.validated_home(ProgramRun.queue, "Other");
            using (ProgramRun run = new ProgramRun(home))
            {
                schedule(run, ProgramRun.queue, "Monday");
                // Adding the queue again at 5000 with the date 1/1/2020 replaces its record with
                // an expired one.
                run.add_printer(ProgramRun.queue, "1/1/2020", 5000);
            }

            using (ProgramRun run = new ProgramRun(home))
            {
                // On the next start the queue must be reported expired and dropped from the list,
                // and neither its record at 5000 in Pvalk.dll nor its schedule at 10000 in
                // Chavel.dll may still begin with '@'.
                run.wait_for_message("License key of " + ProgramRun.queue + " has expired.");
                Assert.Equal(new[] { "Other" }, run.ui(() => run.get<ComboBox>("schedule_printer_combobox").Items.Cast<string>().ToArray()));
                Assert.NotEqual((byte)'@', File.ReadAllBytes(Path.Combine(run.data, "Pvalk.dll"))[5000]);
                Assert.NotEqual((byte)'@', File.ReadAllBytes(Path.Combine(run.data, "Chavel.dll"))[10000]);
            }
        }

        [Fact]
        public void three_validated_printers_disable_validation()
        {
            // Three printers are validated at 5000, 7000 and 9000; the checks are made on the
            // validation tab, index 1.
            using (ProgramRun run = new ProgramRun(ProgramRun.validated_home(ProgramRun.queue, "Second", "Third")))
            {
                run.ui(() => run.get<TabControl>("main_tabcontrol").SelectedIndex = 1);
                Assert.False(run.ui(() => run.get<Button>("validate_button").Enabled));
                Assert.True(run.ui(() => run.get<Label>("label_max_printers").Visible));
            }
        }

        // The designer fixes the time at 00:00; a due schedule needs the current hour and minute
        private static void schedule_at(string home, string day, DateTime time)
        {
            using (ProgramRun run = new ProgramRun(home))
            {
                run.ui(() =>
                {
                    // Both boxes take two-digit text, e.g. 9:05 becomes "09" and "05".
                    run.get<TextBox>("hrs_textbox").Text = time.Hour.ToString("00");
                    run.get<TextBox>("mins_textbox").Text = time.Minute.ToString("00");
                });
                schedule(run, ProgramRun.queue, day);
                run.wait_for_message("The printer has been scheduled for " + day);
            }
        }

        private static void schedule(ProgramRun run, string printer, string day)
        {
            // Selecting and clicking in a single invoke means the click sees both selections.
            run.ui(() =>
            {
                run.get<ComboBox>("schedule_printer_combobox").SelectedItem = printer;
                run.get<ComboBox>("day_combobox").SelectedItem = day;
                run.get<Button>("schedule_button").PerformClick();
            });
        }

        private static int queue_jobs(string which)
        {
            // lpstat prints one line per job in the chosen state; empty lines are dropped, so an
            // empty queue counts 0.
            return ProgramRun.output_of("lpstat", "-W " + which + " -o " + ProgramRun.queue).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
