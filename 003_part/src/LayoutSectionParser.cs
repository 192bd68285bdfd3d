using System;
using System.Collections.Generic;

namespace LayoutConverter
{
    /// <summary>
    /// Parses LAYOUT lines as: hex key number, virtual key, caps value, then one column per shift
    /// state, in SHIFTSTATE order.
    /// </summary>
    public class LayoutSectionParser
    {
        private ModifierKeys[] _shiftStates;
        private string _deadKeyMarker;

        public LayoutSectionParser(ModifierKeys[] shiftStates)
        {
            _shiftStates = shiftStates;
            // Any character column ending with this marker gets no entry in the map.
            DeadKeyMarker = "DEADKEY";
        }

        public string DeadKeyMarker
        {
            get { return _deadKeyMarker; }
            set { _deadKeyMarker = value; }
        }

        public KeyMap[] Parse(string[] rawData)
        {
            string[] keyDataParts;
            List<KeyMap> layout = new List<KeyMap>();

            for (int currentLine = 0; currentLine < rawData.Length; currentLine++)
            {
                if (rawData[currentLine].StartsWith("LAYOUT"))
                {
                    continue;
                }

                // Splitting on whitespace with empty entries removed lets runs of spaces or tabs
                // act as one separator.
                keyDataParts = rawData[currentLine].Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);

                // For example, 4 shift states require exactly 7 columns.
                if (keyDataParts.Length != 3 + _shiftStates.Length)
                {
                    throw new LayoutFormatException("unexpected key-parameters");
                }

                // The key number is hex, so "1e" becomes 30. This is the number looked up in
                // UsbKeystrokeMapper.
                int keyNumber = Convert.ToInt32(keyDataParts[0], 16);
                string virtualKey = keyDataParts[1];
                Dictionary<ModifierKeys, char> maps = GetValues(keyDataParts);

                CapsEffect caps;
                // An SGCAP key consumes the following line too. The increment makes the for loop
                // skip that line.
                if (rawData[currentLine].ToUpper().Contains("SGCAP"))
                {
                    currentLine++;

                    if (currentLine >= rawData.Length)
                    {
                        throw new LayoutFormatException("Something happend");
                    }

                    keyDataParts = rawData[currentLine].Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);

                    if (keyDataParts.Length <= 3)
                    {
                        throw new LayoutFormatException("unexpected key-parameters");
                    }

                    if (keyDataParts[0] != "EL" || keyDataParts[1] != "EL" || keyDataParts[2] != "SGCap")
                    {
                        throw new LayoutFormatException("No further inforamtion about this sgcap-key");
                    }


                    // The follow-up line's columns from index 3 on are paired with the same shift
                    // states by position.
                    caps = CapsEffect.CreateSGCaps(GetValues(keyDataParts));
                }
                else
                {
                    caps = ParseCaps(keyDataParts[2]);
                }

                layout.Add(new KeyMap(keyNumber, virtualKey, caps, maps));
            }

            return layout.ToArray();
        }

        private Dictionary<ModifierKeys, char> GetValues(string[] keyDataParts)
        {
            int offset = 3;

            Dictionary<ModifierKeys, char> charMappings = new Dictionary<ModifierKeys, char>();

            // Column i+3 belongs to _shiftStates[i]. "EL" and dead-key columns leave that
            // combination absent rather than mapped. Two equal shift states would make Add throw.
            for (int i = 0; i + offset < keyDataParts.Length; i++)
            {
                if (keyDataParts[i + offset] == "EL" || keyDataParts[i + offset].EndsWith(DeadKeyMarker))
                {
                    continue;
                }

                char c = ParseValue(keyDataParts[i + offset]);
                charMappings.Add(_shiftStates[i], c);
            }

            return charMappings;
        }

        private CapsEffect ParseCaps(string rawCaps)
        {
            // The caps value is decimal with bits 1 = no modifiers, 2 = Ctrl, 4 = Alt. For
            // example, "5" sets no-modifiers and Alt. The constructor takes alt before ctrl.
            byte caps = Byte.Parse(rawCaps);

            bool noModifiers = (caps & 1) != 0;
            bool ctrl = (caps & 2) != 0;
            bool alt = (caps & 4) != 0;

            return new CapsEffect(noModifiers, alt, ctrl);
        }

        /// <summary>
        /// A value is either one literal character or four hex digits: "0041" gives 'A'. "ffff"
        /// parses as -1, and the cast turns it back into U+FFFF.
        /// </summary>
        private char ParseValue(string rawValue)
        {
            if (rawValue.Length == 1)
            {
                return rawValue[0];
            }
            else if (rawValue.Length == 4)
            {
                return (char) Convert.ToInt16(rawValue, 16);
            }
            else
            {
                throw new LayoutFormatException("unbekannte Zeichenfolge: " + rawValue);
            }
        }
    }
}
