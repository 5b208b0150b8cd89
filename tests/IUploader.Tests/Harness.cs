using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IUploader.Tests
{
    /// <summary>
    /// A working folder as the program finds it: the controller and DHCP stand-ins, applist.txt,
    /// update scripts and the stand-ins' log, with the stand-ins' settings in the environment.
    /// The folder is the process's current directory, so the tests run one at a time.
    /// </summary>
    internal sealed class WorkFolder : IDisposable
    {
        public readonly string Dir;
        public readonly string Log;

        public WorkFolder(string osNumber = null, int controllerExit = 0, string ownProduct = null)
        {
            MainThread.Ensure();
            Dir = Path.Combine(Path.GetTempPath(), "iuploader-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            foreach (var exe in new[] { "DllController.exe", "sDHCPServer.exe" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), Path.Combine(Dir, exe));
            }
            Log = Path.Combine(Dir, "stub.log");
            Environment.SetEnvironmentVariable("STUB_LOG", Log);
            Environment.SetEnvironmentVariable("STUB_OSPG_NUMBER", osNumber);
            Environment.SetEnvironmentVariable("STUB_CONTROLLER_EXIT", controllerExit.ToString());
            Environment.SetEnvironmentVariable("STUB_OWN_PRODUCT", ownProduct);
            Environment.CurrentDirectory = Dir;
        }

        /// <summary>
        /// The 13 lines of one entry, in the order that Main reads them.
        /// </summary>
        public static string[] Entry(string name, string path, string sec = "10", string wait = "0",
            short branch = 0, string update = "_checked", string uniqueID = "0000000000000000")
        {
            return new[] { branch.ToString(), update, name, "nick", "Program", "1.00", "1.01", "resultNull", sec, wait, path, "", uniqueID };
        }

        public string List(params string[][] entries)
        {
            var file = Path.Combine(Dir, "applist.txt");
            File.WriteAllLines(file, new[] { entries.Length.ToString() }.Concat(entries.SelectMany(e => e)));
            return file;
        }

        /// <summary>
        /// An update program: a shell script in its own subfolder.
        /// </summary>
        public string Script(string folder, string name, string body)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Dir, folder)).FullName;
            var file = Path.Combine(dir, name);
            File.WriteAllText(file, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", "+x " + file).WaitForExit();
            return file;
        }

        public string[] StubLines()
        {
            return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    internal static class Ui
    {
        public static T Until<T>(Func<T> probe, int seconds = 30) where T : class
        {
            var watch = Stopwatch.StartNew();
            T found;
            while ((found = probe()) == null)
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting");
                Thread.Sleep(100);
            }
            return found;
        }

        public static void Until(Func<bool> condition, int seconds = 30)
        {
            Until(() => condition() ? "" : null, seconds);
        }

        public static T Open<T>() where T : Form
        {
            try
            {
                return Application.OpenForms.OfType<T>().FirstOrDefault();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Presses the only button of a dialog such as MessageForm or FuiError.
        /// </summary>
        public static void PressButton(Form form)
        {
            form.Invoke((Action)(() => form.Controls.OfType<Button>().Single().PerformClick()));
        }

        /// <summary>
        /// Starts the program as Program.Main does, on the thread that plays the main thread;
        /// the event is set when Application.Run returns.
        /// </summary>
        public static ManualResetEvent Start()
        {
            var ended = new ManualResetEvent(false);
            MainThread.Work.Add(() =>
            {
                Application.Run(new MainMain());
                ended.Set();
            });
            return ended;
        }

        public static void CloseAll(ManualResetEvent ended)
        {
            var main = Open<Main>();
            main.Invoke((Action)main.Close);
            Application.Exit();
            Assert.True(ended.WaitOne(30000));
        }
    }

    /// <summary>
    /// Mono sends a quit from a thread without a message loop, such as MainMain's controller
    /// thread calling Application.Exit, to the thread that first used Windows Forms. As in the
    /// program that is the main thread, so one thread lives through all the tests and is the
    /// first to use Windows Forms; WorkFolder starts it.
    /// </summary>
    internal static class MainThread
    {
        public static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new System.Collections.Concurrent.BlockingCollection<Action>();

        static MainThread()
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                using (var first = new Form())
                {
                    first.CreateControl();
                }
                ready.Set();
                foreach (var work in Work.GetConsumingEnumerable())
                {
                    work();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static void Ensure()
        {
        }
    }

    /// <summary>
    /// The update window, built and shown modally on its own thread as MainMain does.
    /// </summary>
    internal sealed class MainRun : IDisposable
    {
        public Main Form;
        public string TimeLeftAtStart;
        private readonly Thread thread;

        public MainRun()
        {
            var created = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                Form = new Main();
                TimeLeftAtStart = Ui.Find<Label>(Form, "TimeLeft").Text;
                created.Set();
                Form.ShowDialog();
            });
            thread.Start();
            Assert.True(created.WaitOne(30000));
            Ui.Until(() => Form.IsHandleCreated);
        }

        public T On<T>(Func<Main, T> read)
        {
            return (T)Form.Invoke((Func<T>)(() => read(Form)));
        }

        public int Rows
        {
            get { return On(m => ((System.Data.DataSet)Ui.Find<DataGrid>(m, "dataGrid1").DataSource).Tables[0].Rows.Count); }
        }

        /// <summary>
        /// A cell by display column: 0 Update, 1 Product name, 6 Result, 7 [sec].
        /// </summary>
        public string Cell(int row, int column)
        {
            return On(m => Ui.Find<DataGrid>(m, "dataGrid1")[row, column].ToString());
        }

        public void WaitForRebootPanel(int seconds = 60)
        {
            Ui.Until(() => On(m => Ui.Find<Panel>(m, "pnlReboot").Visible), seconds);
        }

        public void PressRebootOk()
        {
            On(m => { Ui.Find<Button>(m, "btnReboot").PerformClick(); return 0; });
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                Form.Invoke((Action)Form.Close);
            }
            Assert.True(thread.Join(30000));
        }
    }
}
