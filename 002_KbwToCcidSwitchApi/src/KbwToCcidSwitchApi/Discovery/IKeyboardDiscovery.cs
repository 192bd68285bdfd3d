using System.Collections.Generic;

namespace KbwToCcidSwitchApi.Discovery
{
    public interface IKeyboardDiscovery
    {
        IEnumerable<KeyboardData> ListSyriVioCcidSwitchKeyboards(uint pid);
    }
}
