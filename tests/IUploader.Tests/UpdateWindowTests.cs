/*
 * Drives the update window through MainRun against applist.txt files built by WorkFolder and
 * scripts that write to the shared log. The tests cover how the list is read and each row's order,
 * folder and result. They also cover the wait column, the minimising around Beforeupdate.bat,
 * device polling and what the reboot panel's OK does. Final results are read only after the reboot
 * panel shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace IUploader.Tests
{
    public class UpdateWindowTests
    {
        [Fact]
        public void ListLoadsCheckedEntriesDeletesFileAndSumsSeconds()
        {
            using (var work = new WorkFolder())
            {
                var ok = work.Script("a", "ok.sh", "exit 0");
                var list = work.List(
                    WorkFolder.Entry("Radar", ok, sec: "120"),
                    WorkFolder.Entry("Sonar", ok, sec: "30", update: "_unchecked"),
                    WorkFolder.Entry("Sounder", ok, sec: "abc"),
                    WorkFolder.Entry("Plotter", ok, sec: "45"));
                using (var run = new MainRun())
                {
                    // Main deletes applist.txt after reading it, so the file is gone by the time
                    // MainRun returns.
                    Assert.False(File.Exists(list));
                    Assert.Equal(3, run.Rows);
                    // Sonar's _unchecked flag keeps it out of the grid, leaving the three checked
                    // rows in file order.
                    Assert.Equal(new[] { "Radar", "Sounder", "Plotter" }, Enumerable.Range(0, 3).Select(r => run.Cell(r, 1)));
                    // The time left is 120 + 45 = 165, because Sounder's seconds "abc" add nothing
                    // although its row is kept; the progress bar maximum is the same sum.
                    Assert.Equal("165", run.TimeLeftAtStart);
                    Assert.Equal(165, run.On(m => Ui.Find<ProgressBar>(m, "progressBar1").Maximum));
                    run.WaitForRebootPanel();
                }
            }
        }

        [Fact]
        public void RowsRunInOrderInTheirFolderAndUnstartableProgramIsNg()
        {
            using (var work = new WorkFolder())
            {
                var ok = work.Script("a", "ok.sh", "echo \"ok $(pwd)\" >> \"$STUB_LOG\"; exit 0");
                var ng = work.Script("b", "ng.sh", "echo \"ng $(pwd)\" >> \"$STUB_LOG\"; exit 3");
                work.List(
                    WorkFolder.Entry("A", ok, sec: "10"),
                    WorkFolder.Entry("B", ng, sec: "20"),
                    WorkFolder.Entry("C", Path.Combine(work.Dir, "none", "missing.sh"), sec: "30"));
                using (var run = new MainRun())
                {
                    var error = Ui.Until(() => Ui.Open<FuiError>());
                    // When the error shows, the log holds only A and B, each having written its
                    // working directory, which is the script's own folder; C's missing file is
                    // what raised the FuiError.
                    Assert.Equal(new[] { "ok " + Path.Combine(work.Dir, "a"), "ng " + Path.Combine(work.Dir, "b") }, work.StubLines());
                    Ui.PressButton(error);
                    run.WaitForRebootPanel();
                    // B's exit code 3 gives resultNG, as does C's program that could not start,
                    // and the run carries on to the reboot panel once the dialog closes.
                    Assert.Equal(new[] { "resultOK", "resultNG", "resultNG" }, Enumerable.Range(0, 3).Select(r => run.Cell(r, 6)));
                    Assert.Equal("0", run.On(m => Ui.Find<Label>(m, "TimeLeft").Text));
                    // Progress reaches 10 + 20 + 30 = 60 whatever each row's result, and the time
                    // left ends at 0.
                    Assert.Equal(60, run.On(m => Ui.Find<ProgressBar>(m, "progressBar1").Value));
                }
            }
        }

        [Fact]
        public void WaitColumnPausesBeforeTheNextRow()
        {
            using (var work = new WorkFolder())
            {
                var stamp = "date +%s.%N >> \"$STUB_LOG\"";
                work.List(
                    WorkFolder.Entry("A", work.Script("a", "a.sh", stamp), wait: "2"),
                    WorkFolder.Entry("B", work.Script("b", "b.sh", stamp)));
                using (var run = new MainRun())
                {
                    run.WaitForRebootPanel();
                    var times = work.StubLines().Take(2).Select(double.Parse).ToArray();
                    // Each script logs its start time in seconds, and with A's wait of 2 the test
                    // expects the gap before B to fall between 3 and 5 seconds.
                    Assert.InRange(times[1] - times[0], 3.0, 5.0);
                }
            }
        }

        [Fact]
        public void BeforeupdateBatRunsWithTheWindowMinimised()
        {
            using (var work = new WorkFolder())
            {
                work.List(WorkFolder.Entry("Prepare", work.Script("a", "Beforeupdate.bat", "sleep 3")));
                using (var run = new MainRun())
                {
                    // While the script named Beforeupdate.bat sleeps, the window is minimised, and
                    // it is back to Normal once the rows are done.
                    Ui.Until(() => run.On(m => m.WindowState) == FormWindowState.Minimized);
                    run.WaitForRebootPanel();
                    Assert.Equal(FormWindowState.Normal, run.On(m => m.WindowState));
                }
            }
        }

        /// <summary>
        /// The second row starts when the window exists, so the worker thread must change its
        /// state through the window's own thread.
        /// </summary>
        [Fact]
        public void WindowStateChangesOnlyOnTheWindowThread()
        {
            using (var work = new WorkFolder())
            {
                work.List(
                    WorkFolder.Entry("A", work.Script("a", "ok.sh", "exit 0")),
                    WorkFolder.Entry("Prepare", work.Script("b", "Beforeupdate.bat", "sleep 1")));
                // With this set, touching a control from a thread other than its own throws, so a
                // state change made directly by the worker would not pass unnoticed; finally
                // restores the default for later tests.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    using (var run = new MainRun())
                    {
                        run.WaitForRebootPanel();
                        Assert.Null(Ui.Open<FuiError>());
                        Assert.Equal(new[] { "resultOK", "resultOK" }, Enumerable.Range(0, 2).Select(r => run.Cell(r, 6)));
                        Assert.Equal(FormWindowState.Normal, run.On(m => m.WindowState));
                    }
                }
                finally
                {
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
        }

        [Fact]
        public void DeviceIsReinitialisedAndOnlyNavNetMfdRowsArePolled()
        {
            using (var work = new WorkFolder())
            {
                var ok = work.Script("a", "ok.sh", "echo updated >> \"$STUB_LOG\"");
                work.List(
                    WorkFolder.Entry("NavNet3D MFD12", ok, uniqueID: "0A1B2C3D4E5F6071"),
                    WorkFolder.Entry("Sounder", ok, uniqueID: "1111111111111111"));
                using (var run = new MainRun())
                {
                    run.WaitForRebootPanel(60);
                    var lines = work.StubLines();
                    Assert.Equal(new[] { "updated", "updated" }, lines.Take(2));
                    // After both updates the device is reinitialised: the third log line is
                    // InitialNN3Dlls with MF and six digits, then a dotted four-part address.
                    Assert.Matches(new Regex(@"^InitialNN3Dlls MF\d{6} \d+\.\d+\.\d+\.\d+$"), lines[2]);
                    // Only the NavNet3D MFD12 row is polled, its uniqueID 0A1B2C3D4E5F6071 passed
                    // as eight byte pairs; the Sounder row is never asked.
                    Assert.Equal(new[] { "GetConetctProductInfo 0A 1B 2C 3D 4E 5F 60 71" }, lines.Where(l => l.StartsWith("GetConetctProductInfo")));
                }
            }
        }

        /// <summary>
        /// Branch 1 ends with a reboot and branch 0 with ShutdownDll 1, while own product TZT9 just
        /// closes the window without either call.
        /// </summary>
        [Theory]
        [InlineData((short)1, null, "RebootSystem")]
        [InlineData((short)0, null, "ShutdownDll 1")]
        [InlineData((short)1, "TZT9", null)]
        public void RebootPanelOkClosesFirewallThenRebootsShutsDownOrExits(short branch, string ownProduct, string deviceCall)
        {
            using (var work = new WorkFolder(ownProduct: ownProduct))
            {
                work.List(WorkFolder.Entry("Radar", work.Script("a", "ok.sh", "exit 0"), branch: branch));
                using (var run = new MainRun())
                {
                    run.WaitForRebootPanel();
                    run.PressRebootOk();
                    var lines = work.StubLines().ToList();
                    var deletes = lines.Where(l => l.StartsWith("netsh advfirewall firewall delete rule name=")).ToList();
                    // OK deletes 80 distinct firewall rules, IUploaderE(UDP-In) among them.
                    Assert.Equal(80, deletes.Distinct().Count());
                    Assert.Contains("netsh advfirewall firewall delete rule name=IUploaderE(UDP-In)", deletes);
                    if (deviceCall == null)
                    {
                        Assert.True(run.Form.IsDisposed);
                        Assert.DoesNotContain(lines, l => l.StartsWith("RebootSystem") || l.StartsWith("ShutdownDll"));
                    }
                    else
                    {
                        Assert.Equal(new[] { "SleepSystem", deviceCall }, lines.Skip(lines.Count - 2));
                        // SleepSystem and the device call are the last two log lines, and every
                        // rule deletion comes before SleepSystem.
                        Assert.True(deletes.All(l => lines.IndexOf(l) < lines.IndexOf("SleepSystem")));
                    }
                }
            }
        }
    }
}
