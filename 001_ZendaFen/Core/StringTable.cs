using System.Collections.Generic;
using System.IO;
using System.Reflection;

public static class StringTable
{
    private static readonly Dictionary<int, string> table = Load("StringTable.txt");

    public static string Get(int id)
    {
        return table[id];
    }

    public static string qp(int id)
    {
        return Get(id);
    }

    internal static Dictionary<int, string> Load(string name)
    {
        Dictionary<int, string> result = new Dictionary<int, string>();
        using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
        using (StreamReader reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    result[int.Parse(line.Substring(0, tab))] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\t", "\t");
                }
            }
        }
        return result;
    }
}

public static class Resources
{
    private static readonly Dictionary<int, string> table = StringTable.Load("Resources.txt");

    public static string GetString(int id)
    {
        return table[id];
    }

    public static string lg(int id) => GetString(id);
}
