/*
 * Reads a list of update entries from applist.txt into a data table shown in a grid. A background
 * thread runs each checked entry's program in turn, waits for it to exit, and hands the row index
 * and exit code to the UI timer through the shared fields UpdateRowIndex, UpdateResult and
 * UpdateFixed. The watchTest timer draws each result, counts down the remaining seconds and fills
 * the progress bar; once _AllTestFixed is set it shows the reboot panel. The reboot button removes
 * firewall rules, kills shell processes and then sleeps, reboots, shuts down or exits, depending
 * on the own product type reported by DllAccess.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using DllController;

namespace IUploader
{
    /// <summary>
    /// Main の概要の説明です。
    /// </summary>
    public class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values of the Update column. An entry is added to the grid only when its update line
        /// equals UPDATE_YES, and the launcher and the time total compare against it again. Because
        /// DataGridImageTextBoxColumn draws the resource image named by the cell text, these
        /// strings also act as image resource names.
        /// </summary>
        private const string UPDATE_YES = "_checked";
        private const string UPDATE_NO = "_unchecked";
        /// <summary>
        /// Written into the Result cell by watchTest_Tick from UpdateResult. Like the update
        /// values, they are the names of the image resources that the Result column draws.
        /// </summary>
        private const string RESULT_OK = "resultOK";
        private const string RESULT_NG = "resultNG";
        private const string RESULT_NULL = "resultNull";
        /// <summary>
        /// Process names used by btnReboot_Click; which one is killed depends on the own product
        /// type found there.
        /// </summary>
        protected const string ralsabex_process_nn3shell = "NN3Shell.exe";
        protected const string ralsabex_process_farshell = "FARShell.exe";
        /// <summary>
        /// Number of added entries whose first line (Branch) is non-zero. A value above zero makes
        /// type 0 reboot rather than shut down, and makes types 2 to 5 exit the application instead
        /// of rebooting.
        /// </summary>
        private short _IsMyUpdate = 0;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label TimeLeft;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label EndMessage;
        /// <summary>
        /// Enabled at the end of the constructor and ticking on the UI thread. The reboot button
        /// acts only after this timer has been switched off, which happens once all work is done.
        /// </summary>
        private System.Windows.Forms.Timer watchTest;

        /// <summary>
        /// Runs _ExecuteExtProcess. It is created as a plain Thread, so it stays a foreground
        /// thread while it loops.
        /// </summary>
        private System.Threading.Thread launcherThread = null;

        /// <summary>
        /// Set false just before launcherThread starts and true as the last step of
        /// _ExecuteExtProcess. watchTest_Tick polls it to switch to the reboot panel.
        /// </summary>
        private bool _AllTestFixed;

        /// <summary>
        /// Column names of dataTable1, reused as the grid header texts by InitializeTable. Renaming
        /// one changes both the visible header and the column mapping at the same time.
        /// </summary>
        private const string str_ProductName = "Product name";
        private const string str_NickName = "Nickname";
        private const string str_CurrentProgNo = "Current prog#";
        private const string str_UniqueID = "Unique ID";
        private const string str_ItemToBeUpdated = "Update item";
        private const string str_ProgNoInSD = "Prog# in Storage Device";
        private const string str_Sec = "[sec]";
        private const string str_Path = "Path";
        private const string str_Argument = "Argument";
        private const string str_Update = "Update";
        private const string str_Result = "Result";
        private const string str_Wait = "Wait";

        /// <summary>
        /// Handshake between StartExtProcess, which clears it, and the finally block of
        /// ProcessWorker, which sets it. The launcher polls it every 100 ms to know that the
        /// program has ended.
        /// </summary>
        private bool _testFixed;
        /// <summary>
        /// UpdateRowIndex, UpdateResult and UpdateFixed carry one result from the launcher thread
        /// to the timer. The launcher writes the index and result, then sets UpdateFixed. The timer
        /// reads them and clears UpdateFixed, and the launcher does not start the next program
        /// until it has been cleared.
        /// </summary>
        private int UpdateRowIndex;
        private bool UpdateResult;
        private bool UpdateFixed = false;

        /// <summary>
        /// Process object for the current entry, created fresh for every run in ProcessWorker.
        /// </summary>
        private System.Diagnostics.Process extProcess;

        /// <summary>
        /// _program and _argument are copied from the Path and Argument cells just before
        /// StartExtProcess. _exitcode is reset to -1 first, so a program that fails to start still
        /// counts as NG because the result is ok only for 0.
        /// </summary>
        private string _program;
        private string _argument;
        private int _exitcode;

        //Create Data
        private System.Data.DataSet dataSet1;
        /// <summary>
        /// Its columns are added by InitializeTable in a fixed order. The object array in
        /// _EntryProductToList must list values in exactly that order.
        /// </summary>
        private System.Data.DataTable dataTable1;

        //To Prevent Mistake
        int NameColumn;
        /// <summary>
        /// Positions within the grid's table style column list, not within dataTable1; the grid
        /// indexer dataGrid1[row, col] takes these. With the style order set in InitializeTable,
        /// they come out as Update 0, Name 1, Nickname 2, Item 3, Result 6, Time 7, Wait 8, Path 9,
        /// Argument 10 and Unique ID 11.
        /// </summary>
        int NickNameColumn;
        int ItemColumn;
        int TimeColumn;
        int PathColumn;
        int ArgColumn;
        int UpdateColumn;
        int ResultColumn;
        int UniqueIDColumn;
        int WaitColumn;
        private System.Windows.Forms.Button btnReboot;
        private System.Windows.Forms.Panel pnlReboot;
        private System.Windows.Forms.Label rebootMes;
        /// <summary>
        /// Tick count since EndMessage last changed visibility; watchTest_Tick resets it on every
        /// toggle.
        /// </summary>
        int BlinkCounter = 0;


        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The order matters. The table, grid styles and column indices must exist before entries
        /// are added. Rows must exist before the launcher reads them, and the timer is enabled last
        /// so it polls state the launcher has already begun to set.
        /// </summary>
        public Main()
        {

            // Windows フォーム デザイナ サポートに必要です。
            InitializeComponent();
            InitializeGUI();
            _EntryProductToList();
            _StartLauncher();
            watchTest.Enabled = true;
        }

        /// <summary>
        /// Sets up the grid and then sizes fonts and controls for the primary screen. A layout is
        /// chosen only on exact matches; any other size keeps the designer layout for a 640x480
        /// client area.
        /// </summary>
        private void InitializeGUI()
        {
            // Runs first so the grid already has its table style and binding before fonts and
            // sizes are applied to it.
            InitializeTable();

            //Visible Reboot Button
            pnlReboot.Visible = false;

            /*Change Size window about Resolution */
            Rectangle bounds = Screen.PrimaryScreen.Bounds;


            // The first three cases test height only, so any width with height 600, 768 or 1024
            // takes them. For example, 1280x768 uses the XGA layout.
            if (bounds.Height == 600) //SVGA
            {

                //Main
                this.Size = new System.Drawing.Size(800, 600);
                this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(800, 490);
                this.label1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(606, 500);
                this.label1.Size = new System.Drawing.Size(75, 18);
                this.label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(747, 500);
                this.label2.Size = new System.Drawing.Size(41, 18);
                this.TimeLeft.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(687, 500);
                this.TimeLeft.Size = new System.Drawing.Size(54, 18);
                this.progressBar1.Location = new System.Drawing.Point(0, 531);
                this.progressBar1.Size = new System.Drawing.Size(800, 29);
                this.EndMessage.Font = new Font("ＭＳ ゴシック", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.EndMessage.Location = new System.Drawing.Point(100, 563);
                // A width of 0 works because EndMessage is AutoSize in the designer and grows to
                // fit the text the timer writes.
                this.EndMessage.Size = new System.Drawing.Size(0, 27);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 492);
                this.pnlReboot.Size = new System.Drawing.Size(796, 104);
                this.btnReboot.Font = new Font("Arial", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(326, 50);
                this.btnReboot.Size = new System.Drawing.Size(140, 44);
                this.rebootMes.Font = new Font("Arial", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(138, 6);
                this.rebootMes.Size = new System.Drawing.Size(505, 32);

            }
            else if (bounds.Height == 768) //XGA
            {
                //Main
                this.Size = new System.Drawing.Size(1024, 768);
                this.dataGrid1.CaptionFont = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.HeaderFont = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(1024, 633);
                this.label1.Font = new System.Drawing.Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(761, 642);
                this.label1.Size = new System.Drawing.Size(94, 22);
                this.label2.Font = new System.Drawing.Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(962, 642);
                this.label2.Size = new System.Drawing.Size(50, 22);
                this.TimeLeft.Font = new System.Drawing.Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(861, 642);
                this.TimeLeft.Size = new System.Drawing.Size(95, 22);
                this.progressBar1.Location = new System.Drawing.Point(0, 677);
                this.progressBar1.Size = new System.Drawing.Size(1024, 40);
                this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.EndMessage.Location = new System.Drawing.Point(128, 726);
                this.EndMessage.Size = new System.Drawing.Size(0, 33);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 635);
                this.pnlReboot.Size = new System.Drawing.Size(1020, 130);
                this.btnReboot.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(418, 69);
                this.btnReboot.Size = new System.Drawing.Size(180, 50);
                this.rebootMes.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(211, 15);
                this.rebootMes.Size = new System.Drawing.Size(577, 36);
            }
            else if (bounds.Height == 1024) //SXGA
            {
                //Main
                this.Size = new System.Drawing.Size(1280, 1024);
                this.dataGrid1.CaptionFont = new System.Drawing.Font("ＭＳ ゴシック", 18F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 18F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.HeaderFont = new System.Drawing.Font("ＭＳ ゴシック", 18F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(1280, 880);
                this.label1.Font = new System.Drawing.Font("Arial", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(906, 887);
                this.label1.Size = new System.Drawing.Size(145, 33);
                this.label2.Font = new System.Drawing.Font("Arial", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(1189, 886);
                this.label2.Size = new System.Drawing.Size(79, 33);
                this.TimeLeft.Font = new System.Drawing.Font("Arial", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(1057, 886);
                this.TimeLeft.Size = new System.Drawing.Size(126, 33);
                this.progressBar1.Location = new System.Drawing.Point(0, 928);
                this.progressBar1.Size = new System.Drawing.Size(1280, 40);
                this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.EndMessage.Location = new System.Drawing.Point(160, 978);
                this.EndMessage.Size = new System.Drawing.Size(0, 37);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 881);
                this.pnlReboot.Size = new System.Drawing.Size(1276, 140);
                this.btnReboot.Font = new Font("Arial", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(516, 74);
                this.btnReboot.Size = new System.Drawing.Size(240, 60);
                this.rebootMes.Font = new Font("Arial", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(296, 15);
                this.rebootMes.Size = new System.Drawing.Size(677, 42);
            }
            else if (bounds.Width == 800 && bounds.Height == 480) //WVGA
            {
                //Main
                this.Size = new System.Drawing.Size(800, 480);
                this.dataGrid1.CaptionFont = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.dataGrid1.HeaderFont = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(800, 400);
                this.label1.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(606, 403);
                this.label1.Size = new System.Drawing.Size(75, 16);
                this.label2.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(747, 403);
                this.label2.Size = new System.Drawing.Size(41, 16);
                this.TimeLeft.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(687, 403);
                this.TimeLeft.Size = new System.Drawing.Size(54, 13);
                this.progressBar1.Location = new System.Drawing.Point(0, 424);
                this.progressBar1.Size = new System.Drawing.Size(800, 23);
                this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.EndMessage.Location = new System.Drawing.Point(100, 453);
                this.EndMessage.Size = new System.Drawing.Size(0, 21);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 402);
                this.pnlReboot.Size = new System.Drawing.Size(796, 75);
                this.btnReboot.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(326, 6);
                this.btnReboot.Size = new System.Drawing.Size(140, 33);
                this.rebootMes.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(138, 43);
                this.rebootMes.Size = new System.Drawing.Size(505, 24);
            }
            else if (bounds.Width == 1280 && bounds.Height == 800) //WXGA
            {
                //Main
                this.Size = new System.Drawing.Size(1280, 800);
                this.dataGrid1.CaptionFont = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.HeaderFont = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(1280, 658);
                this.label1.Font = new System.Drawing.Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(906, 667);
                this.label1.Size = new System.Drawing.Size(145, 22);
                this.label2.Font = new System.Drawing.Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(1189, 667);
                this.label2.Size = new System.Drawing.Size(79, 22);
                this.TimeLeft.Font = new System.Drawing.Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(1057, 667);
                this.TimeLeft.Size = new System.Drawing.Size(126, 22);
                this.progressBar1.Location = new System.Drawing.Point(0, 702);
                this.progressBar1.Size = new System.Drawing.Size(1280, 40);
                this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.EndMessage.Location = new System.Drawing.Point(160, 751);
                this.EndMessage.Size = new System.Drawing.Size(0, 33);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 660);
                this.pnlReboot.Size = new System.Drawing.Size(1276, 130);
                this.btnReboot.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(516, 15);
                this.btnReboot.Size = new System.Drawing.Size(240, 50);
                this.rebootMes.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(296, 78);
                this.rebootMes.Size = new System.Drawing.Size(677, 36);
            }
            else if (bounds.Width == 1600 && bounds.Height == 1200) //FXGA
            {
                //Main
                this.Size = new System.Drawing.Size(1600, 1200);
                this.dataGrid1.CaptionFont = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.HeaderFont = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(1600, 980);
                this.label1.Font = new System.Drawing.Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(1212, 1000);
                this.label1.Size = new System.Drawing.Size(150, 36);
                this.label2.Font = new System.Drawing.Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(1494, 1000);
                this.label2.Size = new System.Drawing.Size(82, 36);
                this.TimeLeft.Font = new System.Drawing.Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(1374, 1000);
                this.TimeLeft.Size = new System.Drawing.Size(108, 36);
                this.progressBar1.Location = new System.Drawing.Point(0, 1062);
                this.progressBar1.Size = new System.Drawing.Size(1600, 58);
                this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 36F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.EndMessage.Location = new System.Drawing.Point(200, 1126);
                this.EndMessage.Size = new System.Drawing.Size(0, 54);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 984);
                this.pnlReboot.Size = new System.Drawing.Size(1592, 208);
                this.btnReboot.Font = new Font("Arial", 48F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(652, 100);
                this.btnReboot.Size = new System.Drawing.Size(280, 88);
                this.rebootMes.Font = new Font("Arial", 48F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(276, 12);
                this.rebootMes.Size = new System.Drawing.Size(1010, 64);
            }
            else if (bounds.Width == 1920 && bounds.Height == 1200) //WUXGA
            {
                //Main
                this.Size = new System.Drawing.Size(1920, 1200);
                this.dataGrid1.CaptionFont = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.HeaderFont = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.dataGrid1.Location = new System.Drawing.Point(0, 0);
                this.dataGrid1.Size = new System.Drawing.Size(1920, 987);
                this.label1.Font = new System.Drawing.Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label1.Location = new System.Drawing.Point(1454, 1000);
                this.label1.Size = new System.Drawing.Size(180, 33);
                this.label2.Font = new System.Drawing.Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.label2.Location = new System.Drawing.Point(1793, 1000);
                this.label2.Size = new System.Drawing.Size(98, 33);
                this.TimeLeft.Font = new System.Drawing.Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.TimeLeft.Location = new System.Drawing.Point(1649, 1000);
                this.TimeLeft.Size = new System.Drawing.Size(130, 33);
                this.progressBar1.Location = new System.Drawing.Point(0, 1053);
                this.progressBar1.Size = new System.Drawing.Size(1920, 60);
                this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 36F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(128)));
                this.EndMessage.Location = new System.Drawing.Point(240, 1126);
                this.EndMessage.Size = new System.Drawing.Size(0, 50);

                //pannel and controls
                this.pnlReboot.Location = new System.Drawing.Point(2, 990);
                this.pnlReboot.Size = new System.Drawing.Size(1910, 195);
                this.btnReboot.Font = new Font("Arial", 48F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.btnReboot.Location = new System.Drawing.Point(782, 22);
                this.btnReboot.Size = new System.Drawing.Size(336, 75);
                this.rebootMes.Font = new Font("Arial", 48F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.rebootMes.Location = new System.Drawing.Point(331, 117);
                this.rebootMes.Size = new System.Drawing.Size(1212, 54);
            }

            // Whatever case ran, the form is then placed at the origin and stretched to the whole
            // primary screen. The cases above therefore only decide the fonts, positions and sizes
            // of the child controls.
            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

            //For dual display panel
            // A screen at least twice as wide as it is tall counts as a dual panel. For 1600x600,
            // the SVGA case applies and the form then becomes 800x600, with SpanOnlyForm shown
            // alongside.
            if (bounds.Width >= bounds.Height * 2)
            {
                // Uses half the screen width, e.g. 800 of 1600.
                this.Size = new Size(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height);
                SpanOnlyForm spform = new SpanOnlyForm();
                spform.Show();
            }
        }

        /// <summary>
        /// Fills dataTable1 from applist.txt, deletes the file and then computes the total time.
        /// Only entries marked UPDATE_YES become rows. Every entry, checked or not, still consumes
        /// its 13 lines.
        /// </summary>
        private void _EntryProductToList()
        {
            //リスト情報の初期化
            string path = ".\\applist.txt";
            // applist.txt must exist in the working directory; File.OpenRead throws otherwise, and
            // the form is never built. Its first line is the entry count. Each entry is then
            // exactly 13 lines in the order read below, so a missing or extra line shifts every
            // field of every later entry. A file with fewer entries than its count gives the
            // whole entries it holds.
            using (StreamReader sr = new StreamReader(File.OpenRead(path)))
            {
                try
                {
                    // An empty file makes ReadLine return null, and a non-numeric count makes
                    // int.Parse throw. Neither exception is the EndOfStreamException caught below.
                    int count = int.Parse(sr.ReadLine());
                    // Stops at the declared count or at end of stream, whichever comes first. A
                    // count of 0 adds nothing.
                    for (int i = 0; i < count && !sr.EndOfStream; i++)
                    {
                        // A non-zero value marks an entry that counts toward _IsMyUpdate.
                        short Branch = short.Parse(sr.ReadLine());
                        string update = sr.ReadLine();
                        string name = sr.ReadLine();
                        string nickname = sr.ReadLine();
                        string item = sr.ReadLine();
                        string CurProgNumber = sr.ReadLine();
                        string ProgNoInSD = sr.ReadLine();
                        string result = sr.ReadLine();
                        string sec = sr.ReadLine();
                        string wait = sr.ReadLine();
                        string path1 = sr.ReadLine();
                        string arg = sr.ReadLine();
                        string uniqueID = sr.ReadLine();
                        // ReadLine gives null past the end: an entry cut short ends the list.
                        if (uniqueID == null)
                        {
                            throw new EndOfStreamException();
                        }

                        // Exact, case-sensitive match. An entry with "_unchecked" or any other
                        // text is read and then dropped.
                        if (update.Equals(UPDATE_YES))
                        {
                            //Regi new data
                            dataTable1.Rows.Add(
                                new object[] {
                                name,
                                nickname,
                                CurProgNumber,
                                uniqueID,
                                item,
                                ProgNoInSD,
                                sec,
                                wait,
                                path1,
                                arg,
                                update,
                                result
                            }
                                );
                            // Counted only for entries actually added. For example, two checked
                            // entries with Branch 1 and 0 give _IsMyUpdate = 1.
                            if (Branch != 0)
                            {
                                _IsMyUpdate++;
                            }
                        }
                    }

                }
                catch (EndOfStreamException)
                {
                }
            }

            // The list is consumed once. A later run without a new applist.txt fails at
            // File.OpenRead.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            // Called after rows exist, because it sums the Sec column of the checked rows through
            // the grid binding.
            _CheckTimeLeft();
        }

        /// <summary>
        /// Pauses the UI thread for one second during construction, before the form is shown. It
        /// then clears _AllTestFixed and starts the launcher thread.
        /// </summary>
        private void _StartLauncher()
        {
            System.Threading.Thread.Sleep(1000);
            _AllTestFixed = false;
            launcherThread = new System.Threading.Thread(new System.Threading.ThreadStart(_ExecuteExtProcess));
            launcherThread.Start();
        }

        /// <summary>
        /// Runs on launcherThread in two passes over the table. The first pass runs every checked
        /// row's program and publishes each result. The second pass waits for certain units to be
        /// seen again through DllAccess. It ends by setting _AllTestFixed.
        /// </summary>
        private void _ExecuteExtProcess()
        {
            for (int row = 0; row < dataTable1.Rows.Count; row++)
            {
                // Reads the Update cell through the grid column index, so it must match UPDATE_YES
                // as stored by _EntryProductToList.
                if (dataGrid1[row, UpdateColumn].ToString().Equals(UPDATE_YES))
                {
                    //Wait new launch
                    do
                    {
                        //nothing
                    } while (UpdateFixed);

                    _program = dataGrid1[row, PathColumn].ToString();
                    _argument = dataGrid1[row, ArgColumn].ToString();
                    StartExtProcess();
                    // StartExtProcess runs ProcessWorker on this same thread, so this loop
                    // normally finds _testFixed already set.
                    while (!_testFixed)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    //about Result
                    this.UpdateRowIndex = row;
                    this.UpdateResult = (_exitcode == 0);
                    UpdateFixed = true;

                    // Compares against the last row of the table, not the last checked row. No
                    // pause follows the final row.
                    if (row < dataTable1.Rows.Count - 1)
                    {
                        // One fixed second, then the Wait cell in seconds. For example, "5" adds
                        // 5000 ms. An empty or non-numeric value becomes 0 and adds no extra
                        // pause.
                        System.Threading.Thread.Sleep(1000);
                        int wait_time; //milliseconds
                        try
                        {
                            wait_time = int.Parse(dataGrid1[row, WaitColumn].ToString()) * 1000;
                        }
                        catch
                        {
                            wait_time = 0;
                        }
                        if (wait_time != 0) { System.Threading.Thread.Sleep(wait_time); }
                    }
                }
            }

            // reboot exclusion  ////
            try
            {
                System.Threading.Thread.Sleep(1000);
                // Any exception from the DLL call is ignored, so the second pass runs either way.
                DllController.DllAccess.InitializeNN3Dll();
            }
            catch
            {
                //do not care
            }
            // reboot exclusion  ////

            // double - connect verification NN3 - MFD8 / 12 //////

            for (int row = 0; row < dataTable1.Rows.Count; row++)
            {
                if (dataGrid1[row, UpdateColumn].ToString().Equals(UPDATE_YES))
                {
                    if (dataGrid1[row, NameColumn].ToString() == "NavNet3D MFD8" || dataGrid1[row, NameColumn].ToString() == "NavNet3D MFD12")
                    {
                        if (row < dataTable1.Rows.Count)
                        {
                            // The Unique ID cell is read as 16 hex characters, two per byte. For
                            // example, a cell starting "0A" gives 10 for the first byte. A shorter
                            // string makes Substring throw, and a non-hex pair makes
                            // Convert.ToByte throw; nothing here catches either.
                            byte[] uniqueID = new byte[8];
                            uniqueID[0] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(0, 2), 16);
                            uniqueID[1] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(2, 2), 16);
                            uniqueID[2] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(4, 2), 16);
                            uniqueID[3] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(6, 2), 16);
                            uniqueID[4] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(8, 2), 16);
                            uniqueID[5] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(10, 2), 16);
                            uniqueID[6] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(12, 2), 16);
                            uniqueID[7] = Convert.ToByte(dataGrid1[row, UniqueIDColumn].ToString().Substring(14, 2), 16);

                            bool Result = false;
                            // No retry limit. It tries every 15 s for as long as the call returns
                            // false. Until it succeeds, _AllTestFixed stays false and the reboot
                            // panel never appears.
                            while (true)
                            {
                                Result = DllController.DllAccess.GetConetctProductInfo(uniqueID);
                                if (Result)
                                {
                                    // Product information acquisition
                                    break;
                                }
                                System.Threading.Thread.Sleep(15000);
                            }

                            // A further 15 s after each successful check, before the next row is
                            // looked at.
                            System.Threading.Thread.Sleep(15000);
                        }
                    }
                }
            }
            // double-connect verification NN3 - MFD8 / 12 //////

            _AllTestFixed = true;
        }

        /// <summary>
        /// Resets the handshake so the launcher's wait loop depends on this run only, then runs
        /// ProcessWorker synchronously on the caller's thread.
        /// </summary>
        private void StartExtProcess()
        {
            _testFixed = false;
            _exitcode = -1;

            ProcessWorker();
        }

        /// <summary>
        /// The form's WindowState, read and set on the thread that owns the form, since
        /// ProcessWorker runs on launcherThread. Before the window exists it is used directly.
        /// </summary>
        private FormWindowState FormState
        {
            get
            {
                if (this.InvokeRequired)
                {
                    return (FormWindowState)this.Invoke((Func<FormWindowState>)delegate { return this.WindowState; });
                }
                return this.WindowState;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate { this.WindowState = value; });
                }
                else
                {
                    this.WindowState = value;
                }
            }
        }

        /// <summary>
        /// Starts _program with _argument, using the program's parent folder as the working
        /// directory. It waits without a timeout for the program to exit and records the exit code.
        /// The form is restored to Normal before and after the run, and minimized while a program
        /// whose name contains "Beforeupdate.bat" runs.
        /// </summary>
        private void ProcessWorker()
        {

            try
            {
                //launch application
                if (this.FormState != FormWindowState.Normal)
                {
                    this.FormState = FormWindowState.Normal;
                }
                extProcess = new System.Diagnostics.Process();
                extProcess.StartInfo.FileName = _program;
                extProcess.StartInfo.Arguments = _argument;

                //Current Directory may be required for Application -setting.
                extProcess.StartInfo.WorkingDirectory = Directory.GetParent(_program).FullName;
                // Case-sensitive match on the file name or path text.
                if (extProcess.StartInfo.FileName.IndexOf("Beforeupdate.bat") >= 0)
                {
                    // Sets Minimized again every 100 ms until the form reports that state, because
                    // FormState goes through Invoke and the change may not be seen at once.
                    do
                    {
                        this.FormState = FormWindowState.Minimized;
                        Thread.Sleep(100);
                    } while (this.FormState != FormWindowState.Minimized);
                }

                extProcess.Start();
                // Blocks the launcher thread for as long as the program runs.
                extProcess.WaitForExit();
                _exitcode = extProcess.ExitCode;

                //このままだとダイアログが表示されたまま残り続けてしまう。
                //HDDの中身がまったく同じ物を書き換えようとすると稀に起こる。。
                //ダイアログのタイトルバーが「応答なし」になってしまっている感じです。
                extProcess.Close();
                extProcess.Dispose();
            }
            catch
            {
                // The dialog is shown modally on the launcher thread. The finally block runs only
                // after it is closed, so the launcher waits for the user before moving on.
                FuiError ferror = new FuiError();
                ferror.ShowDialog();
            }
            finally
            {
                // Set in every outcome, so the launcher's polling loop always ends, with _exitcode
                // left at -1 on failure.
                _testFixed = true;
                if (this.FormState != FormWindowState.Normal)
                {
                    this.FormState = FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// Builds the data set and its one table, then a black table style with 12 columns in
        /// display order. It sets widths for the screen size, makes every column read-only and
        /// binds the grid. Finally it records the column indices and turns off adding and deleting
        /// rows.
        /// </summary>
        private void InitializeTable()
        {
            dataSet1 = new System.Data.DataSet();
            dataTable1 = dataSet1.Tables.Add("Product List");

            DataColumn column1 = dataTable1.Columns.Add(str_ProductName);
            DataColumn column2 = dataTable1.Columns.Add(str_NickName);
            DataColumn column3 = dataTable1.Columns.Add(str_CurrentProgNo);
            DataColumn column4 = dataTable1.Columns.Add(str_UniqueID);
            DataColumn column5 = dataTable1.Columns.Add(str_ItemToBeUpdated);
            DataColumn column6 = dataTable1.Columns.Add(str_ProgNoInSD);
            DataColumn column7 = dataTable1.Columns.Add(str_Sec);
            // Wait sits between Sec and Path in the table. The row arrays in _EntryProductToList
            // follow this order.
            DataColumn column11 = dataTable1.Columns.Add(str_Wait);
            DataColumn column8 = dataTable1.Columns.Add(str_Path);
            DataColumn column9 = dataTable1.Columns.Add(str_Argument);
            DataColumn column10 = dataTable1.Columns.Add(str_Update);
            DataColumn column14 = dataTable1.Columns.Add(str_Result);

            DataGridTableStyle style = new DataGridTableStyle();
            // The style must carry the table's name, or the grid will not use it for this table.
            style.MappingName = dataTable1.TableName;
            style.AlternatingBackColor = Color.Black;
            style.BackColor = Color.Black;
            style.ForeColor = Color.White;
            style.GridLineColor = Color.Black;
            style.RowHeadersVisible = false;
            style.AllowSorting = false;

            dataGrid1.TableStyles.Add(style);

            // Ten columns show text that cannot be edited. The Update and Result columns use the
            // image column, which draws the resource image named by the cell value.
            DataGridTextBoxColumnEx textColumn1 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn2 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn3 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn4 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn5 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn6 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn7 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn11 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn8 = new DataGridTextBoxColumnEx();
            DataGridTextBoxColumnEx textColumn9 = new DataGridTextBoxColumnEx();
            DataGridImageTextBoxColumn checkColumn = new DataGridImageTextBoxColumn();
            DataGridImageTextBoxColumn resultColumn = new DataGridImageTextBoxColumn();

            textColumn1.MappingName = column1.ColumnName;
            textColumn2.MappingName = column2.ColumnName;
            textColumn3.MappingName = column3.ColumnName;
            textColumn4.MappingName = column4.ColumnName;
            textColumn5.MappingName = column5.ColumnName;
            textColumn6.MappingName = column6.ColumnName;
            textColumn7.MappingName = column7.ColumnName;
            textColumn11.MappingName = column11.ColumnName;
            textColumn8.MappingName = column8.ColumnName;
            textColumn9.MappingName = column9.ColumnName;
            checkColumn.MappingName = column10.ColumnName;
            resultColumn.MappingName = column14.ColumnName;


            textColumn1.HeaderText = column1.ColumnName;
            textColumn2.HeaderText = column2.ColumnName;
            textColumn3.HeaderText = column3.ColumnName;
            textColumn4.HeaderText = column4.ColumnName;
            textColumn5.HeaderText = column5.ColumnName;
            textColumn6.HeaderText = column6.ColumnName;
            textColumn7.HeaderText = column7.ColumnName;
            textColumn11.HeaderText = column11.ColumnName;
            textColumn8.HeaderText = column8.ColumnName;
            textColumn9.HeaderText = column9.ColumnName;
            checkColumn.HeaderText = column10.ColumnName;
            resultColumn.HeaderText = column14.ColumnName;

            // A width of 0 hides Nickname, Unique ID, Sec, Wait, Path and Argument. Their values
            // stay readable through the grid indexer. For SVGA the visible widths are 60 + 146 +
            // 130 + 200 + 200 + 60 = 796, which fits the 800-wide grid. The cases mirror those in
            // InitializeGUI, so both must change together.
            int none = 0;
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            if (bounds.Height == 600) //SVGA
            {
                textColumn1.Width = 146;
                textColumn2.Width = none;
                textColumn3.Width = 200;
                textColumn4.Width = none;
                textColumn5.Width = 130;
                textColumn6.Width = 200;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 60;
                resultColumn.Width = 60;
            }
            else if (bounds.Height == 768) //XGA
            {
                textColumn1.Width = 197;
                textColumn2.Width = none;
                textColumn3.Width = 259;
                textColumn4.Width = none;
                textColumn5.Width = 167;
                textColumn6.Width = 263;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 67;
                resultColumn.Width = 67;
            }
            else if (bounds.Height == 1024) //SXGA
            {
                textColumn1.Width = 252;
                textColumn2.Width = none;
                textColumn3.Width = 322;
                textColumn4.Width = none;
                textColumn5.Width = 192;
                textColumn6.Width = 330;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 90;
                resultColumn.Width = 90;
            }
            else if (bounds.Width == 800 && bounds.Height == 480) //WVGA
            {
                textColumn1.Width = 146;
                textColumn2.Width = none;
                textColumn3.Width = 200;
                textColumn4.Width = none;
                textColumn5.Width = 130;
                textColumn6.Width = 200;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 60;
                resultColumn.Width = 60;
            }
            else if (bounds.Width == 1280 && bounds.Height == 800) //WXGA
            {
                textColumn1.Width = 252;
                textColumn2.Width = none;
                textColumn3.Width = 322;
                textColumn4.Width = none;
                textColumn5.Width = 192;
                textColumn6.Width = 330;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 90;
                resultColumn.Width = 90;
            }
            else if (bounds.Width == 1600 && bounds.Height == 1200) //FXGA
            {
                textColumn1.Width = 292;
                textColumn2.Width = none;
                textColumn3.Width = 400;
                textColumn4.Width = none;
                textColumn5.Width = 260;
                textColumn6.Width = 400;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 120;
                resultColumn.Width = 120;
            }
            else if (bounds.Width == 1920 && bounds.Height == 1200) //WUXGA
            {
                textColumn1.Width = 350;
                textColumn2.Width = none;
                textColumn3.Width = 480;
                textColumn4.Width = none;
                textColumn5.Width = 312;
                textColumn6.Width = 480;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 144;
                resultColumn.Width = 144;
            }
            else
            {
                textColumn1.Width = 110;
                textColumn2.Width = none;
                textColumn3.Width = 160;
                textColumn4.Width = none;
                textColumn5.Width = 110;
                textColumn6.Width = 160;
                textColumn7.Width = none;
                textColumn11.Width = none;
                textColumn8.Width = none;
                textColumn9.Width = none;
                checkColumn.Width = 45;
                resultColumn.Width = 43;
            }

            textColumn1.ReadOnly = true;
            textColumn2.ReadOnly = true;
            textColumn3.ReadOnly = true;
            textColumn4.ReadOnly = true;
            textColumn5.ReadOnly = true;
            textColumn6.ReadOnly = true;
            textColumn7.ReadOnly = true;
            textColumn11.ReadOnly = true;
            textColumn8.ReadOnly = true;
            textColumn9.ReadOnly = true;
            checkColumn.ReadOnly = true;
            resultColumn.ReadOnly = true;

            // Empty NullText shows DBNull cells as blank. The image column already draws nothing
            // for DBNull.
            textColumn1.NullText = "";
            textColumn2.NullText = "";
            textColumn3.NullText = "";
            textColumn4.NullText = "";
            textColumn5.NullText = "";
            textColumn6.NullText = "";
            textColumn7.NullText = "";
            textColumn11.NullText = "";
            textColumn8.NullText = "";
            textColumn9.NullText = "";
            checkColumn.NullText = "";
            resultColumn.NullText = "";

            /***order done***/
            style.GridColumnStyles.Add(checkColumn);
            style.GridColumnStyles.Add(textColumn1);
            style.GridColumnStyles.Add(textColumn2);
            style.GridColumnStyles.Add(textColumn5);
            style.GridColumnStyles.Add(textColumn3);
            style.GridColumnStyles.Add(textColumn6);
            style.GridColumnStyles.Add(resultColumn);
            style.GridColumnStyles.Add(textColumn7);
            style.GridColumnStyles.Add(textColumn11);
            style.GridColumnStyles.Add(textColumn8);
            style.GridColumnStyles.Add(textColumn9);
            style.GridColumnStyles.Add(textColumn4);
            // Binding comes after the style is complete. The indices below are positions in this
            // display order, with Update first and Result seventh.
            dataGrid1.SetDataBinding(dataSet1, dataTable1.TableName);
            NameColumn = style.GridColumnStyles.IndexOf(textColumn1);
            NickNameColumn = style.GridColumnStyles.IndexOf(textColumn2);
            ItemColumn = style.GridColumnStyles.IndexOf(textColumn5);
            TimeColumn = style.GridColumnStyles.IndexOf(textColumn7);
            PathColumn = style.GridColumnStyles.IndexOf(textColumn8);
            ArgColumn = style.GridColumnStyles.IndexOf(textColumn9);
            UpdateColumn = style.GridColumnStyles.IndexOf(checkColumn);
            ResultColumn = style.GridColumnStyles.IndexOf(resultColumn);
            UniqueIDColumn = style.GridColumnStyles.IndexOf(textColumn4);
            WaitColumn = style.GridColumnStyles.IndexOf(textColumn11);


            // prevent users from adding rows by the DataView.AllowNew 
            CurrencyManager cm =
                (CurrencyManager)this.dataGrid1.BindingContext[
                this.dataGrid1.DataSource, this.dataGrid1.DataMember];
            // The CurrencyManager's list for a bound DataTable is its DataView. AllowNew off
            // removes the blank new-row line at the bottom of the grid.
            DataView dv = (DataView)cm.List;
            dv.AllowNew = false;

            // 行の追加、編集、削除を禁止する
            dv.AllowDelete = false;
        }

        //Check up time of update*check box
        private void _CheckTimeLeft()
        {
            int TotalTimeLeft = 0;
            for (int row = 0; row < this.dataGrid1.BindingContext[this.dataGrid1.DataSource, this.dataGrid1.DataMember].Count; row++)
            {
                if (dataGrid1[row, UpdateColumn].ToString() == UPDATE_YES)
                {
                    string time = dataGrid1[row, TimeColumn].ToString();
                    try
                    {
                        Convert.ToInt32(time);
                    }
                    catch
                    {
                        time = "0";
                    }
                    TotalTimeLeft += int.Parse(time);
                }

                // Written on every pass, so the values left after the last row are the totals.
                TimeLeft.Text = TotalTimeLeft.ToString();

                progressBar1.Maximum = TotalTimeLeft;
                progressBar1.Value = 0;
            }
        }

        /// <summary>
        /// Runs on the UI thread. It blinks EndMessage, consumes a pending result from the
        /// launcher, and switches to the reboot panel once all work is done.
        /// </summary>
        private void watchTest_Tick(object sender, System.EventArgs e)
        {
            // Interval is not set in the designer, so it is the Timer default of 100 ms. 500 / 100
            // = 5, so the message toggles when the counter reaches 6, about every 600 ms.
            if (++BlinkCounter > 500 / watchTest.Interval)
            {
                EndMessage.Visible = !EndMessage.Visible;
                BlinkCounter = 0;
            }

            //Result Check
            if (UpdateFixed == true)
            {
                EndMessage.Text = "Now preparing....................................";
                dataGrid1[this.UpdateRowIndex, ResultColumn] = (this.UpdateResult) ? RESULT_OK : RESULT_NG;
                //Counter
                try
                {
                    Convert.ToInt32(TimeLeft.Text);
                    int time1 = int.Parse(TimeLeft.Text);
                    Convert.ToInt32(dataGrid1[this.UpdateRowIndex, TimeColumn].ToString());
                    int time2 = int.Parse(dataGrid1[this.UpdateRowIndex, TimeColumn].ToString());
                    time1 -= time2;
                    progressBar1.Value = progressBar1.Value + time2;
                    TimeLeft.Text = time1.ToString();
                }
                catch
                {
                    //nothing
                }

                // Clearing the flag releases the launcher's wait loop for the next checked row.
                UpdateFixed = false;
            }
            else
            {
                EndMessage.Text = "Now updating....................................";
            }

            // Also switches off the timer. btnReboot_Click checks exactly that, so the button does
            // nothing until this point.
            if (_AllTestFixed)
            {
                TimeLeft.Visible = false;
                progressBar1.Visible = false;
                this.label1.Visible = false;
                this.label2.Visible = false;
                TimeLeft.Visible = false;
                EndMessage.Visible = false;

                ////Reboot Button Visible
                pnlReboot.Visible = true;

                watchTest.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the index of the first zero byte within the first max bytes, or max if there is
        /// none. For example, {0x41, 0x42, 0x00, ...} gives 2.
        /// </summary>
        private int GetByteLength(byte[] text, int max)
        {
            for (int loop = 0; loop < max; loop++)
            {
                if (text[loop] == 0x00)
                {
                    return loop;
                }
            }
            return max;
        }

        /// <summary>
        /// Decodes the bytes before the first zero as ASCII. It returns null when the first byte is
        /// zero or when anything throws, for example for a null array.
        /// </summary>
        private string GetStringFromByte(byte[] text)
        {
            try
            {
                int length = GetByteLength(text, text.Length);
                if (length > 0)
                {
                    return Encoding.ASCII.GetString(text, 0, length);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Acts only after the timer has stopped. It removes the temporary folder, ignoring errors,
        /// and deletes the firewall rules. It then finds the own product type through DllAccess and
        /// kills the matching shell process. Last, it sleeps and reboots or shuts down the system,
        /// or exits this application.
        /// </summary>
        private void btnReboot_Click(object sender, System.EventArgs e)
        {
            if (!watchTest.Enabled)
            {
                //TEMPディレクトリを削除
                try
                {
                    Directory.Delete(@"D:\DATA\UPLOADER", true);
                }
                catch
                {
                }
                _FirewallPortClose();

                rebootMes.Text = "Now shutting down....................................";

                // Stays 0 when no own product name matches. The first name compared gives 1, the
                // next three give 2, and the last three give 3, 4 and 5. If several own products
                // match, the last one in DllAccess order wins.
                int MyType = 0;

                //自身の機種情報を取得
                for (int loop = 0; loop < DllAccess.GetNumOfProduct(); loop++)
                {
                    DllAccess.PRODUCT Product = new DllAccess.PRODUCT();
                    DllAccess.GetProduct(loop, ref Product);
                    if (Product.IsMyProduct == DllAccess.PRODUCT_IS.PRODUCT_IS_OWN)
                    {
                        if (GetStringFromByte(Product.ProductName).Equals("UIP"))
                        {
                            MyType = 1;
                        }
                        else if (GetStringFromByte(Product.ProductName).Equals("TZT9"))
                        {
                            MyType = 2;
                        }
                        else if (GetStringFromByte(Product.ProductName).Equals("TZT14"))
                        {
                            MyType = 2;
                        }
                        else if (GetStringFromByte(Product.ProductName).Equals("TZTBB"))
                        {
                            MyType = 2;
                        }
                        else if (GetStringFromByte(Product.ProductName).Equals("GD300_INUPPG"))
                        {
                            MyType = 3;
                        }
                        else if (GetStringFromByte(Product.ProductName).Equals("FSS1210_INUPPG"))
                        {
                            MyType = 4;
                        }
                        else if (GetStringFromByte(Product.ProductName).Equals("FCV2100_INUPPG"))
                        {
                            MyType = 5;
                        }
                    }
                }

                Process[] Processes;
                string processName;

                // Type 0 kills the processes found for ralsabex_process_nn3shell, and type 1 those
                // for ralsabex_process_farshell. Types 2 to 5 kill none.
                if (MyType == 0)
                {
                    processName = ralsabex_process_nn3shell;
                    Processes = GetProcessesByName(processName);

                    foreach (Process p in Processes)
                    {
                        // A process that has already exited is not killed, but it is still
                        // released.
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p.Close();
                    }
                }
                else if (MyType == 1)
                {
                    processName = ralsabex_process_farshell;
                    Processes = GetProcessesByName(processName);

                    foreach (Process p in Processes)
                    {
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p.Close();
                    }
                }
                else if (MyType != 2 && MyType != 3 && MyType != 4 && MyType != 5)
                {
                    processName = ralsabex_process_nn3shell;
                    Processes = GetProcessesByName(processName);

                    foreach (Process p in Processes)
                    {
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p.Close();
                    }
                }

                //Shut down ^ ^
                if (MyType == 0)
                {
                    if (_IsMyUpdate > 0)
                    {
                        DllController.DllAccess.SleepSystem();
                        System.Threading.Thread.Sleep(100);
                        DllController.DllAccess.RebootSystem();
                    }
                    else // reboot shutdown 
                    {
                        DllController.DllAccess.SleepSystem();
                        System.Threading.Thread.Sleep(100);
                        DllController.DllAccess.ShutdownDll(1);
                    }
                }
                else if (MyType == 2 && _IsMyUpdate > 0)
                {
                    //Uploader->exit
                    System.Windows.Forms.Application.Exit();
                }
                else if (MyType == 3 && _IsMyUpdate > 0)
                {
                    //Uploader->exit
                    System.Windows.Forms.Application.Exit();
                }
                else if (MyType == 4 && _IsMyUpdate > 0)
                {
                    //Uploader->exit
                    System.Windows.Forms.Application.Exit();
                }
                else if (MyType == 5 && _IsMyUpdate > 0)
                {
                    //Uploader->exit
                    System.Windows.Forms.Application.Exit();
                }
                else
                {
                    DllController.DllAccess.RebootSystem();
                }
            }
        }

        /// <summary>
        /// Runs netsh hidden, once for each rule name, reusing one Process object. Five names times
        /// four drive letters times four rules gives 80 delete commands. None of them is awaited;
        /// the method just pauses one second at the end.
        /// </summary>
        private void _FirewallPortClose()
        {
            string Exe = @"C:\Windows\System32\netsh.exe";
            Process PortProcess = new Process();
            PortProcess.StartInfo.FileName = Exe;
            PortProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            _FirewallPortCloseMain(PortProcess, "IUploader", "E");
            _FirewallPortCloseMain(PortProcess, "IUploader", "F");
            _FirewallPortCloseMain(PortProcess, "IUploader", "G");
            _FirewallPortCloseMain(PortProcess, "IUploader", "H");
            _FirewallPortCloseMain(PortProcess, "DllController", "E");
            _FirewallPortCloseMain(PortProcess, "DllController", "F");
            _FirewallPortCloseMain(PortProcess, "DllController", "G");
            _FirewallPortCloseMain(PortProcess, "DllController", "H");
            _FirewallPortCloseMain(PortProcess, "N2KUploader", "E");
            _FirewallPortCloseMain(PortProcess, "N2KUploader", "F");
            _FirewallPortCloseMain(PortProcess, "N2KUploader", "G");
            _FirewallPortCloseMain(PortProcess, "N2KUploader", "H");
            _FirewallPortCloseMain(PortProcess, "nwuppg_windowsxp", "E");
            _FirewallPortCloseMain(PortProcess, "nwuppg_windowsxp", "F");
            _FirewallPortCloseMain(PortProcess, "nwuppg_windowsxp", "G");
            _FirewallPortCloseMain(PortProcess, "nwuppg_windowsxp", "H");
            _FirewallPortCloseMain(PortProcess, "sDHCPServer", "E");
            _FirewallPortCloseMain(PortProcess, "sDHCPServer", "F");
            _FirewallPortCloseMain(PortProcess, "sDHCPServer", "G");
            _FirewallPortCloseMain(PortProcess, "sDHCPServer", "H");
            PortProcess.Dispose();

            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// Builds rule names by appending the drive letter and a suffix. For example, "IUploader"
        /// and "E" give "advfirewall firewall delete rule name=IUploaderE(UDP-In)". The arguments
        /// are replaced before each Start.
        /// </summary>
        private void _FirewallPortCloseMain(Process portProcess, string name, string drive)
        {
            //dell all
            portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(UDP-In)";
            portProcess.Start();
            portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(UDP-Out)";
            portProcess.Start();
            portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(TCP-In)";
            portProcess.Start();
            portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(TCP-Out)";
            portProcess.Start();
        }

        /// <summary>
        /// Thin wrapper around Process.GetProcessesByName with the name passed through unchanged.
        /// </summary>
        private System.Diagnostics.Process[] GetProcessesByName(string name)
        {
            return Process.GetProcessesByName(name);
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes watchTest, which the designer created inside this
            // container.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.TimeLeft = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.EndMessage = new System.Windows.Forms.Label();
            this.watchTest = new System.Windows.Forms.Timer(this.components);
            this.btnReboot = new System.Windows.Forms.Button();
            this.pnlReboot = new System.Windows.Forms.Panel();
            this.rebootMes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.pnlReboot.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.progressBar1.BackColor = System.Drawing.Color.White;
            this.progressBar1.Location = new System.Drawing.Point(0, 424);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(640, 23);
            this.progressBar1.TabIndex = 16;
            // 
            // TimeLeft
            // 
            this.TimeLeft.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.TimeLeft.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TimeLeft.ForeColor = System.Drawing.SystemColors.Window;
            this.TimeLeft.Location = new System.Drawing.Point(541, 403);
            this.TimeLeft.Name = "TimeLeft";
            this.TimeLeft.Size = new System.Drawing.Size(54, 13);
            this.TimeLeft.TabIndex = 15;
            this.TimeLeft.Text = "0";
            this.TimeLeft.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(596, 403);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "[min]";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Window;
            this.label1.Location = new System.Drawing.Point(449, 403);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "Time left :";
            // 
            // dataGrid1
            // 
            this.dataGrid1.AllowNavigation = false;
            this.dataGrid1.AllowSorting = false;
            this.dataGrid1.AlternatingBackColor = System.Drawing.Color.Gainsboro;
            this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.dataGrid1.BackColor = System.Drawing.Color.White;
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Black;
            this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataGrid1.CaptionForeColor = System.Drawing.Color.White;
            this.dataGrid1.CaptionVisible = false;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGrid1.GridLineColor = System.Drawing.Color.Black;
            this.dataGrid1.HeaderBackColor = System.Drawing.Color.DimGray;
            this.dataGrid1.HeaderForeColor = System.Drawing.Color.DimGray;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ParentRowsBackColor = System.Drawing.Color.DimGray;
            this.dataGrid1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGrid1.Size = new System.Drawing.Size(640, 400);
            this.dataGrid1.TabIndex = 12;
            this.dataGrid1.TabStop = false;
            // 
            // EndMessage
            // 
            this.EndMessage.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.EndMessage.AutoSize = true;
            this.EndMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.EndMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EndMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.EndMessage.Location = new System.Drawing.Point(80, 453);
            this.EndMessage.Name = "EndMessage";
            this.EndMessage.Size = new System.Drawing.Size(0, 21);
            this.EndMessage.TabIndex = 17;
            // 
            // watchTest
            // 
            this.watchTest.Tick += new System.EventHandler(this.watchTest_Tick);
            // 
            // btnReboot
            // 
            this.btnReboot.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnReboot.BackColor = System.Drawing.Color.DimGray;
            this.btnReboot.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReboot.ForeColor = System.Drawing.Color.White;
            this.btnReboot.Location = new System.Drawing.Point(261, 33);
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.Size = new System.Drawing.Size(110, 33);
            this.btnReboot.TabIndex = 18;
            this.btnReboot.Text = "OK";
            this.btnReboot.UseVisualStyleBackColor = false;
            this.btnReboot.Click += new System.EventHandler(this.btnReboot_Click);
            // 
            // pnlReboot
            // 
            this.pnlReboot.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pnlReboot.BackColor = System.Drawing.Color.Gold;
            this.pnlReboot.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlReboot.Controls.Add(this.rebootMes);
            this.pnlReboot.Controls.Add(this.btnReboot);
            this.pnlReboot.Location = new System.Drawing.Point(2, 402);
            this.pnlReboot.Name = "pnlReboot";
            this.pnlReboot.Size = new System.Drawing.Size(636, 75);
            this.pnlReboot.TabIndex = 19;
            // 
            // rebootMes
            // 
            this.rebootMes.AutoSize = true;
            this.rebootMes.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rebootMes.ForeColor = System.Drawing.Color.Black;
            this.rebootMes.Location = new System.Drawing.Point(106, 6);
            this.rebootMes.Name = "rebootMes";
            this.rebootMes.Size = new System.Drawing.Size(384, 24);
            this.rebootMes.TabIndex = 19;
            this.rebootMes.Text = "Ready to shut down to complete update.";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.pnlReboot);
            this.Controls.Add(this.EndMessage);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.TimeLeft);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Main";
            this.Opacity = 0.9D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Uploader";
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.pnlReboot.ResumeLayout(false);
            this.pnlReboot.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Draws the image resource whose name is the cell text, stretched to the cell bounds. It
        /// is used for the Update and Result columns. Null and DBNull cells draw nothing, because
        /// the base Paint is not called.
        /// </summary>
        public class DataGridImageTextBoxColumn : DataGridTextBoxColumn
        {

            protected override void Paint(Graphics g, Rectangle bounds,
                                          CurrencyManager source, int rowNum,
                                          Brush backBrush, Brush foreBrush,
                                          bool alignToRight)
            {
                object objValue = this.GetColumnValueAtRow(source, rowNum);
                if (objValue != null && objValue != System.DBNull.Value)
                {
                    // A new ResourceManager is built from the project resources' base name and
                    // this assembly on every paint.
                    System.Resources.ResourceManager rm = new System.Resources.ResourceManager(IUploader.Properties.Resources.ResourceManager.BaseName, this.GetType().Assembly);
                    // The image is disposed right after it is drawn, so each repaint loads it
                    // again.
                    using (Image image = (Image)rm.GetObject(objValue.ToString()))
                    {
                        g.DrawImage(image, bounds);
                    }
                }
            }

            /// <summary>
            /// Empty, so clicking an image cell opens no editing control.
            /// </summary>
            protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds,
                                         bool readOnly, string instantText,
                                         bool cellIsVisible)
            {

            }

        }

        /// <summary>
        /// Text column that paints like its base class but cannot be edited.
        /// </summary>
        public class DataGridTextBoxColumnEx : DataGridTextBoxColumn
        {

            /// <summary>
            /// Passes straight to the base Paint with the same arguments.
            /// </summary>
            protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle Bounds, CurrencyManager Source, int RowNum, System.Drawing.Brush BackBrush, System.Drawing.Brush ForeBrush, bool AlignToRight)
            {
                base.Paint(g, Bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
            }

            /// <summary>
            /// Disables the text box instead of calling the base Edit, so clicking a cell shows no
            /// active editor.
            /// </summary>
            protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds,
                                         bool readOnly, string instantText,
                                         bool cellIsVisible)
            {
                // 編集できない様にする。
                this.TextBox.Enabled = false;
            }
        }
    }
}
