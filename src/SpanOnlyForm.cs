using System;
using System.Windows.Forms;

namespace IUploader
{
    /// <summary>
    /// Shown by Main.InitializeGUI on a dual panel: it covers the half of the primary screen
    /// that the halved update window leaves free.
    /// </summary>
    public partial class SpanOnlyForm : Form
    {
        public SpanOnlyForm()
        {
            InitializeComponent();
            var bounds = Screen.PrimaryScreen.Bounds;
            this.Bounds = new System.Drawing.Rectangle(bounds.Width / 2, 0, bounds.Width - bounds.Width / 2, bounds.Height);
        }
    }
}
