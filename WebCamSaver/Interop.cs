using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace WebCamSaver
{
    /// <summary>
    /// Reads the system's screen-saver and monitor power-off timeouts through user32.
    /// </summary>
    internal static class Interop
    {
        #region Dll Imports
        private const uint SPI_GETSCREENSAVETIMEOUT = 0x000E;
        private const uint SPI_GETPOWEROFFTIMEOUT = 0x0050;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);
        #endregion
        #region Public Methods

        /// <summary>
        /// The power-off timeout less the screen-saver timeout. Throws Win32Exception where the
        /// system cannot tell: a failed call, no user32 (Mono on Linux), or a power-off that does
        /// not come after the saver starts, as when power-off is disabled.
        /// </summary>
        public static TimeSpan TimeFromScreensaverLaunchToMonitorPoweroff()
        {
            int saverSeconds = GetSystemParameter(SPI_GETSCREENSAVETIMEOUT);
            int powerOffSeconds = GetSystemParameter(SPI_GETPOWEROFFTIMEOUT);
            if (powerOffSeconds <= saverSeconds)
            {
                throw new Win32Exception("The monitor power-off time is not known.");
            }
            return TimeSpan.FromSeconds(powerOffSeconds - saverSeconds);
        }
        #endregion
        #region Private Methods

        private static int GetSystemParameter(uint action)
        {
            int value = 0;
            try
            {
                if (!SystemParametersInfo(action, 0, ref value, 0))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            catch (DllNotFoundException ex)
            {
                throw new Win32Exception(ex.Message);
            }
            catch (EntryPointNotFoundException ex)
            {
                throw new Win32Exception(ex.Message);
            }
            return value;
        }
        #endregion
    }
}
