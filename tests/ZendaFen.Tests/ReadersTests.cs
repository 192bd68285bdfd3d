using System;
using System.Collections.Generic;
using System.IO;
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.Components;
using Xunit;

public class ReadersTests
{
    private const string Direct = "Test Reader 5022 0";
    private const string Shared = "Test Reader 5022 1";
    private const string Limited = "Test Reader iCLASS 0";

    static ReadersTests()
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, new[] { Direct, Shared + " | 3B 00", Limited + " | | iCLASS" });
        Environment.SetEnvironmentVariable("ZENDAFEN_PCSC_READERS", path);
    }

    private static string Send(string command)
    {
        using (ISmartCardReader reader = ReaderConnector.Connect(ContextHandler.Instance, Direct))
        {
            return reader.TransmitCommand(command);
        }
    }

    [Fact]
    public void ContactlessSettings_TranslatesEnabledFlagsAndPollingFrequency()
    {
        var common = new OK5422ContactlessSlotConfiguration().ContactlessCommon;
        foreach (bool enabled in new[] { true, false })
        {
            Send(common.SleepModeCardDetection.SetApdu(enabled));
            Send(common.EmdSuppression.SetApdu(!enabled));
            Send(common.SleepModePollingFrequency.SetApdu(enabled ? PollingFrequency.Every500ms : PollingFrequency.Every100ms));

            var settings = new ContactlessSettings();
            settings.SetSleepModeCardDetection(Send(common.SleepModeCardDetection.GetApdu));
            settings.SetEmdSuppression(Send(common.EmdSuppression.GetApdu));
            settings.SetSleepModePollingFrequency(Send(common.SleepModePollingFrequency.GetApdu));

            Assert.Equal(enabled, settings.GetSleepModeCardDetectionEnabled());
            Assert.Equal(!enabled, settings.GetEmdSuppressionEnabled());
            Assert.Equal(enabled ? PollingFrequency.Every500ms : PollingFrequency.Every100ms, settings.GetPollingFrequency());
        }
    }

    [Fact]
    public void TypeAAndTypeBProperties_TranslateEnableFlagsAndBaudRateBits()
    {
        var slot = new OK5022ContactlessSlotConfiguration();
        Send(slot.Iso14443TypeBConfiguration.Enable.SetApdu(false));
        Send(slot.Iso14443TypeBConfiguration.RxTxBaudRate.SetApdu(new BaudRate { Rx212 = true, Tx848 = true }));
        Send(slot.Iso14443TypeAConfiguration.Enable.SetApdu(true));
        Send(slot.Iso14443TypeAConfiguration.RxTxBaudRate.SetApdu(new BaudRate { Rx424 = true, Tx106 = true }));
        Send(slot.Iso14443TypeAConfiguration.MifareKeyCache.SetApdu(false));
        Send(slot.Iso14443TypeAConfiguration.MifarePreferred.SetApdu(true));

        var typeB = new ContactlessTypeBSettings
        {
            EnableMode = Send(slot.Iso14443TypeBConfiguration.Enable.GetApdu),
            BaudRateName = Send(slot.Iso14443TypeBConfiguration.RxTxBaudRate.GetApdu)
        };
        var typeA = new Iso14443TypeAProperties();
        typeA.SetEnableText(Send(slot.Iso14443TypeAConfiguration.Enable.GetApdu));
        typeA.SetRxTxBaudRateText(Send(slot.Iso14443TypeAConfiguration.RxTxBaudRate.GetApdu));
        typeA.SetMifareKeyCacheText(Send(slot.Iso14443TypeAConfiguration.MifareKeyCache.GetApdu));
        typeA.SetMifarePreferredText(Send(slot.Iso14443TypeAConfiguration.MifarePreferred.GetApdu));

        Assert.False(typeB.IsEnabled());
        Assert.Equal((true, false, false, true), (typeB.BaudRate.Rx212, typeB.BaudRate.Rx106, typeB.BaudRate.Tx212, typeB.BaudRate.Tx848));
        Assert.True(typeA.IsEnabled());
        Assert.Equal((true, true, false, false), (typeA.GetRxTxBaudRate().Rx424, typeA.GetRxTxBaudRate().Tx106, typeA.GetRxTxBaudRate().Rx106, typeA.GetRxTxBaudRate().Tx424));
        Assert.False(typeA.GetMifareKeyCache());
        Assert.True(typeA.GetMifarePreferred());
    }

    [Fact]
    public void ReaderProtocolSettings_SetIsSeenByNextGetUntilDefaultsAreRestored()
    {
        var protocol = new ReaderProtocolSettings();
        using (ISmartCardReader reader = ReaderConnector.Connect(ContextHandler.Instance, Shared))
        {
            protocol.SetIso14443ARxTxBaudRate(reader, new BaudRate { Rx212 = true, Tx212 = true });
            protocol.SetIso14443BRxTxBaudRate(reader, new BaudRate { Rx848 = true });
            protocol.SetFelicaRxTxBaudRate(reader, new BaudRate { Rx106 = true, Rx424 = true, Tx106 = true, Tx424 = true });
            foreach (bool preferred in new[] { false, true })
            {
                protocol.SetMifarePreferred(reader, preferred);
                Assert.Equal(preferred, protocol.GetMifarePreferred(reader));
            }
        }
        using (ISmartCardReader reader = ReaderConnector.Connect(ContextHandler.Instance, Shared))
        {
            BaudRate a = protocol.GetIso14443ARxTxBaudRate(reader);
            BaudRate b = protocol.GetIso14443BRxTxBaudRate(reader);
            BaudRate felica = protocol.GetFelicaRxTxBaudRate(reader);
            Assert.Equal((true, true, false, false), (a.Rx212, a.Tx212, a.Rx106, a.Tx848));
            Assert.Equal((true, false), (b.Rx848, b.Tx848));
            Assert.Equal((true, true, false, false), (felica.Rx424, felica.Tx424, felica.Rx106, felica.Tx106));

            reader.RestoreReaderDefaults();
            Assert.False(protocol.GetMifarePreferred(reader));
        }
    }

    [Fact]
    public void ReaderProtocolSettings_ErrorAnswerRaisesItsException()
    {
        var protocol = new ReaderProtocolSettings();
        using (ISmartCardReader reader = ReaderConnector.Connect(ContextHandler.Instance, Limited))
        {
            Assert.Throws<ApplicationException>(() => protocol.SetFelicaRxTxBaudRate(reader, new BaudRate { Rx212 = true }));
            Assert.Throws<ApplicationException>(() => protocol.GetMifarePreferred(reader));
        }
    }

    [Fact]
    public void FelicaConfig_ReaderWithoutFelicaShowsItOff()
    {
        var felica = new OK5022ContactlessSlotConfiguration().FelicaConfiguration;
        using (ISmartCardReader reader = ReaderConnector.Connect(ContextHandler.Instance, Limited))
        {
            var config = new FelicaConfig { EnableMode = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, felica.Enable.GetApdu) };
            config.BaudRateName(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, felica.RxTxBaudRate.GetApdu));
            Assert.False(config.IsEnabled());
            Assert.False(config.BaudRate().Rx212 || config.BaudRate().Rx424);
        }
    }

    [Theory]
    [InlineData(Shared, ReaderSharingMode.Shared, "Transmit")]
    [InlineData(Direct, ReaderSharingMode.Direct, "Control")]
    public void ReaderExtensions_SendsThroughTransmitOrControlByConnectionMode(string name, ReaderSharingMode mode, string channel)
    {
        using (var reader = new RecordingReader(ReaderExtensions.OpenReader(name)))
        {
            Assert.Equal(mode, reader.ConnectionMode);
            Assert.Equal("9D 90 00", reader.ApplyReaderSettings());
            Assert.Equal(channel, reader.Channel);
        }
    }

    private sealed class RecordingReader : ISmartCardReader
    {
        private readonly ISmartCardReader inner;

        public RecordingReader(ISmartCardReader inner)
        {
            this.inner = inner;
        }

        public string Channel { get; private set; }

        public ReaderSharingMode ConnectionMode => inner.ConnectionMode;

        public string Transmit(string command)
        {
            Channel = "Transmit";
            return inner.Transmit(command);
        }

        public IReadOnlyList<byte> Transmit(byte[] command) => throw new NotSupportedException();

        public string Control(ReaderControlCode controlCode, string command)
        {
            Channel = "Control";
            return inner.Control(controlCode, command);
        }

        public IReadOnlyList<byte> Control(ReaderControlCode controlCode, byte[] command) => throw new NotSupportedException();

        public void Disconnect(CardDisposition disposition) => inner.Disconnect(disposition);

        public void Dispose() => inner.Dispose();
    }
}
