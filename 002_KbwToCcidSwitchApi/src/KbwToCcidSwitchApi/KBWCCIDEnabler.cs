using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using KbwToCcidSwitchApi.Discovery;

namespace KbwToCcidSwitchApi
{
    public static class KBWCCIDEnabler
    {
        private const uint GenericReadWrite = 0xC0000000;
        private const uint FileShareReadWrite = 0x00000003;
        private const uint OpenExisting = 3;
        private const byte SwitchReportId = 0x00;
        private const byte KeyboardWedgeMode = 0x00;
        private const byte CcidMode = 0x01;
        private static readonly uint[] CcidSwitchProductIds = { 0x5127 };
        private static readonly uint[] ApolloProductIds = { 0x5427 };

        public static void EnableAll(bool includeApollo)
        {
            SwitchKeyboards(CcidSwitchProductIds, CcidMode);
            if (includeApollo)
            {
                SwitchKeyboards(ApolloProductIds, CcidMode);
            }
        }

        public static void DisableApolloKeyboards()
        {
            SwitchKeyboards(ApolloProductIds, KeyboardWedgeMode);
        }

        private static void SwitchKeyboards(uint[] productIds, byte mode)
        {
            IKeyboardDiscovery discovery = new KeyboardDiscovery();
            foreach (uint productId in productIds)
            {
                foreach (KeyboardData keyboard in discovery.ListSyriVioCcidSwitchKeyboards(productId))
                {
                    SendSwitchRequest(keyboard.DeviceFileInstancePath, mode);
                }
            }
        }

        private static void SendSwitchRequest(string devicePath, byte mode)
        {
            IntPtr device = NativeSetupApi.CreateFile(devicePath, GenericReadWrite, FileShareReadWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            if (device == new IntPtr(-1))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            try
            {
                byte[] report = { SwitchReportId, mode };
                if (!NativeSetupApi.SetFeature(device, report, report.Length))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                NativeSetupApi.CloseHandle(device);
            }
        }
    }
}
