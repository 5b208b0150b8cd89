using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IUploader.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// Mono reads the screen's size once a process, so each size gets its own Xvfb and a child
        /// process, this assembly's LayoutProbe, that builds Main there.
        /// </summary>
        [Theory]
        [InlineData(71, 1600, 600, "{X=0,Y=0,Width=800,Height=600} {Width=800, Height=490} {X=800,Y=0,Width=800,Height=600}")]
        [InlineData(72, 1024, 768, "{X=0,Y=0,Width=1024,Height=768} {Width=1024, Height=633} none")]
        public void LayoutFollowsTheScreenAndADualPanelIsHalved(int display, int width, int height, string bounds)
        {
            using (var work = new WorkFolder())
            {
                work.List();
                var xvfb = Process.Start("Xvfb", ":" + display + " -screen 0 " + width + "x" + height + "x24 -nolisten tcp");
                try
                {
                    Ui.Until(() => File.Exists("/tmp/.X11-unix/X" + display));
                    var probe = new ProcessStartInfo("mono", typeof(LayoutProbe).Assembly.Location)
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        WorkingDirectory = work.Dir,
                    };
                    probe.EnvironmentVariables["DISPLAY"] = ":" + display;
                    using (var child = Process.Start(probe))
                    {
                        var output = child.StandardOutput.ReadToEnd();
                        Assert.True(child.WaitForExit(60000));
                        Assert.Equal(bounds, output.Trim());
                    }
                }
                finally
                {
                    xvfb.Kill();
                    xvfb.WaitForExit();
                }
            }
        }
    }

    /// <summary>
    /// Run by LayoutTests in a child process: builds Main and prints the bounds of the window,
    /// its grid and the SpanOnlyForm beside it.
    /// </summary>
    public static class LayoutProbe
    {
        [STAThread]
        public static void Main()
        {
            var main = new IUploader.Main();
            var span = Application.OpenForms.OfType<SpanOnlyForm>().FirstOrDefault();
            Console.WriteLine(main.Bounds + " " + Ui.Find<DataGrid>(main, "dataGrid1").Size + " " + (span == null ? "none" : span.Bounds.ToString()));
            Environment.Exit(0);
        }
    }
}
