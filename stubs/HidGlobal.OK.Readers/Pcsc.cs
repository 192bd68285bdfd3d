// Stand-in for the reader maker's PC/SC layer: reader, context and enums, served by the simulated readers in SimulatedReaders.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HidGlobal.OK.Readers
{
    public enum ReaderSharingMode
    {
        Shared = 2,
        Direct = 3
    }

    public enum Protocol
    {
        Any = 3
    }

    public enum ReaderStates
    {
        Unaware = 0
    }

    public enum ReaderControlCode
    {
        IOCTL_CCID_ESCAPE = 0x003136B0
    }

    public enum CardDisposition
    {
        Unpower = 2
    }

    public interface IApduCommand
    {
        IEnumerable<byte> GetBytes();
    }

    public sealed class ReaderState
    {
        internal ReaderState(int atrLength)
        {
            AtrLength = atrLength;
        }

        public int AtrLength { get; }
    }

    public interface IContextHandler
    {
        IReadOnlyList<string> ListReaders();

        ReaderState GetReaderState(string readerName, ReaderStates currentState);
    }

    public sealed class ContextHandler : IContextHandler
    {
        public static IContextHandler Instance { get; } = new ContextHandler();

        public IReadOnlyList<string> ListReaders()
        {
            return SimulatedReaders.List().Select(r => r.Name).ToList();
        }

        public ReaderState GetReaderState(string readerName, ReaderStates currentState)
        {
            return new ReaderState(SimulatedReaders.Find(readerName).Atr.Length);
        }
    }

    public interface ISmartCardReader : IDisposable
    {
        ReaderSharingMode ConnectionMode { get; }

        string Transmit(string command);

        IReadOnlyList<byte> Transmit(byte[] command);

        string Control(ReaderControlCode controlCode, string command);

        IReadOnlyList<byte> Control(ReaderControlCode controlCode, byte[] command);

        void Disconnect(CardDisposition disposition);
    }

    public sealed class SmartCardReader : ISmartCardReader
    {
        private SimulatedReader device;

        public SmartCardReader(string pcscReaderName)
        {
            PcscReaderName = pcscReaderName;
        }

        public string PcscReaderName { get; }

        public bool IsConnected => device != null;

        public ReaderSharingMode ConnectionMode { get; private set; }

        public void Connect(ReaderSharingMode sharingMode, Protocol protocol)
        {
            SimulatedReader reader = SimulatedReaders.Find(PcscReaderName);
            if (reader.Atr.Length == 0)
            {
                throw new InvalidOperationException("No smart card inserted in " + PcscReaderName);
            }
            device = reader;
            ConnectionMode = sharingMode;
        }

        public void ConnectDirect()
        {
            device = SimulatedReaders.Find(PcscReaderName);
            ConnectionMode = ReaderSharingMode.Direct;
        }

        public string Transmit(string command)
        {
            if (ConnectionMode == ReaderSharingMode.Direct)
            {
                throw new InvalidOperationException("No card protocol on a direct connection to " + PcscReaderName);
            }
            return Connected().Execute(command);
        }

        public IReadOnlyList<byte> Transmit(byte[] command)
        {
            return EscapeCommand.ToBytes(Transmit(EscapeCommand.ToText(command)));
        }

        public string Control(ReaderControlCode controlCode, string command)
        {
            if (controlCode != ReaderControlCode.IOCTL_CCID_ESCAPE)
            {
                throw new NotSupportedException(controlCode.ToString());
            }
            return Connected().Execute(command);
        }

        public IReadOnlyList<byte> Control(ReaderControlCode controlCode, byte[] command)
        {
            return EscapeCommand.ToBytes(Control(controlCode, EscapeCommand.ToText(command)));
        }

        public void Disconnect(CardDisposition disposition)
        {
            device = null;
        }

        public void Dispose()
        {
            device = null;
        }

        private SimulatedReader Connected()
        {
            if (device == null)
            {
                throw new InvalidOperationException(PcscReaderName + " is not connected");
            }
            return device;
        }
    }
}
