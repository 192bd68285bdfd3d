/*
 * Turns the lines of a SHIFTSTATE block into ModifierKeys values in line order. It skips the
 * header and reads each remaining line as one decimal byte of flag bits.
 */
using System;
using System.Collections.Generic;

namespace LayoutConverter
{
    public class ShiftStateSectionParser
    {
        public ShiftStateSectionParser()
        {
        }

        public ModifierKeys[] Parse(string[] rawData)
        {
            List<ModifierKeys> shiftStates = new List<ModifierKeys>();

            foreach (var rawShiftState in rawData)
            {
                // The header line that GetSection leaves at the start of the block is skipped.
                if (rawShiftState.StartsWith("SHIFTSTATE"))
                {
                    continue;
                }

                // Splitting on whitespace means any second token, or two spaces in a row, gives
                // more than one element and throws.
                string[] values = rawShiftState.Split(null);

                if (values.Length != 1)
                {
                    throw new LayoutFormatException("Mehr als ein Statusinformation vorhanden!?");
                }

                shiftStates.Add(ParseByte(values[0]));
            }

            return shiftStates.ToArray();
        }

        private static ModifierKeys ParseByte(string rawState)
        {
            // Byte.Parse accepts decimal 0–255. Other text throws FormatException, and larger
            // numbers throw OverflowException.
            byte state = Byte.Parse(rawState);

            // File bits are Shift 1, Ctrl 2, Alt 4. For example, "6" gives Ctrl+Alt without Shift.
            bool shift = ((state & 0x01) != 0);
            bool ctrl = ((state & 0x02) != 0);
            bool alt = ((state & 0x04) != 0);

            return new ModifierKeys(shift, alt, ctrl);
        }
    }
}
