/*
 * A USB key code paired with the modifiers held with it, used as the value type in the
 * character-to-keystroke maps and compared by value.
 */
using System;

namespace LayoutConverter
{
    public class UsbKeystroke
    {
        private ModifierKeys _modifiers;
        private int _code;

        public UsbKeystroke(ModifierKeys modifiers, int code)
        {
            Modifiers = modifiers;
            Code = code;
        }

        public ModifierKeys Modifiers
        {
            get { return _modifiers; }
            set { _modifiers = value; }
        }

        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            UsbKeystroke key = obj as UsbKeystroke;
            if (key == null)
            {
                return false;
            }

            // Equal when the modifier flags match by value and the codes are equal.
            return key.Modifiers.Equals(this.Modifiers) && key.Code == this.Code;
        }

        public override int GetHashCode()
        {
            // Example: code 4 with Shift only gives 4*31+1 = 125. ModifierKeys hashes fall in 0–7.
            return Code*31 + (Modifiers == null ? 0 : Modifiers.GetHashCode());
        }
    }
}
