public enum CardType
{
    Any,
    MifareClassic,
    Ultralight,
    DesFire,
    Seos,
    iClass,
    FeliCa,
    Iso15693,
    Iso14443B,
    Iso14443A
}

public enum CardTechnology
{
    MifareClassic,
    Ultralight,
    DesFire,
    Seos,
    Iclass,
    FeliCa,
    Iso15693,
    Iso14443B,
    GenericIso14443A
}

public enum OutputFormat
{
    ASCII,
    BCD,
    BIN,
    DEC,
    HEX_UPPERCASE,
    HEX_LOWERCASE
}

public enum DataEncoding
{
    Ascii,
    Bcd,
    Bin,
    Dec,
    Hex
}

public enum LetterCase
{
    Upper,
    Lower
}
