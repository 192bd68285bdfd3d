using System;
using System.Runtime.InteropServices;

namespace KbwToCcidSwitchApi
{
    internal static class NativeSetupApi
    {
        internal const int InsufficientBufferError = 122;
        internal const int NoMoreItemsError = 259;

        [Flags]
        internal enum DeviceInfoSetFlags
        {
            Present = 0x02,
            DeviceInterface = 0x10
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct DeviceInfoData
        {
            public int Size;
            public Guid ClassGuid;
            public int DevInst;
            public IntPtr Reserved;

            public DeviceInfoData(bool initialize)
            {
                Size = initialize ? Marshal.SizeOf<DeviceInfoData>() : 0;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct DeviceInterfaceData
        {
            public int Size;
            public Guid InterfaceClassGuid;
            public int Flags;
            public IntPtr Reserved;

            public DeviceInterfaceData(bool initialize)
            {
                Size = initialize ? Marshal.SizeOf<DeviceInterfaceData>() : 0;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct DevicePropertyKey
        {
            public Guid Category;
            public int PropertyId;

            public DevicePropertyKey(string category, int propertyId)
            {
                Category = new Guid(category);
                PropertyId = propertyId;
            }
        }

        internal static class DevicePropertyKeys
        {
            internal static readonly DevicePropertyKey InstanceId = new DevicePropertyKey("78c34fc8-104a-4aca-9ea4-524d52996e57", 256);
            internal static readonly DevicePropertyKey Parent = new DevicePropertyKey("4340a6c5-93fa-4706-972c-7b648008a5a7", 8);
        }

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevsW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern DeviceInfoSetHandle GetClassDevices(ref Guid classGuid, string enumerator, IntPtr parentWindow, DeviceInfoSetFlags flags);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiCreateDeviceInfoList", SetLastError = true)]
        internal static extern DeviceInfoSetHandle CreateDeviceInfoList(IntPtr classGuid, IntPtr parentWindow);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList", SetLastError = true)]
        internal static extern bool DestroyDeviceInfoList(IntPtr deviceInfoSet);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo", SetLastError = true)]
        internal static extern bool EnumerateDeviceInfo(IntPtr deviceInfoSet, int memberIndex, ref DeviceInfoData deviceInfoData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInterfaces", SetLastError = true)]
        internal static extern bool EnumerateDeviceInterfaces(IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid interfaceClassGuid, int memberIndex, ref DeviceInterfaceData deviceInterfaceData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetailW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool GetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref DeviceInterfaceData deviceInterfaceData, IntPtr deviceInterfaceDetailData, int deviceInterfaceDetailDataSize, out int requiredSize, IntPtr deviceInfoData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDevicePropertyW", SetLastError = true)]
        internal static extern bool GetDeviceProperty(IntPtr deviceInfoSet, ref DeviceInfoData deviceInfoData, ref DevicePropertyKey propertyKey, out int propertyType, byte[] propertyBuffer, int propertyBufferSize, out int requiredSize, int flags);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiOpenDeviceInfoW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool OpenDeviceInfo(IntPtr deviceInfoSet, string deviceInstanceId, IntPtr parentWindow, int openFlags, ref DeviceInfoData deviceInfoData);

        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);

        [DllImport("hid.dll", EntryPoint = "HidD_SetFeature", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool SetFeature(IntPtr device, byte[] reportBuffer, int reportBufferLength);
    }
}
