/*
 * Static helpers for printer setup that install a driver INF, list installed printer drivers and
 * create or update a printer through WMI. A driver INF can be installed in two ways: installINF
 * runs Windows' InfDefaultInstall.exe as a child process, and installINF2 calls SetupCopyOEMInf
 * directly. GetDriverNames reads Win32_PrinterDriver, and addDev writes a Win32_Printer bound to a
 * given port and driver name. None of the methods calls another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace install_test_lib
{
    class addDevice
    {
        [DllImport("Setupapi.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void InstallHinfSection([In]IntPtr hwnd, [In]IntPtr MHandle, [In][MarshalAs(UnmanagedType.LPWStr)]string cmdline, int ncmdshow);

        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupCopyOEMInf(
           string sourceInfFileName,
           string oemSourceMediaLocation,
           int oemSourceMediaType,
           int copyStyle,
           string destinationInfFileName,
           int destinationInfFileNameSize,
           ref int requiredSize,
           string destinationInfFileNameComponent);

        /// <summary>
        /// Creates or updates a Win32_Printer whose DeviceID is printername; a failure goes on to
        /// the caller.
        /// </summary>
        public static void addDev(string printername, string portname, string printerdriver)
        {
            try
            {                
                ManagementClass printerClass = new ManagementClass("Win32_Printer");
                var printer = printerClass.CreateInstance();

                // If WMI hands back no instance, the method returns quietly and no printer is
                // created.
                if (printer == null) return;

                printer["PortName"] = portname;
                printer["DriverName"] = printerdriver;
                printer["DeviceID"] = printername;



                PutOptions putOptions = new PutOptions();
                // UpdateOrCreate makes an existing printer with the same DeviceID get its port and
                // driver replaced rather than raising an error.
                putOptions.Type = PutType.UpdateOrCreate;
                printer.Put(putOptions);
            }
            catch (Exception) { throw; }
        }

        public static string inf_path = "";
        public static void installINF(string path_inf)
        {
            // This holds the Windows folder, not System32, for example C:\Windows, so the tool
            // path becomes C:\Windows\System32\InfDefaultInstall.exe.
            string path_sys32 = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            try
            {
                Process pro_exte = new Process();
                pro_exte.StartInfo.UseShellExecute = false;
                pro_exte.StartInfo.CreateNoWindow = true;
                pro_exte.StartInfo.RedirectStandardOutput = true;
                pro_exte.StartInfo.RedirectStandardError = true;
                pro_exte.StartInfo.FileName = path_sys32 + "\\System32\\InfDefaultInstall.exe";
                // Quotes keep a path with spaces as one argument.
                pro_exte.StartInfo.Arguments = "\"" + path_inf + "\"";
                pro_exte.Start();
                pro_exte.WaitForExit();
                // A nonzero exit code is only shown in a message box; the caller gets no result
                // either way.
                if (pro_exte.ExitCode != 0)
                {
                    System.Windows.Forms.MessageBox.Show("exitcode is "+ pro_exte.ExitCode);
                }
                pro_exte.Dispose();
            }
            catch (Exception ee) { System.Windows.Forms.MessageBox.Show("ee is "+ ee.Message); }
        }
        public static bool installINF2(string path_inf)
        {
            int size = 0;
            // The first call passes no destination buffer; on failure size can hold the length the
            // call wanted.
            bool flag = addDevice.SetupCopyOEMInf(path_inf, null, 1, 0, null, 0, ref size, null);
            if (!flag)
            {
                int nError = Marshal.GetLastWin32Error();
                // Every failure shows the Win32 error code, including the one that leads to a
                // retry.
                MessageBox.Show("inf code is "+ nError);
                // 122 is ERROR_INSUFFICIENT_BUFFER, so the call is repeated with a buffer of the
                // reported size.
                if (122 == nError)
                {
                    char[] destinationFullPath = new char[size];
                    flag = addDevice.SetupCopyOEMInf(path_inf, null, 1, 0, new string(destinationFullPath), size, ref size, null);

                }

            }
            // True if either the first call or the retry succeeded.
            return flag;
        }
        public static List<string> GetDriverNames()
        {
            List<string> driver_names = new List<string>();


            SelectQuery query1 = new SelectQuery("Win32_PrinterDriver");
            ManagementObjectSearcher mosearcher1 = new ManagementObjectSearcher(query1);
            foreach (ManagementObject devicedvr in mosearcher1.Get())
            {
                object name = devicedvr["name"];
                string driver_name = string.Empty;
                if (name != null)
                {
                    // Driver names read like "Name,3,Windows x64"; only the part before the first
                    // comma is kept. A driver installed for several environments therefore appears
                    // more than once.
                    driver_name = name.ToString().Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries)[0];
                    driver_names.Add(driver_name);
                }
            }
            return driver_names;
        }

    }
}
