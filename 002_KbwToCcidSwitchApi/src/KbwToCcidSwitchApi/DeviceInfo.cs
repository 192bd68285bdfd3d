namespace KbwToCcidSwitchApi
{
    internal class DeviceInfo
    {
        public string DeviceInstancePath { get; set; }

        public string ParentDeviceInstancePath { get; set; }

        public string GrandparentDeviceInstancePath { get; set; }
    }
}
