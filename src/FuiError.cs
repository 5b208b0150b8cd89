using System;
using System.Windows.Forms;

namespace IUploader
{
    /// <summary>
    /// Shown modally by Main.ProcessWorker when an update program cannot be started. The row
    /// is left NG and the next row runs once this is closed.
    /// </summary>
    public partial class FuiError : Form
    {
        public FuiError()
        {
            InitializeComponent();
        }
    }
}
