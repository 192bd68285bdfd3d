/*
 * Holds one key of a parsed layout: its KeyNumber, VirtualKey, CapsEffect value, and a map from
 * modifier combination to the character it produces. Equality compares all four by value, with the
 * maps compared entry by entry. The hash uses only the map's count, not its contents, so two equal
 * KeyMaps still get the same hash.
 */
using System.Collections.Generic;

namespace LayoutConverter
{
    public class KeyMap
    {
        private int _keyNumber;
        private string _virtualKey;
        private CapsEffect _caps;
        /// <summary>
        /// Keyed by ModifierKeys, which has value equality, so a freshly built ModifierKeys finds
        /// an existing entry.
        /// </summary>
        private Dictionary<ModifierKeys, char> _maps;

        public KeyMap(int keyNumber, string virtualKey, CapsEffect caps, Dictionary<ModifierKeys, char> maps)
        {
            KeyNumber = keyNumber;
            VirtualKey = virtualKey;
            Caps = caps;
            Maps = maps;
        }

        public int KeyNumber
        {
            get { return _keyNumber; }
            set { _keyNumber = value; }
        }

        public string VirtualKey
        {
            get { return _virtualKey; }
            set { _virtualKey = value; }
        }

        public CapsEffect Caps
        {
            get { return _caps; }
            set { _caps = value; }
        }

        public Dictionary<ModifierKeys, char> Maps
        {
            get { return _maps; }
            set { _maps = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            KeyMap key = obj as KeyMap;
            if (key == null)
            {
                return false;
            }

            bool mapsAreEqual = false;

            // The maps count as equal only when both have the same size and every entry of the
            // other map exists here with the same character. With the sizes equal, this covers
            // both directions.
            if (key.Maps.Count == this.Maps.Count)
            {
                mapsAreEqual = true;

                foreach (var map1 in key.Maps)
                {
                    char value;

                    if (!this.Maps.TryGetValue(map1.Key, out value) || map1.Value != value)
                    {
                        mapsAreEqual = false;
                        break;
                    }
                }
            }

            bool positionIsEqual = key.KeyNumber == this.KeyNumber;
            bool virtualKeyIsEqual = key.VirtualKey == this.VirtualKey;
            // Uses CapsEffect's own Equals method.
            bool capsIsEqual = key.Caps.Equals(this.Caps);

            return positionIsEqual && virtualKeyIsEqual && capsIsEqual && mapsAreEqual;
        }

        public override int GetHashCode()
        {
            int hashCode = 757602046;
            // The map's count stands in for its contents, which stays consistent with Equals. A
            // null Maps contributes 0 through the null check.
            foreach (object o in new object[] {this.KeyNumber, this.VirtualKey, this.Caps, this.Maps?.Count})
            {
                // Example: it starts at 757602046, then each step is hash*31 plus the element's
                // hash. Overflow wraps, since C# arithmetic is unchecked by default.
                hashCode = hashCode*31 + (o == null ? 0 : o.GetHashCode());
            }

            return hashCode;
        }
    }
}
