/*
 * A Shift/Alt/Ctrl flag triple with value equality, used as a dictionary key in KeyMap.Maps and
 * carried by UsbKeystroke.
 */
namespace LayoutConverter
{
    public class ModifierKeys
    {
        private bool _shift;
        private bool _alt;
        private bool _ctrl;

        public ModifierKeys(bool shift, bool alt, bool ctrl)
        {
            Shift = shift;
            Alt = alt;
            Ctrl = ctrl;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ModifierKeys key = obj as ModifierKeys;

            if (key == null)
            {
                return false;
            }

            // Two instances are equal when all three flags match, whatever the object identity.
            return key.Shift == this.Shift && key.Alt == this.Alt && key.Ctrl == this.Ctrl;
        }

        public override int GetHashCode()
        {
            // The hash is a 3-bit mask: Shift 1, Ctrl 2, Alt 4. The eight combinations map to the
            // distinct values 0–7, so Shift+Alt gives 5. Properties are settable, so an instance
            // must not change while it is a dictionary key.
            int shift = Shift ? 0x01 : 0x00;
            int ctrl = Ctrl ? 0x02 : 0x00;
            int alt = Alt ? 0x04 : 0x00;
            return shift + alt + ctrl;
        }

        public bool Shift
        {
            get { return _shift; }
            set { _shift = value; }
        }

        public bool Alt
        {
            get { return _alt; }
            set { _alt = value; }
        }

        public bool Ctrl
        {
            get { return _ctrl; }
            set { _ctrl = value; }
        }
    }
}
