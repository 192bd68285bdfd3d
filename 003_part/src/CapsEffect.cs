/*
 * Defines two exception types and a value class describing how Caps Lock affects a key: either
 * flags for the no-modifier, Alt and Ctrl states, or an SGCaps map from modifier state to
 * character. Equality compares the flags and the map by content, and the hash is kept consistent
 * with that.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
internal sealed class ConversionException : Exception {
	public ConversionException() { }
	public ConversionException(string message) : base(message) { }
}

[Serializable]
internal sealed class LayoutFormatException : Exception {
	public LayoutFormatException() { }
	public LayoutFormatException(string message) : base(message) { }
}

namespace LayoutConverter {
	public class CapsEffect {
		public CapsEffect(bool noModifiers, bool alt, bool ctrl) {
			NoModifiers = noModifiers;
			Alt = alt;
			Ctrl = ctrl;
		}

		public bool NoModifiers { get; set; }
		public bool Alt { get; set; }
		public bool Ctrl { get; set; }

		public Dictionary<ModifierKeys, char> SGCapsMap { get; set; }

		public static CapsEffect CreateSGCaps(Dictionary<ModifierKeys, char> map) {
			// All three flags are false here, so two SGCaps effects differ only by their maps.
			return new CapsEffect(false, false, false) { SGCapsMap = map };
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;

			var other = obj as CapsEffect;
			if (other == null)
				return false;

			// Maps are compared entry by entry; if either map is null, both must be null to be
			// equal.
			return other.NoModifiers == NoModifiers && other.Alt == Alt && other.Ctrl == Ctrl
				&& (SGCapsMap == null || other.SGCapsMap == null ? SGCapsMap == other.SGCapsMap
					: SGCapsMap.Count == other.SGCapsMap.Count && SGCapsMap.All(p => other.SGCapsMap.TryGetValue(p.Key, out char c) && c == p.Value));
		}

		public override int GetHashCode() {
			// Flags act as bits, plus the map count times 8; for example, NoModifiers and Alt with
			// no map gives 1+4=5.
			int result = NoModifiers ? 1 : 0;
			result += Ctrl ? 2 : 0;
			result += Alt ? 4 : 0;
			result += SGCapsMap == null ? 0 : SGCapsMap.Count * 8;

			return result;
		}
	}

}
