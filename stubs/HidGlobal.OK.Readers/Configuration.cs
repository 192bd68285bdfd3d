// Stand-in for the reader maker's contactless configuration commands: each setting builds the escape command the simulated reader answers and parses its answer.
using System;
using System.Collections.Generic;
using System.Linq;
using HidGlobal.OK.Readers.Components;

namespace HidGlobal.OK.Readers.AViatoR.Components
{
    public abstract class ReaderSetting
    {
        private readonly byte id;

        protected ReaderSetting(byte id)
        {
            this.id = id;
        }

        public string GetApdu => EscapeCommand.Command(EscapeCommand.Get, id);

        protected string Set(params byte[] data)
        {
            return EscapeCommand.Command(EscapeCommand.Set, id, data);
        }

        protected static byte[] Value(string response, int length)
        {
            byte[] data = EscapeCommand.ParseReply(response);
            if (data == null || data.Length != length)
            {
                throw new ArgumentException("Not a reader setting answer: " + response, nameof(response));
            }
            return data;
        }

        protected static byte? Flag(string response)
        {
            byte[] data = EscapeCommand.ParseReply(response);
            return data != null && data.Length == 1 ? data[0] : (byte?)null;
        }
    }

    public abstract class EnableSetting : ReaderSetting
    {
        protected EnableSetting(byte id) : base(id)
        {
        }

        public string SetApdu(bool enable)
        {
            return Set(enable ? (byte)1 : (byte)0);
        }

        public bool TranslateGetResponse(string response)
        {
            return Flag(response) == 1;
        }
    }

    public abstract class EnabledTextSetting : ReaderSetting
    {
        protected EnabledTextSetting(byte id) : base(id)
        {
        }

        public string SetApdu(bool enable)
        {
            return Set(enable ? (byte)1 : (byte)0);
        }

        public string TranslateGetResponse(string response)
        {
            byte? flag = Flag(response);
            return flag == 1 ? "Enabled" : flag == 0 ? "Disabled" : string.Empty;
        }
    }

    public abstract class SuppressionCodeSetting : ReaderSetting
    {
        protected SuppressionCodeSetting(byte id) : base(id)
        {
        }

        public string SetApdu(bool enable)
        {
            return Set(enable ? (byte)0 : (byte)1);
        }

        public string TranslateGetResponse(string response)
        {
            byte? flag = Flag(response);
            return flag.HasValue ? flag.Value.ToString("X2") : string.Empty;
        }
    }

    public abstract class BaudRateSetting : ReaderSetting
    {
        protected BaudRateSetting(byte id) : base(id)
        {
        }

        public string SetApdu(BaudRate baudRate)
        {
            bool[] bits = { baudRate.Rx106, baudRate.Rx212, baudRate.Rx424, baudRate.Rx848, baudRate.Tx106, baudRate.Tx212, baudRate.Tx424, baudRate.Tx848 };
            return Set((byte)bits.Select((bit, i) => bit ? 1 << i : 0).Sum());
        }

        public BaudRate TranslateGetResponse(string response)
        {
            byte bits = Value(response, 1)[0];
            return new BaudRate
            {
                Rx106 = (bits & 0x01) != 0,
                Rx212 = (bits & 0x02) != 0,
                Rx424 = (bits & 0x04) != 0,
                Rx848 = (bits & 0x08) != 0,
                Tx106 = (bits & 0x10) != 0,
                Tx212 = (bits & 0x20) != 0,
                Tx424 = (bits & 0x40) != 0,
                Tx848 = (bits & 0x80) != 0
            };
        }
    }

    public sealed class SleepModeCardDetectionEnable : SuppressionCodeSetting
    {
        public SleepModeCardDetectionEnable() : base(0x01)
        {
        }
    }

    public sealed class EmdSuppresionEnable : SuppressionCodeSetting
    {
        public EmdSuppresionEnable() : base(0x02)
        {
        }
    }

    public sealed class SleepModePollingFrequency : ReaderSetting
    {
        public SleepModePollingFrequency() : base(0x03)
        {
        }

        public string SetApdu(PollingFrequency frequency)
        {
            return Set((byte)frequency);
        }

        public PollingFrequency TranslateGetResponse(string response)
        {
            return (PollingFrequency)Value(response, 1)[0];
        }
    }

    public sealed class PollingSearchOrderSetting : ReaderSetting
    {
        public PollingSearchOrderSetting() : base(0x04)
        {
        }

        public string SetApdu(PollingSearchOrder first, PollingSearchOrder second, PollingSearchOrder third, PollingSearchOrder fourth, PollingSearchOrder fifth)
        {
            return Set((byte)first, (byte)second, (byte)third, (byte)fourth, (byte)fifth);
        }

        public List<PollingSearchOrder> TranslateGetResponse(string response)
        {
            return Value(response, 5).Select(b => (PollingSearchOrder)b).ToList();
        }
    }

