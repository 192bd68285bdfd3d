/*
 * Builds a byte stream of character-to-USB-keystroke assignments that differ from a standard
 * mapping. The constructor computes the difference once. Create turns each differing ASCII
 * character into three bytes: the character, a modifier byte and a key code. A three-byte zero
 * record ends the stream.
 */
using System;
using System.Collections.Generic;

namespace LayoutConverter
{
    public class Ok5x27LayoutCreator
    {
        /// <summary>
        /// Set only in the constructor. The Difference property returns this same dictionary, so
        /// changing it changes what Create emits.
        /// </summary>
        private Dictionary<char, UsbKeystroke> _difference;

        public Ok5x27LayoutCreator(Dictionary<char, UsbKeystroke> newMapping, Dictionary<char, UsbKeystroke> standardMapping)
        {
            _difference = GetDifference(newMapping, standardMapping);
        }

        public Dictionary<char, UsbKeystroke> Difference
        {
            get { return _difference; }
        }




        private Dictionary<char, UsbKeystroke> GetDifference(Dictionary<char, UsbKeystroke> newMapping, Dictionary<char, UsbKeystroke> standardMapping)
        {
            Dictionary<char, UsbKeystroke> difference = new Dictionary<char, UsbKeystroke>();

            foreach (var keyValuePair in newMapping)
            {
                // An entry is kept when its character is missing from the standard mapping or its
                // keystroke differs by UsbKeystroke.Equals. Entries present only in the standard
                // mapping are ignored.
                if (!standardMapping.ContainsKey(keyValuePair.Key) || !standardMapping[keyValuePair.Key].Equals(keyValuePair.Value))
                {
                    difference.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            return difference;
        }

        public byte[] Create()
        {
            List<byte> updateData = new List<byte>();

            foreach (var keyValuePair in _difference)
            {
                // Characters above 127 are left out, so each record's first byte is the character
                // code itself.
                if ((int) keyValuePair.Key <= 127)
                {
                    // Records follow the dictionary's enumeration order. Code is cast to byte,
                    // which keeps only its low 8 bits.
                    byte[] keystrokeData = new byte[] { (byte)keyValuePair.Key, GetModifierCode(keyValuePair.Value.Modifiers), (byte)keyValuePair.Value.Code };
                    updateData.AddRange(keystrokeData);
                }
            }

            // A trailing all-zero record marks the end of the list, and it is still written when
            // there is no difference.
            byte[] emptyKeystroke = new byte[3];
            updateData.AddRange(emptyKeystroke);

            return updateData.ToArray();
        }

        /// <summary>
        /// Uses the USB HID modifier bits (Ctrl 0x01, Shift 0x02, Alt 0x04), which differ from the
        /// SHIFTSTATE bits. Shift alone is 0x02 here but 1 in the file, and Shift+Alt gives 0x06.
        /// </summary>
        private byte GetModifierCode(ModifierKeys usbModifiers)
        {
            byte code = 0;

            if (usbModifiers.Shift)
            {
                code += 0x02;
            }

            if (usbModifiers.Alt)
            {
                code += 0x04;
            }

            if (usbModifiers.Ctrl)
            {
                code += 0x01;
            }

            return code;
        }
    }
}
