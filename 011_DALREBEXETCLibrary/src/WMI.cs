using System;
using System.Management;

namespace DALREBEX.ETCLibrary
{
    /// <summary>
    /// WMI 查詢本機資訊
    /// </summary>
    public class WMI
    {
        /// <summary>
        /// CPU 位址寬度 (Win32_Processor.AddressWidth, "32" or "64"). Where WMI is not there
        /// (mono), the width of the operating system is given.
        /// </summary>
        public static string GetCPU_AddressWidth()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT AddressWidth FROM Win32_Processor"))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        return Convert.ToString(mo["AddressWidth"]);
                    }
                }
            }
            catch (Exception)
            {
            }
            return Environment.Is64BitOperatingSystem ? "64" : "32";
        }
    }
}
