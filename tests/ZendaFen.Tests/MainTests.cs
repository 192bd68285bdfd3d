using System;
using System.IO;
using Xunit;

[Collection("ZENDAFEN_DEVICES")]
public class MainTests
{
    [Fact]
    public void ProfileReadsTheConnectedDevices()
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, new[] { "[OK 5427 CK 0]", "[OK 3111 0]" });
        Environment.SetEnvironmentVariable("ZENDAFEN_DEVICES", path);
        try
        {
            IntPtr handle = IntPtr.Zero;
            ByteCodec.ahm(ref handle, 0);
            Profile profile = new Profile();

            Assert.Equal(new[] { "OK 5427 CK 0", "OK 3111 0" }, profile.ReadDeviceNames(ref handle, 0));
            Assert.Contains("OK 3111 0", profile.GetDeviceListText());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ZENDAFEN_DEVICES", null);
            File.Delete(path);
        }
    }
}
