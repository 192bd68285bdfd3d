using System;
using System.Runtime.InteropServices;
using System.Text;

using KbwToCcidSwitchApi;

internal static partial class SetupApi
{
    private const string KeyboardInterfaceClassGuid = "{884b96c3-56ef-11d1-bc8c-00a0c91405dd}";

    internal static string GetSerialNumber(DeviceInfo deviceInfo)
    {
        string usbDevicePath = deviceInfo.GrandparentDeviceInstancePath;
        return usbDevicePath.Substring(usbDevicePath.LastIndexOf('\\') + 1);
    }

    internal static string GetDevicePath(DeviceInfoSet deviceInfoSet, NativeSetupApi.DeviceInterfaceData interfaceData)
    {
        int requiredSize;
        if (!NativeSetupApi.GetDeviceInterfaceDetail(deviceInfoSet.Handle.DangerousGetHandle(), ref interfaceData, IntPtr.Zero, 0, out requiredSize, IntPtr.Zero)
            && Marshal.GetLastWin32Error() != NativeSetupApi.InsufficientBufferError)
        {
            return string.Empty;
        }

        IntPtr detailData = Marshal.AllocHGlobal(requiredSize);
        try
        {
            Marshal.WriteInt32(detailData, IntPtr.Size == 8 ? 8 : 6);
            return NativeSetupApi.GetDeviceInterfaceDetail(deviceInfoSet.Handle.DangerousGetHandle(), ref interfaceData, detailData, requiredSize, out requiredSize, IntPtr.Zero)
                ? Marshal.PtrToStringUni(detailData + 4)
                : string.Empty;
        }
        finally
        {
            Marshal.FreeHGlobal(detailData);
        }
    }

    internal static Tuple<bool, NativeSetupApi.DeviceInfoData> GetDeviceInfo(DeviceInfoSet deviceInfoSet, int index)
    {
        NativeSetupApi.DeviceInfoData deviceData = new NativeSetupApi.DeviceInfoData(true);
        bool success = NativeSetupApi.EnumerateDeviceInfo(deviceInfoSet.Handle.DangerousGetHandle(), index, ref deviceData);
        return new Tuple<bool, NativeSetupApi.DeviceInfoData>(success, deviceData);
    }

    internal static string GetDeviceProperty(DeviceInfoSet deviceInfoSet, NativeSetupApi.DeviceInfoData deviceData, NativeSetupApi.DevicePropertyKey propertyKey)
    {
        int propertyType;
        int requiredSize;
        if (!NativeSetupApi.GetDeviceProperty(deviceInfoSet.Handle.DangerousGetHandle(), ref deviceData, ref propertyKey, out propertyType, null, 0, out requiredSize, 0)
            && Marshal.GetLastWin32Error() != NativeSetupApi.InsufficientBufferError)
        {
            return string.Empty;
        }

        byte[] buffer = new byte[requiredSize];
        return NativeSetupApi.GetDeviceProperty(deviceInfoSet.Handle.DangerousGetHandle(), ref deviceData, ref propertyKey, out propertyType, buffer, buffer.Length, out requiredSize, 0)
            ? Encoding.Unicode.GetString(buffer, 0, requiredSize).TrimEnd('\0')
            : string.Empty;
    }

    internal static string GetParentInstancePath(string instancePath)
    {
        using (var deviceInfoSet = new DeviceInfoSet())
        {
            NativeSetupApi.DeviceInfoData deviceData = new NativeSetupApi.DeviceInfoData(true);
            return NativeSetupApi.OpenDeviceInfo(deviceInfoSet.Handle.DangerousGetHandle(), instancePath, IntPtr.Zero, 0, ref deviceData)
                ? GetDeviceProperty(deviceInfoSet, deviceData, NativeSetupApi.DevicePropertyKeys.Parent)
                : string.Empty;
        }
    }
}
