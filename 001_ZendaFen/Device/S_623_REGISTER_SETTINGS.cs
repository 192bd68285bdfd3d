using System.Runtime.InteropServices;

namespace ZendaFen
{
    [StructLayout(LayoutKind.Sequential)]
    public partial struct S_623_REGISTER_SETTINGS
    {
        public uint m_Antenna_Count;
        public uint m_dwBufSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
        public byte[] m_pbBuffer;
    }
}
