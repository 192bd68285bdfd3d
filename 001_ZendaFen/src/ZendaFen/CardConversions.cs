/*
 * Translates between the app's option enums and the reader library's enums, in two mirrored pairs:
 * CardType against nullable CardTechnology, and DataEncoding plus LetterCase against OutputFormat.
 * Each method is a plain switch with no shared state. Converting a listed value and then
 * converting back gives the starting value, except that the letter case of non-hex encodings comes
 * back as Upper. Any value without a case throws ArgumentOutOfRangeException instead of falling
 * back to a default.
 */
using HidGlobal.OK.Readers.AViatoR.Components;
using App.Options;
using System;

internal static class CardConversions
{
    public static CardTechnology? ToCardTechnology(CardType @this)
    {
        switch (@this)
        {
        // Any means no specific technology, so it becomes null, and ToCardType turns null back
        // into Any.
        case CardType.Any:
            return null;
        case CardType.MifareClassic:
            return CardTechnology.MifareClassic;
        case CardType.Ultralight:
            return CardTechnology.Ultralight;
        case CardType.DesFire:
            return CardTechnology.DesFire;
        case CardType.Seos:
            return CardTechnology.Seos;
        case CardType.iClass:
            return CardTechnology.Iclass;
        case CardType.FeliCa:
            return CardTechnology.FeliCa;
        case CardType.Iso15693:
            return CardTechnology.Iso15693;
        case CardType.Iso14443B:
            return CardTechnology.Iso14443B;
        // The names differ here: Iso14443A pairs with GenericIso14443A in both directions.
        case CardType.Iso14443A:
            return CardTechnology.GenericIso14443A;
        default:
            throw new ArgumentOutOfRangeException("@this", @this, null);
        }
    }

    public static CardType ToCardType(CardTechnology? @this)
    {
        // Null is the only input that yields Any, since CardTechnology has no member that maps to
        // it.
        if (!@this.HasValue)
        {
            return CardType.Any;
        }
        CardTechnology valueOrDefault = @this.Value;
        switch (valueOrDefault)
        {
        case CardTechnology.MifareClassic:
            return CardType.MifareClassic;
        case CardTechnology.Ultralight:
            return CardType.Ultralight;
        case CardTechnology.DesFire:
            return CardType.DesFire;
        case CardTechnology.Seos:
            return CardType.Seos;
        case CardTechnology.Iclass:
            return CardType.iClass;
        case CardTechnology.FeliCa:
            return CardType.FeliCa;
        case CardTechnology.Iso15693:
            return CardType.Iso15693;
        case CardTechnology.Iso14443B:
            return CardType.Iso14443B;
        case CardTechnology.GenericIso14443A:
            return CardType.Iso14443A;
        default:
            throw new ArgumentOutOfRangeException("@this", @this, null);
        }
    }

    public static OutputFormat ToOutputFormat(DataEncoding format, LetterCase hexCase)
    {
        switch (format)
        {
        case DataEncoding.Ascii:
            return OutputFormat.ASCII;
        case DataEncoding.Bcd:
            return OutputFormat.BCD;
        case DataEncoding.Bin:
            return OutputFormat.BIN;
        case DataEncoding.Dec:
            return OutputFormat.DEC;
        case DataEncoding.Hex:
            // Any LetterCase other than Lower, including Upper, picks uppercase hex. For non-hex
            // encodings hexCase is ignored.
            return (hexCase != LetterCase.Lower) ? OutputFormat.HEX_UPPERCASE : OutputFormat.HEX_LOWERCASE;
        default:
            throw new ArgumentOutOfRangeException("format", format, null);
        }
    }

    public static DataEncoding ToDataEncoding(OutputFormat format, out LetterCase hexCase)
    {
        // Set before the switch so the out parameter is assigned on every path. For example, BCD
        // returns Bcd with hexCase Upper.
        hexCase = LetterCase.Upper;
        switch (format)
        {
        case OutputFormat.ASCII:
            return DataEncoding.Ascii;
        case OutputFormat.BCD:
            return DataEncoding.Bcd;
        case OutputFormat.BIN:
            return DataEncoding.Bin;
        case OutputFormat.DEC:
            return DataEncoding.Dec;
        // Only HEX_LOWERCASE reports Lower, so ToOutputFormat(Hex, Lower) maps back to it.
        case OutputFormat.HEX_LOWERCASE:
            hexCase = LetterCase.Lower;
            return DataEncoding.Hex;
        case OutputFormat.HEX_UPPERCASE:
            return DataEncoding.Hex;
        default:
            throw new ArgumentOutOfRangeException("format", format, null);
        }
    }
}
