/*
 * Runs the application's message loop around a new MainMain form.
 */
using System;
using System.Windows.Forms;

namespace IUploader
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainMain());
        }
    }
}
