/*
 * Exercises the Validate Printer tab, index 1 of main_tabcontrol. Each test sets its comboboxes
 * and key box and clicks validate inside run.ui, then waits for the message recorded by
 * ProgramRun. Beyond the refused licences, it covers prompts for missing fields, a printer that is
 * already validated, a server that cannot be reached through a proxy, and a clock three days
 * behind. The last case runs in a child process under faketime.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace PrinterGuard.Tests
{
    // Validate Printer against the vendor stand-in, which refuses every licence
    public class ValidationTests
    {
        [Fact]
        public void demo_is_refused_and_a_validated_printer_is_not_validated_again()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Button validate = run.get<Button>("validate_button");
                run.ui(() =>
                {
                    run.get<TabControl>("main_tabcontrol").SelectedIndex = 1;
                    run.get<ComboBox>("printer_validation_combobox").SelectedItem = ProgramRun.queue;
                    run.get<ComboBox>("subkeytype_combobox").SelectedItem = "Demo";
                });
                // Choosing Demo must disable the key box, since a demo needs no key.
                Assert.False(run.ui(() => run.get<TextBox>("subkey_textbox").Enabled));

                run.ui(() => validate.PerformClick());
                // The server answers "exists" to the demo check, which the program reports with
                // this message.
                run.wait_for_message("Key previously validated and/or Demo already tested.");
                // The button text returns to "Validate" once the attempt has ended; only then is
                // Pvalk.dll checked, where byte 5000 must still be 0, as no record was written.
                ProgramRun.wait_for(() => run.ui(() => validate.Text) == "Validate");
                Assert.Equal(0, File.ReadAllBytes(Path.Combine(run.data, "Pvalk.dll"))[5000]);

                // After the queue is added at 5000 through add_printer, the same click must stop
                // at the already-validated message.
                run.add_printer(ProgramRun.queue, DateTime.Now.AddDays(30).ToString("M/d/yyyy"), 5000);
                run.ui(() => validate.PerformClick());
                run.wait_for_message("Printer already validated and available for scheduling.");
            }
        }

        [Fact]
        public void one_year_key_is_refused_and_missing_fields_are_asked_for()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Button validate = run.get<Button>("validate_button");
                run.ui(() => run.get<TabControl>("main_tabcontrol").SelectedIndex = 1);

                run.ui(() => validate.PerformClick());
                // A click with nothing selected must ask for printer and type first.
                run.wait_for_message("Please select printer and/or subscription type.");

                run.ui(() =>
                {
                    run.get<ComboBox>("printer_validation_combobox").SelectedItem = ProgramRun.queue;
                    run.get<ComboBox>("subkeytype_combobox").SelectedItem = "1 Year Subscription";
                    validate.PerformClick();
                });
                // With "1 Year Subscription" chosen, an empty key box is asked for.
                run.wait_for_message("Please enter Subscription Key.");

                run.ui(() =>
                {
                    run.get<TextBox>("subkey_textbox").Text = "PG-1234-TEST";
                    validate.PerformClick();
                });
                // The server answers "invalid" to the verifylicense request, and the program names
                // the key it refused.
                run.wait_for_message("Key: PG-1234-TEST is not valid.");
                ProgramRun.wait_for(() => run.ui(() => validate.Text) == "Validate");
            }
        }

        [Fact]
        public void unreachable_server_is_reported()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            try
            {
                using (ProgramRun run = new ProgramRun())
                {
                    Button validate = run.get<Button>("validate_button");
                    ComboBox type = run.get<ComboBox>("subkeytype_combobox");
                    run.ui(() =>
                    {
                        run.get<TabControl>("main_tabcontrol").SelectedIndex = 1;
                        run.get<ComboBox>("printer_validation_combobox").SelectedItem = ProgramRun.queue;
                        type.SelectedItem = "1 Year Subscription";
                        run.get<TextBox>("subkey_textbox").Text = "PG-1234-TEST";
                        validate.PerformClick();
                    });
                    run.wait_for_message("ERROR: 1330 Could not connect to server.");
                    // Waits for the first attempt to end and re-enable the button before the
                    // second click.
                    ProgramRun.wait_for(() => run.ui(() => validate.Enabled));

                    run.ui(() =>
                    {
                        type.SelectedItem = "Demo";
                        validate.PerformClick();
                    });
                    // The demo path reports the failed connection with its own wording and code,
                    // 1320.
                    run.wait_for_message("Error 1320 Could not connect to server.");
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void clock_behind_the_server_date_stops_the_start()
        {
            // faketime sets the child's clock three days back, while servervel.php answers the
            // real date, so the start must ask for the correct time.
            Assert.Contains("Please set correct system time", ProgramRun.run_child(ProgramRun.new_data_home(), "faketime -f -3d"));
        }
    }
}