    public sealed class Iso14443TypeAEnable : EnableSetting
    {
        public Iso14443TypeAEnable() : base(0x10)
        {
        }
    }

    public sealed class Iso14443TypeARxTxBaudRate : BaudRateSetting
    {
        public Iso14443TypeARxTxBaudRate() : base(0x11)
        {
        }
    }

    public sealed class MifareKeyCache : EnabledTextSetting
    {
        public MifareKeyCache() : base(0x12)
        {
        }
    }

    public sealed class MifarePreferred : EnabledTextSetting
    {
        public MifarePreferred() : base(0x13)
        {
        }
    }

    public sealed class Iso14443TypeBEnable : EnableSetting
    {
        public Iso14443TypeBEnable() : base(0x20)
        {
        }
    }

    public sealed class Iso14443TypeBRxTxBaudRate : BaudRateSetting
    {
        public Iso14443TypeBRxTxBaudRate() : base(0x21)
        {
        }
    }

    public sealed class IClassEnable : EnableSetting
    {
        public IClassEnable() : base(0x30)
        {
        }
    }

    public sealed class Iso15693Enable : EnableSetting
    {
        public Iso15693Enable() : base(0x40)
        {
        }
    }

    public sealed class FelicaEnable : EnableSetting
    {
        public FelicaEnable() : base(0x50)
        {
        }
    }

    public sealed class FelicaRxTxBaudRate : BaudRateSetting
    {
        public FelicaRxTxBaudRate() : base(0x51)
        {
        }
    }

    public sealed class Iso14443TypeAConfiguration
    {
        public Iso14443TypeAEnable Enable { get; } = new Iso14443TypeAEnable();

        public MifareKeyCache MifareKeyCache { get; } = new MifareKeyCache();

        public MifarePreferred MifarePreferred { get; } = new MifarePreferred();

        public Iso14443TypeARxTxBaudRate RxTxBaudRate { get; } = new Iso14443TypeARxTxBaudRate();
    }

    public sealed class Iso14443TypeBConfiguration
    {
        public Iso14443TypeBEnable Enable { get; } = new Iso14443TypeBEnable();

        public Iso14443TypeBRxTxBaudRate RxTxBaudRate { get; } = new Iso14443TypeBRxTxBaudRate();
    }

    public sealed class IClassConfiguration
    {
        public IClassEnable Enable { get; } = new IClassEnable();
    }

    public sealed class Iso15693Configuration
    {
        public Iso15693Enable Enable { get; } = new Iso15693Enable();
    }

    public sealed class FelicaConfiguration
    {
        public FelicaEnable Enable { get; } = new FelicaEnable();

        public FelicaRxTxBaudRate RxTxBaudRate { get; } = new FelicaRxTxBaudRate();
    }

    public sealed class ReaderControlCommand
    {
        private readonly byte operation;

        internal ReaderControlCommand(byte operation)
        {
            this.operation = operation;
        }

        public string GetApdu => EscapeCommand.Command(EscapeCommand.Control, operation);
    }

    public sealed class ReaderConfigurationControl
    {
        public ReaderControlCommand ApplySettings { get; } = new ReaderControlCommand(EscapeCommand.ApplySettings);

        public ReaderControlCommand RestoreFactoryDefaults { get; } = new ReaderControlCommand(EscapeCommand.RestoreFactoryDefaults);
    }
}

namespace HidGlobal.OK.Readers.AViatoR
{
    using HidGlobal.OK.Readers.AViatoR.Components;

    public sealed class OK5022ContactlessCommon
    {
        public SleepModeCardDetectionEnable SleepModeCardDetection { get; } = new SleepModeCardDetectionEnable();

        public EmdSuppresionEnable EmdSuppression { get; } = new EmdSuppresionEnable();

        public SleepModePollingFrequency SleepModePollingFrequency { get; } = new SleepModePollingFrequency();

        public PollingSearchOrderSetting PollingSearchOrder { get; } = new PollingSearchOrderSetting();
    }

    public class OK5422ContactlessSlotConfiguration
    {
        public OK5022ContactlessCommon ContactlessCommon { get; } = new OK5022ContactlessCommon();

        public Iso14443TypeAConfiguration Iso14443TypeAConfiguration { get; } = new Iso14443TypeAConfiguration();

        public Iso14443TypeBConfiguration Iso14443TypeBConfiguration { get; } = new Iso14443TypeBConfiguration();

        public IClassConfiguration iClassConfiguration { get; } = new IClassConfiguration();
    }

    public sealed class OK5022ContactlessSlotConfiguration : OK5422ContactlessSlotConfiguration
    {
        public Iso15693Configuration Iso15693Configuration { get; } = new Iso15693Configuration();

        public FelicaConfiguration FelicaConfiguration { get; } = new FelicaConfiguration();
    }
}
