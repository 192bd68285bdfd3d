/*
 * Converts a parsed layout into a map from each produced character to the USB keystroke that types
 * it. The constructor parses a standard layout file and builds a fixed table from layout KeyNumber
 * values to USB key codes. CreateMap then walks every key and modifier entry, looking up the code
 * for each key's KeyNumber.
 */
using System.Collections.Generic;

namespace LayoutConverter
{
    public class UsbKeystrokeMapper
    {
        private KeyMap[] _referenceLayout;
        /// <summary>
        /// Table from KeyNumber to USB code. Several keys may share a code, as 52 and 83 both do
        /// with 55, but each KeyNumber may appear only once.
        /// </summary>
        private Dictionary<int, int> _positionMap;

        public UsbKeystrokeMapper(string standardLayoutFile)
        {
            _referenceLayout = new FileParser(standardLayoutFile).GetLayout();
            DeterminePositionMap();
        }

        private void DeterminePositionMap()
        {
            _positionMap = new Dictionary<int, int>
            {
                {
                    11, 39
                },
                {
                    12, 45
                },
                {
                    13, 46
                },
                {
                    16, 20
                },
                {
                    17, 26
                },
                {
                    18, 8
                },
                {
                    19, 21
                },
                {
                    20, 23
                },
                {
                    21, 28
                },
                {
                    22, 24
                },
                {
                    23, 12
                },
                {
                    24, 18
                },
                {
                    25, 19
                },
                {
                    26, 47
                },
                {
                    27, 48
                },
                {
                    30, 4
                },
                {
                    31, 22
                },
                {
                    32, 7
                },
                {
                    33, 9
                },
                {
                    34, 10
                },
                {
                    35, 11
                },
                {
                    36, 13
                },
                {
                    37, 14
                },
                {
                    38, 15
                },
                {
                    39, 51
                },
                {
                    40, 52
                },
                {
                    41, 53
                },
                {
                    43, 49
                },
                {
                    44, 29
                },
                {
                    45, 27
                },
                {
                    46, 6
                },
                {
                    47, 25
                },
                {
                    48, 5
                },
                {
                    49, 17
                },
                {
                    50, 16
                },
                {
                    51, 54
                },
                {
                    52, 55
                },
                {
                    53, 56
                },
                {
                    57, 44
                },
                {
                    86, 100
                },
                {
                    83, 55
                }
            };

            // Adds the run 2→30 through 10→38 (KeyNumber 1+i to code 29+i). These keys are absent
            // from the initializer above, since adding an existing key would throw
            // ArgumentException.
            for (int i = 1; i <= 9; i++)
            {
                _positionMap.Add(1 + i, 29 + i);
            }
        }

        public Dictionary<char, UsbKeystroke> CreateMap(KeyMap[] layout)
        {
            Dictionary<char, UsbKeystroke> usbKeystrokes = new Dictionary<char, UsbKeystroke>();

            foreach (KeyMap key in layout)
            {
                foreach (var map in key.Maps)
                {
                    // The first key and modifier entry that produces a character wins. Later
                    // duplicates, in layout order and then map order, are skipped.
                    if (usbKeystrokes.ContainsKey(map.Value))
                    {
                        continue;
                    }

                    // This throws KeyNotFoundException for a KeyNumber not in the table, but only
                    // for a character not seen before. For example, KeyNumber 30 gives code 4.
                    int code = _positionMap[key.KeyNumber];
                    // The modifiers are the layout's own ModifierKeys instance, not a copy made
                    // here.
                    UsbKeystroke keystroke = new UsbKeystroke(map.Key, code);

                    usbKeystrokes.Add(map.Value, keystroke);
                }
            }

            return usbKeystrokes;
        }
    }
}
