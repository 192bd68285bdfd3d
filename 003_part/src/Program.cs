using System;
using System.Linq;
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
			if (!args[0].EndsWith("_en.layout")) {
				Console.WriteLine("Input file must be the english layout for now.");
				return 1;
			}

			var ks = new UsbKeystrokeMapper("trq.layout");

			var keymap = new FileParser(args[0]).GetLayout();
			var trqkm  = new FileParser("trq.layout" ).GetLayout();

			var our = ks.CreateMap(keymap);
			var trq = ks.CreateMap(trqkm);

			var ok5 = new Ok5x27LayoutCreator(our, trq);

			var data = ok5.Create();
			File.WriteAllBytes(args[1], data);
			Console.WriteLine(string.Format("Created layout from '{0}' to '{1}' successfully.", args[0], args[1]));
			return 0;
		} catch (Exception ex) {
			Console.WriteLine("Layout creation failed:");
			Console.WriteLine(ex.Message);
			return 1;
		}
	}
}
