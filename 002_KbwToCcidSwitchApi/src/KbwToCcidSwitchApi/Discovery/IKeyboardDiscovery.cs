using System;
using System.Collections.Generic;

namespace KbwToCcidSwitchApi.Discovery
{
    public interface IKeyboardDiscovery
    {
        IEnumerable<KeyboardData> ListSyriVioCcidSwitchKeyboards(uint pid);

        IEnumerable<KeyboardData> ListSyriVioCcidSwitchKeyboards(uint pid, Guid interfaceClassGuid);
    }
}
