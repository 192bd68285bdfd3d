/*
 * Filters the listed keyboards down to those whose interface path names vendor 24f0, the given
 * product ID and interface mi_03. One overload uses the default keyboard listing, and the other
 * lists devices for a caller-chosen interface class GUID.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace KbwToCcidSwitchApi.Discovery
{
    public partial class KeyboardDiscovery : IKeyboardDiscovery
    {
        #region Discovery
        public virtual IEnumerable<KeyboardData> ListSyriVioCcidSwitchKeyboards(uint pid)
        {
            // Formats the ID as at least four uppercase hex digits, so pid 0x1A gives "001A";
            // IgnoreCase still lets lowercase paths match.
            var pidHex = pid.ToString("X4");
            var regexString = @"^\\\\\?\\hid#vid_24f0&pid_" + pidHex + @"&mi_03.*$";
            var regex = new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, TimeSpan.FromSeconds(1));
            // Results are lazy: devices are listed and tested only as the caller enumerates.
            foreach (var device in ListKeyboards())
            {
                if (regex.IsMatch(device.DeviceFileInstancePath))
                {
                    yield return device;
                }
            }
        }

        public virtual IEnumerable<KeyboardData> ListSyriVioCcidSwitchKeyboards(uint pid, Guid interfaceClassGuid)
        {
            var pidHex = pid.ToString("X4");
            var regexString = @"^\\\\\?\\hid#vid_24f0&pid_" + pidHex + @"&mi_03.*$";
            var regex = new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, TimeSpan.FromSeconds(1));
            foreach (var device in ListKeyboards(interfaceClassGuid))
            {
                if (regex.IsMatch(device.DeviceFileInstancePath))
                {
                    yield return device;
                }
            }
        }
        #endregion
    }
}
