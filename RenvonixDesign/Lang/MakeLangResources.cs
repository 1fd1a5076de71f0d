// Build step: compiles the launcher's language text files into the .resources files that
// com.renvonix.executive.locale.Localizer reads.
//   MakeLangResources <output folder> <strings .txt> <images .txt>
// Strings: "key=text" lines (";" or "#" starts a comment, \n is a line break, \t a tab, \\ a
// backslash). Images: "key=bitmap WxH" (a blank image) or "key=int N". Each output file is
// named like its .txt file with the .resources extension.
using System;
using System.Drawing;
using System.IO;
using System.Resources;

static class MakeLangResources
{
	static int Main(string[] args)
	{
		if (args.Length != 3)
		{
			Console.Error.WriteLine("usage: MakeLangResources <output folder> <strings .txt> <images .txt>");
			return 2;
		}
		Directory.CreateDirectory(args[0]);
		using (ResourceWriter writer = new ResourceWriter(output(args[0], args[1])))
		{
			foreach (string[] entry in entries(args[1]))
				writer.AddResource(entry[0], unescape(entry[1]));
		}
		using (ResourceWriter writer = new ResourceWriter(output(args[0], args[2])))
		{
			foreach (string[] entry in entries(args[2]))
			{
				string[] value = entry[1].Split(new char[] { ' ' }, 2);
				if (value[0] == "int")
				{
					writer.AddResource(entry[0], int.Parse(value[1]));
				}
				else if (value[0] == "bitmap")
				{
					string[] size = value[1].Split('x');
					writer.AddResource(entry[0], new Bitmap(int.Parse(size[0]), int.Parse(size[1])));
				}
				else
				{
					throw new FormatException(args[2] + ": unknown kind '" + value[0] + "' for " + entry[0]);
				}
			}
		}
		return 0;
	}

	static string output(string folder, string textFile)
	{
		return Path.Combine(folder, Path.GetFileNameWithoutExtension(textFile) + ".resources");
	}

	/// <summary>The file's key=value entries; a key given again is reported and left out.</summary>
	static System.Collections.Generic.IEnumerable<string[]> entries(string textFile)
	{
		System.Collections.Generic.HashSet<string> keys = new System.Collections.Generic.HashSet<string>();
		foreach (string line in File.ReadAllLines(textFile))
		{
			string trimmed = line.Trim();
			if (trimmed.Length == 0 || trimmed[0] == ';' || trimmed[0] == '#')
				continue;
			int equals = line.IndexOf('=');
			if (equals <= 0)
				throw new FormatException(textFile + ": no key=value in '" + line + "'");
			string key = line.Substring(0, equals).Trim();
			if (!keys.Add(key))
			{
				Console.Error.WriteLine(textFile + ": warning: " + key + " is given again; the first entry is kept");
				continue;
			}
			yield return new string[] { key, line.Substring(equals + 1) };
		}
	}

	static string unescape(string text)
	{
		return text.Replace("\\\\", "\u0001").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\u0001", "\\");
	}
}
