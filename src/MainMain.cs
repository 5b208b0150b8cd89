/*
 * Runs a startup sequence for the uploader and declares native interop for the update libraries.
 * The constructor first shows a modal caution dialog, then asks a native library for the OS
 * number. If that number contains either of two substrings, it starts two background threads: one
 * adds netsh firewall rules for a fixed set of programs, and the other launches a local DHCP
 * server. Regardless of the check, a third thread runs DllController.exe and, if it exits with
 * code zero, shows the Main form. DllAccess wraps the native entry points and builds the host name
 * and IP that are passed to initialization.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

namespace IUploader
{
    public partial class MainMain : Form
    {
        public MainMain()
        {
            // The caution dialog is shown modally before InitializeComponent, so none of the later
            // steps begin until the user presses OK.
            var msg = new MessageForm();
            msg.StartPosition = FormStartPosition.CenterScreen;
            msg.ShowDialog();

            InitializeComponent();

            string netName;
            // When the OS number query fails, no firewall or DHCP threads start, but
            // DllController.exe is still launched.
            if (DllController.DllAccess.WSGetOSPGNumberEx(out netName) == DllController.DllAccess.WS_ERR.WS_NONE)
            {
                // Both branches do the same thing, so a number containing either substring starts
                // the firewall and DHCP threads.
                if (netName.Contains("1950121"))
                {
                    // These threads are never joined, so the firewall rules, the DHCP server and
                    // DllController.exe start independently with no ordering between them.
                    var tFirewall = new Thread(_FirewallPortOpen);
                    tFirewall.Start();

                    var tDhcpServer = new Thread(_ExeDHCPServer);
                    tDhcpServer.Start();
                }
                else if (netName.Contains("1451450"))
                {
                    var tFirewall = new Thread(_FirewallPortOpen);
                    tFirewall.Start();

                    var tDhcpServer = new Thread(_ExeDHCPServer);
                    tDhcpServer.Start();
                }
            }

            var t = new Thread(_ExeDllController);
            t.Start();
        }

        /// <summary>
        /// Firewall Open
        /// </summary>
        private void _FirewallPortOpen()
        {
            // netsh is called by its full System32 path rather than looked up on PATH.
            string Filename = "C:\\Windows\\System32\\netsh.exe";

            // One Process object is shared across all the rule calls below; each call only changes
            // its arguments before starting it again.
            Process ExeProcess = new Process();
            ExeProcess.StartInfo.FileName = Filename;
            ExeProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            // Five program names times four drive letters gives 20 calls, and each call adds four
            // rules, for 80 netsh invocations in total.
            _FirewallPortOpenMain(ExeProcess, "IUploader", "E");
            _FirewallPortOpenMain(ExeProcess, "IUploader", "F");
            _FirewallPortOpenMain(ExeProcess, "IUploader", "G");
            _FirewallPortOpenMain(ExeProcess, "IUploader", "H");

            _FirewallPortOpenMain(ExeProcess, "DllController", "E");
            _FirewallPortOpenMain(ExeProcess, "DllController", "F");
            _FirewallPortOpenMain(ExeProcess, "DllController", "G");
            _FirewallPortOpenMain(ExeProcess, "DllController", "H");

            _FirewallPortOpenMain(ExeProcess, "N2KUploader", "E");
            _FirewallPortOpenMain(ExeProcess, "N2KUploader", "F");
            _FirewallPortOpenMain(ExeProcess, "N2KUploader", "G");
            _FirewallPortOpenMain(ExeProcess, "N2KUploader", "H");

            _FirewallPortOpenMain(ExeProcess, "nwuppg_windowsxp", "E");
            _FirewallPortOpenMain(ExeProcess, "nwuppg_windowsxp", "F");
            _FirewallPortOpenMain(ExeProcess, "nwuppg_windowsxp", "G");
            _FirewallPortOpenMain(ExeProcess, "nwuppg_windowsxp", "H");

            _FirewallPortOpenMain(ExeProcess, "sDHCPServer", "E");
            _FirewallPortOpenMain(ExeProcess, "sDHCPServer", "F");
            _FirewallPortOpenMain(ExeProcess, "sDHCPServer", "G");
            _FirewallPortOpenMain(ExeProcess, "sDHCPServer", "H");
            ExeProcess.Dispose();

            //Open the firewall setting wait
            Thread.Sleep(1000);
        }
        /// <summary>
        /// Adds four allow rules for one program on one drive: UDP in, UDP out, TCP in and TCP out,
        /// all on the public profile with any address and port. For example, name "IUploader" and
        /// drive "E" give a rule named "IUploaderE(UDP-In)" for E:\UPLOADER\IUploader.exe.
        /// </summary>
        private void _FirewallPortOpenMain(Process process, string name, string drive)
        {
            process.StartInfo.Arguments = "advfirewall firewall add rule name=" + name + drive + "(UDP-In) dir=in action=allow program=" + drive + ":\\UPLOADER\\" + name + ".exe profile=public remoteip=any localport=any remoteport=any protocol=udp";
            // Start returns without waiting, so the four netsh commands may still be running when
            // the next one begins.
            process.Start();

            process.StartInfo.Arguments = "advfirewall firewall add rule name=" + name + drive + "(UDP-Out) dir=out action=allow program=" + drive + ":\\UPLOADER\\" + name + ".exe profile=public remoteip=any localport=any remoteport=any protocol=udp";
            process.Start();

            process.StartInfo.Arguments = "advfirewall firewall add rule name=" + name + drive + "(TCP-In) dir=in action=allow program=" + drive + ":\\UPLOADER\\" + name + ".exe profile=public remoteip=any localport=any remoteport=any protocol=tcp";
            process.Start();

            process.StartInfo.Arguments = "advfirewall firewall add rule name=" + name + drive + "(TCP-Out) dir=out action=allow program=" + drive + ":\\UPLOADER\\" + name + ".exe profile=public remoteip=any localport=any remoteport=any protocol=tcp";
            process.Start();
        }

        /// <summary>
        /// DHCP Server Enable
        /// </summary>
        private void _ExeDHCPServer()
        {
            // The relative path resolves against the process working directory, not the directory
            // of the executable.
            string Filename = ".\\sDHCPServer.exe";

            Process ExeProcess = new Process();
            ExeProcess.StartInfo.FileName = Filename;
            ExeProcess.StartInfo.Arguments = "";
            ExeProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            ExeProcess.Start();
            // Dispose releases this handle only; the DHCP server keeps running on its own.
            ExeProcess.Dispose();
        }

        /// <summary>
        /// shelling
        /// </summary>
        private void _ExeDllController()
        {
            string Filename = ".\\DllController.exe";

            Process ExeProcess = new Process();
            ExeProcess.StartInfo.FileName = Filename;
            ExeProcess.StartInfo.Arguments = "";

            // WaitForExit blocks this background thread until DllController.exe ends, and its exit
            // code decides the next step.
            ExeProcess.Start();
            ExeProcess.WaitForExit();

            // An exit code of zero opens the Main form; any other code ends the application
            // without showing it.
            if (ExeProcess.ExitCode == 0)
            {
                _ExeLauncher();
            }
            else
            {
                Application.Exit();
            }
            ExeProcess.Dispose();
        }

        private void _ExeLauncher()
        {
            // The Main form is shown modally from the background thread that waited on
            // DllController.exe.
            var form = new Main();
            form.ShowDialog();
        }
    }
}

namespace DllController
{
    /// <summary>
    /// Declares P/Invoke signatures for two native libraries, plus helpers that prepare their
    /// arguments.
    /// </summary>
    public static class DllAccess
    {
        public const byte SIZEOF_NAME = 0x20;
        public const byte SIZEOF_SOFT_VER = 0x20;

        /// <summary>
        /// This entry point is private and is reached only through InitializeNN3Dll, which builds
        /// the host, ip and backup path buffers.
        /// </summary>
        [DllImport("InitialDll.dll", EntryPoint = "InitialNN3Dlls")]
        private static extern bool InitialNN3Dlls(byte[] host, byte[] ip, byte[] bkpath);
        [DllImport("InitialDll.dll", EntryPoint = "EndNN3Dlls")]
        public static extern void EndNN3Dlls();
        [DllImport("InitialDll.dll", EntryPoint = "GetNumOfProduct")]
        public static extern int GetNumOfProduct();
        [DllImport("InitialDll.dll", EntryPoint = "GetProduct")]
        public static extern bool GetProduct(int instance, ref PRODUCT product);
        [DllImport("InitialDll.dll", EntryPoint = "GetConetctProductInfo")]
        public static extern bool GetConetctProductInfo(byte[] uniqueID);
        [DllImport("InitialDll.dll", EntryPoint = "ShutdownDll")]
        public static extern void ShutdownDll(int status);
        [DllImport("InitialDll.dll", EntryPoint = "SleepSystem")]
        public static extern void SleepSystem();
        [DllImport("InitialDll.dll", EntryPoint = "RebootSystem")]
        public static extern void RebootSystem();
        [DllImport("InitialDll.dll", EntryPoint = "RequestProductInfo")]
        public static extern void RequestProductInfo();

        [DllImport("NN3DllsForN2KUploader.dll", EntryPoint = "WSGetOSPGNumber")]
        public static extern WS_ERR WSGetOSPGNumber(byte[] osnum, int size);

        public enum PRODUCT_IS : byte
        {
            PRODUCT_IS_DIRECT = 0x00,
            PRODUCT_IS_RELAY = 0x01,
            PRODUCT_IS_OWN = 0x02,
        };
        /// <summary>
        /// Each array is marshalled inline with the fixed length given in SizeConst, so the managed
        /// layout matches the native struct.
        /// </summary>
        public struct PRODUCT
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] UniqueID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] ProductName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] Nickname;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] PresentVersion;
            public PRODUCT_IS IsMyProduct;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] IpAddress;
        };

        public enum WS_ERR
        {
            WS_NONE = 0,
            WS_TRUE,                /* TRUE */
            WS_FALSE,               /* FALSE */
            WS_ARGNULL,
            WS_ARG_ILLEGAL,
            WS_EWF_NOVOLUME,
            WS_EWF_HANDLE,
            WS_EWF_EFAILURE,
            WS_EWF_DFAILURE,
            WS_EWF_DEFAILURE,
        };
        /// <summary>
        /// Chooses a host name and IPv4 bytes and passes them, along with the fixed backup path, to
        /// the native initializer, returning its result.
        /// </summary>
        public static bool InitializeNN3Dll()
        {
            byte[] namebuf = new byte[SIZEOF_NAME];
            byte[] ipbuf = new byte[4];

            string hostName = System.Net.Dns.GetHostName();
            string name = "";

            // If the first line of this file is present, it overrides the generated name. A file
            // that exists but is empty leaves the name empty.
            if (System.IO.File.Exists(@"d:\DATA\hostname.dat"))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(@"d:\DATA\hostname.dat"))
                {
                    if (!(reader.EndOfStream))
                    {
                        name = reader.ReadLine();
                    }
                }
            }

            IPHostEntry host = System.Net.Dns.GetHostEntry(hostName);
            IPAddress[] addresses = host.AddressList;
            IPAddress address = new IPAddress(0);
            int i;
            // Takes the first address whose first two bytes are 172.31. If none matches, ipbuf
            // keeps the bytes of the last address in the list.
            for (i = 0; i < addresses.Length; i++)
            {
                address = addresses[i];
                ipbuf = address.GetAddressBytes();
                if (ipbuf[0] == 172 && ipbuf[1] == 31)
                {
                    break;
                }
            }
            byte[] backupPath = System.Text.Encoding.ASCII.GetBytes(@"D:\DATA\");

            if (name.Length <= 0)
            {
                name = "MF" + ipbuf[2].ToString("d03") + ipbuf[3].ToString("d03");
            }
            // namebuf is replaced by the ASCII bytes of the name, so its length follows the name
            // rather than SIZEOF_NAME.
            namebuf = System.Text.Encoding.ASCII.GetBytes(name);
            return InitialNN3Dlls(namebuf, ipbuf, backupPath);
        }

        /// <summary>
        /// Get OS Number
        /// </summary>
        /// <param name="osnumber">OS Number</param>
        /// <returns></returns>
        public static WS_ERR WSGetOSPGNumberEx(out string osnumber)
        {
            // 14bytes * 2 = 28.
            byte[] osNum = new byte[28];
            WS_ERR ret = WSGetOSPGNumber(osNum, 28);
            // The buffer is decoded as UTF-16, so 28 bytes become 14 characters.
            string osn = System.Text.Encoding.Unicode.GetString(osNum);

            // TrimEnd strips the trailing nulls left when the number is shorter than 14 characters.
            osnumber = osn.TrimEnd('\0');

            return ret;
        }
    }
}
