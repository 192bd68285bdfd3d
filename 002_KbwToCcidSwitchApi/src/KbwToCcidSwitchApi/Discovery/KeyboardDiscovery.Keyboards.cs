using System;
using System.Collections.Generic;

namespace KbwToCcidSwitchApi.Discovery
{
    public partial class KeyboardDiscovery
    {
        public virtual IEnumerable<KeyboardData> ListKeyboards()
        {
            return SetupApi.ListKeyboards();
        }

        public virtual IEnumerable<KeyboardData> ListKeyboards(Guid interfaceClassGuid)
        {
            return SetupApi.ListKeyboards(interfaceClassGuid.ToString("B"));
        }
    }
}
