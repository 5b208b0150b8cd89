/*
 * Shows a borderless caution dialog with a single OK button that closes it and returns OK.
 */
using System;
using System.Windows.Forms;

namespace IUploader
{
    public partial class MessageForm : Form
    {
        public MessageForm()
        {
            InitializeComponent();
            // The constructor overwrites both label texts, using Environment.NewLine for the line
            // breaks.
            WarningTitleLabel.Text = "CAUTION:";
            WarningMessageLabel.Text = "To Update Network Equipment, only one MFD shall exist in the network."
                + Environment.NewLine
                + Environment.NewLine
                + "Make sure that all other MFDs are turned off.";
        }
    }
}
