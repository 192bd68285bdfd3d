namespace KbwToCcidSwitchApi
{
    public class KeyboardData
    {
        public string DeviceFileInstancePath { get; set; }

        public string DeviceInstancePath { get; set; }

        public string ParentDeviceInstancePath { get; set; }

        public string GrandParentDeviceInstancePath { get; set; }

        public string SerialNumber { get; set; }
    }
}
