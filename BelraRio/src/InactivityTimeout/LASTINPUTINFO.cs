using System;
using System.Runtime.InteropServices;

namespace BelraRio.InactivityTimeout
{
    /// <summary>
    /// user32's LASTINPUTINFO: its size, and the tick count of the last input
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LASTINPUTINFO
    {
        public UInt32 cbSize;
        public UInt32 dwTime;
    }
}
