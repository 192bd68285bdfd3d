using System;
using System.IO;
using LayoutConverter;
using Xunit;

public class ProgramTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory("layoutconverter").FullName;

    public ProgramTests()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "trq.layout"), Path.Combine(_dir, "trq.layout"));
    }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
    }

    private (int Code, string Output) Run(params string[] args)
    {
        string cwd = Directory.GetCurrentDirectory();
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        Directory.SetCurrentDirectory(_dir);
        Console.SetOut(output);
        try
        {
            int code = (int)typeof(FileParser).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return (code, output.ToString().ReplaceLineEndings("\n"));
        }
        finally
        {
            Console.SetOut(stdout);
            Directory.SetCurrentDirectory(cwd);
        }
    }

    [Fact]
    public void Main_WritesTheKeystrokesThatDifferFromTrq()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "trqyz_en.layout"), Path.Combine(_dir, "trqyz_en.layout"));

        var result = Run("trqyz_en.layout", "out.bin");

        Assert.Equal((0, "Created layout from 'trqyz_en.layout' to 'out.bin' successfully.\n"), result);
        Assert.Equal(new byte[] {
            (byte)'z', 0x00, 0x1C, (byte)'Z', 0x02, 0x1C,
            (byte)'~', 0x05, 0x30,
            (byte)'y', 0x00, 0x1D, (byte)'Y', 0x02, 0x1D,
            0x00, 0x00, 0x00 }, File.ReadAllBytes(Path.Combine(_dir, "out.bin")));
    }

    [Theory]
    [InlineData(new[] { "trqyz_en.layout" }, "Usage:\nLayoutConverter <input_file> <output_file>\n")]
    [InlineData(new[] { "trqyz.layout", "out.bin" }, "Input file must be the english layout for now.\n")]
    public void Main_RejectsWrongArguments(string[] args, string message)
    {
        Assert.Equal((1, message), Run(args));
    }

    [Theory]
    [InlineData("LAYOUT\n10 Q 1 q\nENDKBD", "No shift state had been found")]
    [InlineData("SHIFTSTATE\n0\nENDKBD", "No layout had been found")]
    [InlineData("SHIFTSTATE\n0\nLAYOUT\n10 Q 1 q", "No closing tag found")]
    [InlineData("SHIFTSTATE\n0 1\nLAYOUT\n10 Q 1 q\nENDKBD", "Mehr als ein Statusinformation vorhanden!?")]
    [InlineData("SHIFTSTATE\n0\nLAYOUT\n10 Q 1 q Q\nENDKBD", "unexpected key-parameters")]
    [InlineData("SHIFTSTATE\n0\nLAYOUT\n10 Q SGCAPS q\nENDKBD", "Something happend")]
    [InlineData("SHIFTSTATE\n0\nLAYOUT\n10 Q SGCAPS q\nEL EL SGCap\nENDKBD", "unexpected key-parameters")]
    [InlineData("SHIFTSTATE\n0\nLAYOUT\n10 Q SGCAPS q\n11 W 1 w\nENDKBD", "No further inforamtion about this sgcap-key")]
    [InlineData("SHIFTSTATE\n0\nLAYOUT\n10 Q 1 qq\nENDKBD", "unbekannte Zeichenfolge: qq")]
    public void Main_ReportsTheParsersLayoutErrors(string layout, string message)
    {
        File.WriteAllText(Path.Combine(_dir, "bad_en.layout"), layout);

        Assert.Equal((1, "Layout creation failed:\n" + message + "\n"), Run("bad_en.layout", "out.bin"));
    }
}
