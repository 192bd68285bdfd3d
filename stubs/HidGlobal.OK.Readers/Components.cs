// Stand-in for the reader maker's value types: baud-rate bits and the contactless polling enums.
using System.ComponentModel;

namespace HidGlobal.OK.Readers.Components
{
    public sealed class BaudRate
    {
        public bool Rx106 { get; set; }

        public bool Rx212 { get; set; }

        public bool Rx424 { get; set; }

        public bool Rx848 { get; set; }

        public bool Tx106 { get; set; }

        public bool Tx212 { get; set; }

        public bool Tx424 { get; set; }

        public bool Tx848 { get; set; }
    }

    public static class ConstantStrings
    {
        public const string WSID_NO = "00";

        public const string WSID_YES = "01";
    }

    public enum PollingFrequency
    {
        [Description("Every 100 ms")]
        Every100ms = 0,
        [Description("Every 250 ms")]
        Every250ms = 1,
        [Description("Every 500 ms")]
        Every500ms = 2,
        [Description("Every 1000 ms")]
        Every1000ms = 3
    }

    public enum PollingSearchOrder
    {
        [Description("None")]
        None = 0,
        [Description("ISO 14443 Type A")]
        Iso14443TypeA = 1,
        [Description("ISO 14443 Type B")]
        Iso14443TypeB = 2,
        [Description("ISO 15693")]
        Iso15693 = 3,
        [Description("FeliCa")]
        Felica = 4,
        [Description("iCLASS")]
        IClass = 5
    }
}
