// Test helper: runs PrinterGuard's own entry point (Program.Main -> PGMainForm) on a UI thread of
// the test process, on a data folder of the test's own (XDG_DATA_HOME), answers every message box
// it shows and records its text. Main does the same in a child process, for the paths that exit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrinterGuard.Tests
{
    public sealed class ProgramRun : IDisposable
    {
        public const string queue = "InkjetPDF";
        public static readonly string bin_dir = Path.GetDirectoryName(typeof(ProgramRun).Assembly.Location);
        public static readonly string exe = Path.Combine(bin_dir, "PrinterGuard.exe");

        public readonly string data_home;
        public readonly string data;
        public PGMainForm form;
        public DialogResult exit_answer = DialogResult.Yes;

        private readonly List<string> message_list = new List<string>();
        private readonly Thread ui_thread;
        // Mono recreates the form's window when ShowInTaskbar changes (minimize, restore): calls go
        // through a control of the same UI thread whose window stays
        private readonly Control invoker;
        private volatile bool running = true;

        // The test host reads its own config file: apply the program's connection limit (src/App.config)
        static ProgramRun()
        {
            XElement limit = XDocument.Load(exe + ".config").Descendants("add").First(e => e.Attribute("maxconnection") != null);
            ServicePointManager.DefaultConnectionLimit = int.Parse(limit.Attribute("maxconnection").Value);
        }

        public ProgramRun(string data_home = null)
        {
            this.data_home = data_home ?? new_data_home();
            data = Path.Combine(this.data_home, "Printer Guard");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.data_home);

            // A form of an earlier run may still be listed while it closes: take only a new one
            Form[] earlier = Application.OpenForms.Cast<Form>().ToArray();
            Thread watcher = new Thread(() => watch_message_boxes(answer_message, () => running)) { IsBackground = true };
            watcher.Start();

            ui_thread = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe)) { IsBackground = true };
            ui_thread.SetApartmentState(ApartmentState.STA);
            ui_thread.Start();

            form = wait_for(() => Application.OpenForms.OfType<PGMainForm>().FirstOrDefault(f => !earlier.Contains(f)));
            wait_for(() => get<System.Windows.Forms.Timer>("print_scheduler_timer").Enabled);
            invoker = (Control)form.Invoke((Func<Control>)(() =>
            {
                Control c = new Control();
                c.CreateControl();
                return c;
            }));
        }

        public string[] messages
        {
            get { lock (message_list) return message_list.ToArray(); }
        }

        public string wait_for_message(string part)
        {
            try
            {
                return wait_for(() => messages.FirstOrDefault(m => m.Contains(part)));
            }
            catch (TimeoutException)
            {
                throw new TimeoutException("no message \"" + part + "\" among: " + string.Join(" | ", messages));
            }
        }

        public T get<T>(string field)
        {
            return (T)typeof(PGMainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public object call(string method, params object[] args)
        {
            MethodInfo m = typeof(PGMainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return invoker.Invoke((Func<object>)(() => m.Invoke(form, args)));
        }

        public T ui<T>(Func<T> f)
        {
            return (T)invoker.Invoke(f);
        }

        public void ui(Action a)
        {
            invoker.Invoke(a);
        }

        // Validated printer, behind the licence check, through the program's own add_printer
        public void add_printer(string printer, string expiry, int loc)
        {
            ui(() => form.add_printer(printer, "pvsn", expiry, "0000", loc));
            wait_for_message("Printer has been added to scheduler.");
        }

        // A data folder with printers validated through add_printer (at 5000, 7000, 9000); the program
        // lists them from its next start on
        public static string validated_home(params string[] printers)
        {
            string home = new_data_home();
            using (ProgramRun run = new ProgramRun(home))
            {
                for (int i = 0; i < printers.Length; i++)
                    run.add_printer(printers[i], DateTime.Now.AddDays(30).ToString("M/d/yyyy"), 5000 + 2000 * i);
            }
            return home;
        }

        public void Dispose()
        {
            exit_answer = DialogResult.Yes;
            invoker.BeginInvoke((Action)(() => form.Close()));
            ui_thread.Join(20000);
            running = false;
        }

        private DialogResult answer_message(string caption, string text)
        {
            lock (message_list) message_list.Add(text);
            return caption == "Exit" ? exit_answer : DialogResult.OK;
        }

        public static string new_data_home()
        {
            string home = Path.Combine(Path.GetTempPath(), "pg-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Printer Guard"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin_dir, "data")))
                File.Copy(file, Path.Combine(home, "Printer Guard", Path.GetFileName(file)));
            return home;
        }

        public static T wait_for<T>(Func<T> f, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                try
                {
                    T v = f();
                    if (v != null && !v.Equals(default(T)))
                        return v;
                }
                catch (Exception)
                {
                    if (DateTime.Now > end)
                        throw;
                }
                if (DateTime.Now > end)
                    throw new TimeoutException("waited " + seconds + " s");
                Thread.Sleep(100);
            }
        }

        // Mono shows a MessageBox as a modal Form whose text is in the field msgbox_text
        private static void watch_message_boxes(Func<string, string, DialogResult> answer, Func<bool> go_on)
        {
            HashSet<Form> seen = new HashSet<Form>();
            while (go_on())
            {
                Form[] forms;
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }

                foreach (Form box in forms.Where(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && !seen.Contains(f)))
                {
                    seen.Add(box);
                    string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    DialogResult result = answer(box.Text, text);
                    box.BeginInvoke((Action)(() => box.DialogResult = result));
                }
                Thread.Sleep(100);
            }
        }

        // Runs the program in a child process (mono PrinterGuard.Tests.exe [mode], behind an optional wrapper such as
        // faketime) and returns the messages it showed before it exited. There the program's exe path
        // (Application.ExecutablePath) is this folder, next to the test image.
        public static string run_child(string data_home, string wrapper = "", string mode = "")
        {
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/env", wrapper + " mono \"" + typeof(ProgramRun).Assembly.Location + "\" " + mode)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables["XDG_DATA_HOME"] = data_home;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (Process child = Process.Start(info))
            {
                Task<string> output = child.StandardOutput.ReadToEndAsync();
                if (!child.WaitForExit(60000))
                {
                    child.Kill();
                    return "still running";
                }
                return output.Result;
            }
        }

        public static string output_of(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
                return process.StandardOutput.ReadToEnd();
        }

        public static void Main(string[] args)
        {
            // Mode "tick": one tick of the print scheduler after the start, then exit
            if (args.Length > 0 && args[0] == "tick")
            {
                new ProgramRun(Environment.GetEnvironmentVariable("XDG_DATA_HOME")).call("print_scheduler_timer_Tick", null, EventArgs.Empty);
                Environment.Exit(0);
            }

            Thread watcher = new Thread(() => watch_message_boxes((caption, text) =>
            {
                Console.WriteLine(text);
                Console.Out.Flush();
                return DialogResult.OK;
            }, () => true)) { IsBackground = true };
            watcher.Start();
            AppDomain.CurrentDomain.ExecuteAssembly(exe);
        }
    }
}
