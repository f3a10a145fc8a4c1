/*
 * Wraps two kernel32 calls and the .NET OS version to read and set local system information.
 * Time.SetTime copies a DateTime field by field into a SYSTEMTIME, passes it to SetLocalTime, and
 * turns any exception into false. OSInfo.GetOSName maps Environment.OSVersion to a Windows name
 * without native calls, while GetOSProductType has GetVersionEx fill an OSVERSIONINFOEX and maps
 * its product-type byte to a label. The classes share no state, and each call stands alone.
 */
using System;
using System.Runtime.InteropServices;

namespace DALREBEX.Win32
{
    /// <summary>
    /// 系統時間 (kernel32 SetLocalTime). Off Windows the call is not there and SetTime gives false.
    /// </summary>
    public class Time
    {
        /// <summary>
        /// Sequential layout keeps these eight ushort fields in the order the native SYSTEMTIME
        /// expects, so reordering them would shift every value into the wrong slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        /// <summary>
        /// SetLastError = true lets a caller read the failure code through
        /// Marshal.GetLastWin32Error after a false return.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// 設定本機時間; true when Windows took it.
        /// </summary>
        public static bool SetTime(DateTime localTime)
        {
            SYSTEMTIME st = new SYSTEMTIME();
            st.wYear = (ushort)localTime.Year;
            st.wMonth = (ushort)localTime.Month;
            // DayOfWeek counts from Sunday = 0, the same numbering SYSTEMTIME uses.
            st.wDayOfWeek = (ushort)localTime.DayOfWeek;
            st.wDay = (ushort)localTime.Day;
            st.wHour = (ushort)localTime.Hour;
            st.wMinute = (ushort)localTime.Minute;
            st.wSecond = (ushort)localTime.Second;
            // Every field fits in a ushort, since DateTime keeps years in 1-9999 and milliseconds
            // in 0-999.
            st.wMilliseconds = (ushort)localTime.Millisecond;
            try
            {
                // Where kernel32 or its entry point cannot be loaded, the exception lands in the
                // catch below and the result is false.
                return SetLocalTime(ref st);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 作業系統資訊
    /// </summary>
    public class OSInfo
    {
        /// <summary>
        /// CharSet.Unicode with ByValTStr of 128 stores szCSDVersion inline as 128 UTF-16
        /// characters, which fixes the struct size that Marshal.SizeOf reports below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        /// <summary>
        /// These are the only wProductType values GetOSProductType names; any other byte falls
        /// through to the empty string.
        /// </summary>
        private const byte VER_NT_WORKSTATION = 1;
        private const byte VER_NT_DOMAIN_CONTROLLER = 2;
        private const byte VER_NT_SERVER = 3;

        /// <summary> 作業系統名稱 </summary>
        public static string GetOSName()
        {
            OperatingSystem os = Environment.OSVersion;
            // A non-NT platform returns its platform name plus the full version, with no lookup.
            if (os.Platform != PlatformID.Win32NT)
                return os.Platform.ToString() + " " + os.Version.ToString();
            Version v = os.Version;
            if (v.Major == 5 && v.Minor == 0) return "Windows 2000";
            if (v.Major == 5 && v.Minor == 1) return "Windows XP";
            if (v.Major == 5 && v.Minor == 2) return "Windows Server 2003";
            if (v.Major == 6 && v.Minor == 0) return "Windows Vista";
            if (v.Major == 6 && v.Minor == 1) return "Windows 7";
            if (v.Major == 6 && v.Minor == 2) return "Windows 8";
            if (v.Major == 6 && v.Minor == 3) return "Windows 8.1";
            if (v.Major == 10) return "Windows 10";
            // Any NT version not matched above, such as major 6 with minor 4, falls back to
            // "Windows NT " plus the full version string.
            return "Windows NT " + v.ToString();
        }

        /// <summary> Workstation / Domain Controller / Server (GetVersionEx wProductType) </summary>
        public static string GetOSProductType()
        {
            try
            {
                OSVERSIONINFOEX info = new OSVERSIONINFOEX();
                // GetVersionEx reads dwOSVersionInfoSize to tell which structure it was given, so
                // this must be set before the call or the call can fail.
                info.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
                // A failed call returns an empty string, the same result as an unknown product
                // type or an exception.
                if (!GetVersionEx(ref info)) return "";
                switch (info.wProductType)
                {
                    case VER_NT_WORKSTATION: return "Workstation";
                    case VER_NT_DOMAIN_CONTROLLER: return "Domain Controller";
                    case VER_NT_SERVER: return "Server";
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
