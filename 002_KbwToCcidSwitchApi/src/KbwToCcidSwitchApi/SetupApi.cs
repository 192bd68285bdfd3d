/*
 * Lists present keyboard interfaces through SetupAPI, each with its interface path, instance,
 * parent and grandparent paths and serial number. ListKeyboardDevices opens a device info set,
 * walks its interfaces and resolves each one's device properties, and ListKeyboards turns each
 * result into a KeyboardData. Every method here is a lazy iterator, so the native calls run only
 * while the caller iterates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using KbwToCcidSwitchApi;

internal static partial class SetupApi
{
    internal static IEnumerable<Tuple<int, NativeSetupApi.DeviceInfoData>> EnumerateDeviceInfo(DeviceInfoSet deviceInfoSet)
    {
        bool markedFinished;
        // Starts at -1 because the index is pre-incremented inside the call, so the first query
        // uses index 0.
        int i = -1;

        do
        {
            NativeSetupApi.DeviceInfoData device = new NativeSetupApi.DeviceInfoData(true);
            bool success = NativeSetupApi.EnumerateDeviceInfo(deviceInfoSet.Handle.DangerousGetHandle(), ++i, ref device);
            // Only the no-more-items error ends the loop; any other failed index is skipped and
            // the next index is tried.
            markedFinished = Marshal.GetLastWin32Error() == NativeSetupApi.NoMoreItemsError;

            if (success)
            {
                yield return new Tuple<int, NativeSetupApi.DeviceInfoData>(i, device);
            }
        } while (!markedFinished);
    }

    internal static IEnumerable<Tuple<int, NativeSetupApi.DeviceInterfaceData>> EnumerateDeviceInterfaces(DeviceInfoSet deviceInfoSet, Guid interfaceClassGuid)
    {
        bool markedFinished;
        int i = -1;

        do
        {
            NativeSetupApi.DeviceInterfaceData interfaceData = new NativeSetupApi.DeviceInterfaceData(true);
            bool success = NativeSetupApi.EnumerateDeviceInterfaces(deviceInfoSet.Handle.DangerousGetHandle(), IntPtr.Zero, ref interfaceClassGuid, ++i, ref interfaceData);
            markedFinished = Marshal.GetLastWin32Error() == NativeSetupApi.NoMoreItemsError;

            if (success)
            {
                // The index is returned with the data so that ListKeyboardDevices can look up
                // device info at the same position.
                yield return new Tuple<int, NativeSetupApi.DeviceInterfaceData>(i, interfaceData);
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
        // A null argument falls back to KeyboardInterfaceClassGuid; a string that is not a valid
        // GUID makes the Guid constructor throw.
        Guid interfaceClassGuid = new Guid(classGuid ?? KeyboardInterfaceClassGuid);

        // The set holds only present devices exposing this interface class. The using block keeps
        // it open while the caller iterates and disposes it when enumeration ends or the
        // enumerator is disposed.
        using (var deviceInfoSet = new DeviceInfoSet(interfaceClassGuid, NativeSetupApi.DeviceInfoSetFlags.Present | NativeSetupApi.DeviceInfoSetFlags.DeviceInterface, null))
        {
            foreach (var interfaceEntry in EnumerateDeviceInterfaces(deviceInfoSet, interfaceClassGuid))
            {
                string interfacePath = GetDevicePath(deviceInfoSet, interfaceEntry.Item2);
                // Device info is fetched at the interface's enumeration index; Item1 says whether
                // that lookup succeeded.
                Tuple<bool, NativeSetupApi.DeviceInfoData> deviceEntry = GetDeviceInfo(deviceInfoSet, interfaceEntry.Item1);
                // If the lookup failed, the instance, parent and grandparent paths are all left
                // empty instead of throwing.
                string instancePath = deviceEntry.Item1
                    ? GetDeviceProperty(deviceInfoSet, deviceEntry.Item2, NativeSetupApi.DevicePropertyKeys.InstanceId)
                    : string.Empty;
                string parentPath = deviceEntry.Item1
                    ? GetDeviceProperty(deviceInfoSet, deviceEntry.Item2, NativeSetupApi.DevicePropertyKeys.Parent)
                    : string.Empty;
                // The grandparent is resolved from the parent's instance path, one level further
                // up the device tree.
                string grandparentPath = deviceEntry.Item1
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
