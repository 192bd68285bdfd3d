/*
 * Command-line entry point that parses an English layout file and the fixed "trq.layout", maps
 * both through the same keystroke mapper, and writes the generated bytes to the output file.
 */
using System;
using System.IO;

using LayoutConverter;

sealed class Program {
	static int Main(string[] args) {
		try {
			if (args.Length != 2) {
				Console.WriteLine("Usage:");
				Console.WriteLine("LayoutConverter <input_file> <output_file>");
				return 1;
			}
			// Only input paths ending in "_en.layout" are accepted.
			if (!args[0].EndsWith("_en.layout")) {
				Console.WriteLine("Input file must be the english layout for now.");
				return 1;
			}

			var keystrokeMapper = new UsbKeystrokeMapper("trq.layout");

			var layout = new FileParser(args[0]).GetLayout();
			var trqLayout = new FileParser("trq.layout").GetLayout();

			var layoutMap = keystrokeMapper.CreateMap(layout);
			var trqMap = keystrokeMapper.CreateMap(trqLayout);

			var layoutCreator = new Ok5x27LayoutCreator(layoutMap, trqMap);

			var data = layoutCreator.Create();
			File.WriteAllBytes(args[1], data);
			Console.WriteLine("Created layout from '{0}' to '{1}' successfully.", args[0], args[1]);
			return 0;
		} catch (Exception ex) {
			Console.WriteLine("Layout creation failed:");
			Console.WriteLine(ex.Message);
			return 1;
		}
	}
}
