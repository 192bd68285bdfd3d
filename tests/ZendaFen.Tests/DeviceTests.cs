using System;
using System.IO;
using Xunit;

[Collection("ZENDAFEN_DEVICES")]
public class DeviceTests
{
    private static string BuildText(string[] lines, string name, bool labeled)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, lines);
        Environment.SetEnvironmentVariable("ZENDAFEN_DEVICES", path);
        try
        {
            IntPtr handle = IntPtr.Zero;
            ByteCodec.ahm(ref handle, 0);
            RegisterReportWriter writer = new RegisterReportWriter();
            ZendaFen.S_623_REGISTER_SETTINGS[] settings = new ZendaFen.S_623_REGISTER_SETTINGS[4];
            return (labeled ? writer.BuildRegisterTextLabeled(handle, 0, name, 0, settings) : writer.BuildRegisterText(handle, 0, name, 0, settings)).ToString();
        }
        finally
        {
            Environment.SetEnvironmentVariable("ZENDAFEN_DEVICES", null);
            File.Delete(path);
        }
    }

    [Fact]
    public void RegisterTextShowsEveryTagOfEachAntenna()
    {
        string text = BuildText(new[] { "[OK UHF 6203 0]", "antenna1 = 80 02 AA BB 81 01 CC", "antenna2 = 82 01 DD" }, "OK UHF 6203 0", false);

        Assert.Contains("AABB", text);
        Assert.Contains("CC", text);
        Assert.Contains("DD", text);
        Assert.Contains("Antenna 2", text);
    }

    [Fact]
    public void LabeledRegisterTextShowsEachAreaUnderItsName()
    {
        string text = BuildText(new[] { "[OK UHF 6204 0]", "area1 = 80 02 11 12 83 01 2F", "area2 = 80 01 33", "area3 = 81 01 44", "area4 = 82 01 55" }, "OK UHF 6204 0", true);

        Assert.True(text.IndexOf("Reserved") < text.IndexOf("1112") && text.IndexOf("1112") < text.IndexOf("2F") && text.IndexOf("2F") < text.IndexOf("TID"));
        Assert.True(text.IndexOf("TID") < text.IndexOf("44") && text.IndexOf("User") < text.IndexOf("55"));
    }

    [Fact]
    public void RegisterTextIsEmptyForAReaderWithoutRegisters()
    {
        Assert.Equal(string.Empty, BuildText(new[] { "[OK 3111 0]", "antenna1 = 80 01 11" }, "OK 3111 0", false));
    }
}
