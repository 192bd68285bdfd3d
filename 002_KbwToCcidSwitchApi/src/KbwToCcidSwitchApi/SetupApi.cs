using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using KbwToCcidSwitchApi;

internal static partial class SetupApi
{
    internal static IEnumerable<Tuple<int, NativeSetupApi.DeviceInterfaceData>> EnumerateDeviceInterfaces(DeviceInfoSet deviceInfoSet)
    {
        Boolean markedFinished;
        int i = -1;

        do
        {
            NativeSetupApi.DeviceInterfaceData interfaceData = new NativeSetupApi.DeviceInterfaceData(true);
            bool success = NativeSetupApi.EnumerateDevice(deviceInfoSet.Handle.DangerousGetHandle(), ++i, ref interfaceData);
            markedFinished = Marshal.GetLastWin32Error().Equals(NativeSetupApi.NoMoreItemsError());

            if (success)
            {
                yield return new Tuple<int, NativeSetupApi.DeviceInterfaceData>(i, interfaceData);
            }
        } while (!markedFinished);
    }

    internal static IEnumerable<Tuple<int, NativeSetupApi.DeviceInfoData>> EnumerateDeviceInfo(DeviceInfoSet deviceInfoSet, Guid interfaceClassGuid)
    {
        Boolean markedFinished;
        int i = -1;

        do
        {
            NativeSetupApi.DeviceInfoData device = new NativeSetupApi.DeviceInfoData(true);
            bool success = NativeSetupApi.EnumerateDevice(deviceInfoSet.Handle.DangerousGetHandle(), IntPtr.Zero, ref interfaceClassGuid, ++i, ref device);
            markedFinished = Marshal.GetLastWin32Error().Equals(NativeSetupApi.NoMoreItemsError());

            if (success)
            {
                yield return new Tuple<int, NativeSetupApi.DeviceInfoData>(i, device);
            }
        } while (!markedFinished);
    }

    internal static IEnumerable<KeyboardData> ListKeyboards(string interfaceClassGuid = null)
    {
        foreach (var device in ListKeyboardDevices(interfaceClassGuid))
        {
            string serialNumber = GetSerialNumber(device.Item2);

            yield return new KeyboardData
            {
                DeviceFileInstancePath = device.Item1,
                DeviceInstancePath = device.Item2.DeviceInstancePath,
                ParentDeviceInstancePath = device.Item2.ParentDeviceInstancePath,
                GrandParentDeviceInstancePath = device.Item2.GrandparentDeviceInstancePath,
                SerialNumber = serialNumber
            };
        }
    }

    internal static IEnumerable<Tuple<string, DeviceInfo>> ListKeyboardDevices(string classGuid = null)
    {
        Guid interfaceClassGuid = new Guid(classGuid ?? GetInterfaceClassGuid());

        using (var deviceInfoSet = new DeviceInfoSet(interfaceClassGuid, NativeSetupApi.DeviceInfoSetFlags.Present | NativeSetupApi.DeviceInfoSetFlags.DeviceInterface, null))
        {
            foreach (var deviceEntry in EnumerateDeviceInfo(deviceInfoSet, interfaceClassGuid))
            {
                string interfacePath = GetDevicePath(deviceInfoSet, deviceEntry.Item2);
                Tuple<bool, NativeSetupApi.DeviceInterfaceData> interfaceEntry = GetDeviceInterface(deviceInfoSet, deviceEntry.Item1);
                string instancePath = (interfaceEntry.Item1)
                    ? GetDeviceProperty(deviceInfoSet, interfaceEntry.Item2, NativeSetupApi.DevicePropertyKeys.InstanceId)
                    : string.Empty;
                string parentPath = (interfaceEntry.Item1)
                    ? GetDeviceProperty(deviceInfoSet, interfaceEntry.Item2, NativeSetupApi.DevicePropertyKeys.Parent)
                    : string.Empty;
                string grandparentPath = (interfaceEntry.Item1)
                    ? GetParentInstancePath(parentPath)
                    : string.Empty;

                DeviceInfo deviceInfo = new DeviceInfo
                {
                    DeviceInstancePath = instancePath,
                    ParentDeviceInstancePath = parentPath,
                    GrandparentDeviceInstancePath = grandparentPath
                };

                yield return new Tuple<string, DeviceInfo>(interfacePath, deviceInfo);
            }
        }
    }
}
