using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Microsoft.Win32.SafeHandles;

namespace KbwToCcidSwitchApi
{
    internal sealed class DeviceInfoSet : IDisposable
    {
        internal DeviceInfoSet(Guid classGuid, NativeSetupApi.DeviceInfoSetFlags flags, string enumerator)
        {
            Handle = NativeSetupApi.GetClassDevices(ref classGuid, enumerator, IntPtr.Zero, flags);
            if (Handle.IsInvalid)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        internal DeviceInfoSet()
        {
            Handle = NativeSetupApi.CreateDeviceInfoList(IntPtr.Zero, IntPtr.Zero);
            if (Handle.IsInvalid)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        internal DeviceInfoSetHandle Handle { get; private set; }

        public void Dispose()
        {
            Handle.Dispose();
        }
    }

    internal sealed class DeviceInfoSetHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private DeviceInfoSetHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return NativeSetupApi.DestroyDeviceInfoList(handle);
        }
    }
}
