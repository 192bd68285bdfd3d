using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using KbwToCcidSwitchApi;
using KbwToCcidSwitchApi.Discovery;
using Xunit;
using Xunit.Abstractions;

public class KbwToCcidSwitchApiTests : IDisposable
{
    private const string KeyboardClass = "{884b96c3-56ef-11d1-bc8c-00a0c91405dd}";
    private const string HidClass = "{4d1e55b2-f16f-11cf-88cb-001111000030}";
    private readonly string devices = Path.GetTempFileName();
    private readonly ITestOutputHelper output;

    [DllImport("libc", CharSet = CharSet.Ansi)]
    private static extern int setenv(string name, string value, int overwrite);

    public KbwToCcidSwitchApiTests(ITestOutputHelper output)
    {
        this.output = output;
        setenv("KBW_SETUPAPI_DEVICES", devices, 1);
    }

    public void Dispose()
    {
        File.Delete(devices);
        File.Delete(devices + ".requests");
    }

    private static string DevicePath(string device, string serial, string deviceClass = KeyboardClass)
    {
        return @"\\?\hid#" + device + "#7&" + serial + "&0&0000#" + deviceClass;
    }

    private void WriteDevices(params string[] entries)
    {
        File.WriteAllLines(devices, entries.Select(entry => entry.Split(' ')).Select(e => string.Join(" ", DevicePath(e[0], e[1], e.Length > 2 ? e[2] : KeyboardClass),
            @"HID\" + e[0] + @"\7&" + e[1] + "&0&0000", @"USB\" + e[0] + @"\6&" + e[1] + "&0&0003", @"USB\" + e[0].Substring(0, e[0].LastIndexOf('&')) + @"\" + e[1], e.Length > 3 ? e[3] : "").TrimEnd()));
    }

    private string[] Requests()
    {
        return File.Exists(devices + ".requests") ? File.ReadAllLines(devices + ".requests") : new string[0];
    }

    [Fact]
    public void ListsTheReadersOfAProductIdThenSwitchesThem()
    {
        WriteDevices("vid_24f0&pid_5127&mi_03 SN0001", "vid_24f0&pid_5128&mi_03 SN0002", "vid_24f0&pid_5127&mi_00 SN0003");
        var readers = new KeyboardDiscovery().ListSyriVioCcidSwitchKeyboards(0x5127).ToList();
        KBWCCIDEnabler.EnableAll(false);

        output.WriteLine(File.ReadAllText(devices));
        readers.ForEach(r => output.WriteLine("listed:   " + r.DeviceFileInstancePath + " serial " + r.SerialNumber));
        Requests().ToList().ForEach(r => output.WriteLine("switched: " + r));
        var reader = Assert.Single(readers);
        Assert.Equal(new[] { DevicePath("vid_24f0&pid_5127&mi_03", "SN0001"), @"HID\vid_24f0&pid_5127&mi_03\7&SN0001&0&0000", @"USB\vid_24f0&pid_5127&mi_03\6&SN0001&0&0003", @"USB\vid_24f0&pid_5127\SN0001", "SN0001" },
            new[] { reader.DeviceFileInstancePath, reader.DeviceInstancePath, reader.ParentDeviceInstancePath, reader.GrandParentDeviceInstancePath, reader.SerialNumber });
        Assert.Equal(new[] { reader.DeviceFileInstancePath + " 00 01" }, Requests());
    }

    [Fact]
    public void DiscoveryReturnsOnlyMatchingPathsThroughBothOverloads()
    {
        WriteDevices("VID_24F0&PID_0A27&MI_03 SN1", "vid_076b&pid_0a27&mi_03 SN2", "vid_24f0&pid_0a28&mi_03 SN3", "vid_24f0&pid_0a27&mi_01 SN4", "vid_24f0&pid_0a27&mi_03 SN5 " + HidClass);
        var discovery = new KeyboardDiscovery();

        Assert.Equal(new[] { "SN1" }, discovery.ListSyriVioCcidSwitchKeyboards(0x0A27).Select(k => k.SerialNumber));
        Assert.Equal(new[] { "SN1" }, discovery.ListSyriVioCcidSwitchKeyboards(0x0A27, new Guid(KeyboardClass)).Select(k => k.SerialNumber));
        Assert.Equal(new[] { "SN5" }, discovery.ListSyriVioCcidSwitchKeyboards(0x0A27, new Guid(HidClass)).Select(k => k.SerialNumber));
    }

    [Fact]
    public void SwitchReachesEachMatchingReaderAndNoOther()
    {
        WriteDevices("vid_24f0&pid_5127&mi_03 SN1", "vid_24f0&pid_5127&mi_03 SN2", "vid_24f0&pid_5427&mi_03 SN3", "vid_24f0&pid_5127&mi_00 SN4", "vid_24f0&pid_5128&mi_03 SN5");

        KBWCCIDEnabler.EnableAll(false);
        KBWCCIDEnabler.EnableAll(true);
        KBWCCIDEnabler.DisableApolloKeyboards();

        string sn1 = DevicePath("vid_24f0&pid_5127&mi_03", "SN1"), sn2 = DevicePath("vid_24f0&pid_5127&mi_03", "SN2"), sn3 = DevicePath("vid_24f0&pid_5427&mi_03", "SN3");
        Assert.Equal(new[] { sn1 + " 00 01", sn2 + " 00 01", sn1 + " 00 01", sn2 + " 00 01", sn3 + " 00 01", sn3 + " 00 00" }, Requests());
    }

    [Fact]
    public void FailingRequestThrowsAndEmptyListSwitchesNothing()
    {
        WriteDevices("vid_24f0&pid_5127&mi_03 SN1 " + KeyboardClass + " fail");
        Assert.Equal(31, Assert.Throws<Win32Exception>(() => KBWCCIDEnabler.EnableAll(false)).NativeErrorCode);

        WriteDevices();
        KBWCCIDEnabler.EnableAll(true);
        KBWCCIDEnabler.DisableApolloKeyboards();
        Assert.Empty(new KeyboardDiscovery().ListSyriVioCcidSwitchKeyboards(0x5127));
        Assert.Empty(Requests());
    }
}
