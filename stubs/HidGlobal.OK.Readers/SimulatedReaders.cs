// Simulated PC/SC readers for the HidGlobal.OK.Readers stand-in: the reader list comes from the file named by ZENDAFEN_PCSC_READERS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HidGlobal.OK.Readers
{
    internal static class EscapeCommand
    {
        internal const byte Get = 0xA0;
        internal const byte Set = 0xA1;
        internal const byte Control = 0xA2;
        internal const byte ApplySettings = 0x01;
        internal const byte RestoreFactoryDefaults = 0x02;
        internal const string Answer = "9D";
        internal const string Success = "90 00";
        internal const string UnknownCommand = "6D 00";
        internal const string WrongData = "6A 80";

        internal static string ToText(IEnumerable<byte> bytes)
        {
            return string.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        internal static byte[] ToBytes(string text)
        {
            return text.Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
        }

        internal static string Command(byte instruction, byte id, params byte[] data)
        {
            return ToText(new[] { instruction, id }.Concat(data));
        }

        internal static string Reply(IEnumerable<byte> data)
        {
            return string.Join(" ", new[] { Answer }.Concat(data.Select(b => b.ToString("X2"))).Concat(new[] { Success }));
        }

        internal static byte[] ParseReply(string answer)
        {
            if (answer == null || !answer.StartsWith(Answer) || !answer.EndsWith(Success))
            {
                return null;
            }
            byte[] bytes = ToBytes(answer);
            return bytes.Skip(1).Take(bytes.Length - 3).ToArray();
        }
    }

    internal sealed class SimulatedReader
    {
        private static readonly Dictionary<byte, byte[]> FactoryDefaults = new Dictionary<byte, byte[]>
        {
            { 0x01, new byte[] { 0x00 } },
            { 0x02, new byte[] { 0x01 } },
            { 0x03, new byte[] { 0x01 } },
            { 0x04, new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05 } },
            { 0x10, new byte[] { 0x01 } },
            { 0x11, new byte[] { 0xFF } },
            { 0x12, new byte[] { 0x01 } },
            { 0x13, new byte[] { 0x00 } },
            { 0x20, new byte[] { 0x01 } },
            { 0x21, new byte[] { 0x33 } },
            { 0x30, new byte[] { 0x01 } },
            { 0x40, new byte[] { 0x01 } },
            { 0x50, new byte[] { 0x01 } },
            { 0x51, new byte[] { 0x66 } }
        };

        private readonly Dictionary<byte, byte[]> settings = new Dictionary<byte, byte[]>(FactoryDefaults);

        internal SimulatedReader(string name, IEnumerable<string> applied)
        {
            Name = name;
            foreach (string[] setting in applied.Select(s => s.Split('=')))
            {
                settings[Convert.ToByte(setting[0], 16)] = EscapeCommand.ToBytes(setting[1]);
            }
            Applied = new Dictionary<byte, byte[]>(settings);
        }

        internal Dictionary<byte, byte[]> Applied { get; private set; }

        internal string Name { get; }

        internal byte[] Atr { get; set; } = new byte[0];

        internal string[] CardTypes { get; set; } = AllCardTypes;

        internal static readonly string[] AllCardTypes = { "A", "B", "iCLASS", "15693", "FeliCa" };

        private bool Supports(byte id)
        {
            return settings.ContainsKey(id) && (id < 0x10 || CardTypes.Contains(AllCardTypes[(id >> 4) - 1]));
        }

        internal string Execute(string command)
        {
            byte[] bytes;
            try
            {
                bytes = EscapeCommand.ToBytes(command);
            }
            catch (FormatException)
            {
                return EscapeCommand.UnknownCommand;
            }
            lock (settings)
            {
                if (bytes.Length < 2)
                {
                    return EscapeCommand.UnknownCommand;
                }
                byte[] data = bytes.Skip(2).ToArray();
                switch (bytes[0])
                {
                    case EscapeCommand.Get:
                        return Supports(bytes[1]) && data.Length == 0 ? EscapeCommand.Reply(settings[bytes[1]]) : EscapeCommand.UnknownCommand;
                    case EscapeCommand.Set:
                        if (!Supports(bytes[1]))
                        {
                            return EscapeCommand.UnknownCommand;
                        }
                        if (data.Length != settings[bytes[1]].Length)
                        {
                            return EscapeCommand.WrongData;
                        }
                        settings[bytes[1]] = data;
                        return EscapeCommand.Reply(data.Take(0));
                    case EscapeCommand.Control when bytes[1] == EscapeCommand.ApplySettings && data.Length == 0:
                        Applied = new Dictionary<byte, byte[]>(settings);
                        SimulatedReaders.Save();
                        return EscapeCommand.Reply(data);
                    case EscapeCommand.Control when bytes[1] == EscapeCommand.RestoreFactoryDefaults && data.Length == 0:
                        foreach (KeyValuePair<byte, byte[]> setting in FactoryDefaults)
                        {
                            settings[setting.Key] = setting.Value;
                        }
                        Applied = new Dictionary<byte, byte[]>(FactoryDefaults);
                        SimulatedReaders.Save();
                        return EscapeCommand.Reply(data);
                    default:
                        return EscapeCommand.UnknownCommand;
                }
            }
        }
    }

    internal static class SimulatedReaders
    {
        private static readonly Dictionary<string, SimulatedReader> Readers = new Dictionary<string, SimulatedReader>();

        private static string Path => Environment.GetEnvironmentVariable("ZENDAFEN_PCSC_READERS");

        internal static IReadOnlyList<SimulatedReader> List()
        {
            string path = Path;
            List<SimulatedReader> result = new List<SimulatedReader>();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return result;
            }
            foreach (string line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                string[] parts = line.Split('|');
                string name = parts[0].Trim();
                lock (Readers)
                {
                    if (!Readers.TryGetValue(name, out SimulatedReader reader))
                    {
                        reader = new SimulatedReader(name, LoadApplied(path + ".state", name));
                        Readers[name] = reader;
                    }
                    reader.Atr = parts.Length > 1 ? EscapeCommand.ToBytes(parts[1]) : new byte[0];
                    reader.CardTypes = parts.Length > 2 ? parts[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : SimulatedReader.AllCardTypes;
                    result.Add(reader);
                }
            }
            return result;
        }

        private static IEnumerable<string> LoadApplied(string statePath, string name)
        {
            string line = File.Exists(statePath) ? File.ReadAllLines(statePath).FirstOrDefault(l => l.Split('|')[0] == name) : null;
            return line == null ? new string[0] : line.Split('|').Skip(1);
        }

        internal static void Save()
        {
            lock (Readers)
            {
                File.WriteAllLines(Path + ".state", Readers.Values.Select(r => string.Join("|", new[] { r.Name }.Concat(r.Applied.Select(s => s.Key.ToString("X2") + "=" + EscapeCommand.ToText(s.Value))))));
            }
        }

        internal static SimulatedReader Find(string name)
        {
            SimulatedReader reader = List().FirstOrDefault(r => r.Name == name);
            if (reader == null)
            {
                throw new InvalidOperationException("Unknown reader: " + name);
            }
            return reader;
        }
    }
}
