namespace Common.Enums
{
    /// <summary>
    /// Countries. Bulgaria is the default (0): the fiscal generators read the country's default value.
    /// Several spellings of one country are one value.
    /// </summary>
    public enum SupportedCountriesEnum
    {
        Bulgaria = 0, BG = Bulgaria,
        Undefined, UNKNOWN = Undefined,
        Romania, RO = Romania,
        Georgia, GE = Georgia,
        Russia, RUS = Russia, RU = Russia,
        Ukraine, UKR = Ukraine,
        Kazakhstan, KZ = Kazakhstan, Kazahstan = Kazakhstan,
        Uzbekistan, UZ = Uzbekistan,
        Serbia, RS = Serbia,
        GR, China, TZ, BR, BY, HU, IL, IR, ITList, KES, MLW, Macedonia, NG, National_Option_8, PL, PT, TR, ZWE,
        ՀԱՅԱՍՏԱՆ, Czech, ES, IN, NKorea, UK
    }

    /// <summary>
    /// Link types. Several spellings of one transport are one value.
    /// </summary>
    public enum SupportedCommunicationEnum
    {
        Undefined = 0,
        COM, Serial = COM, SerialPort = COM, ComPort = COM,
        Network, LAN = Network, Lan = Network, Ethernet = Network, TCPIP = Network, Tcp = Network, WLAN = Network,
        Bluetooth, Blutooth = Bluetooth,
        JalbeliaBluetoothService, HTTP, ECR, SDC, System, DZTcpIpClientOrServer
    }

    public enum SupportedLanguagesEnum { Bulgarian = 0, English, Ukrainian, Russian }

    public enum RequestMethodEnum { Get, Post, POST = Post }

    public enum CommunicationStatusEnum
    {
        Undefined, COMMUNICATION_ERROR, Communication_Error, CannotReadResponse, TimeOut, TimedOut, TimeoutFailure, Failed,
        InvalidResponse, OpenFailure, CanNotOpenPort, CommandCanNotBeExecuted, ExceedMaximumLengthPrint, NoResponseFromPrinter,
        PrinterStopOrDisconnect, RECEIVE_ERROR, BadChecksum, PrinterIsNotReady
    }

    /// <summary>
    /// Direction or kind of a device-log entry.
    /// </summary>
    public enum TypeCommunicationEnum { Asynchronously, Command, READ, RS232, Receive, Serial }

    public enum SpecialCharactersEnum : byte { STX = 0x01, ETX = 0x03, EOT = 0x04, ENQ = 0x05, NAK = 0x15, SYN = 0x16 }

    public enum ResponseByteEnum : byte { SOH = 0x01, ETX = 0x03, EOT = 0x04, ENQ = 0x05, NAK = 0x15 }

    public enum DatecsFiscalResponseBytes : byte { StartByte = 0x01, EndByte = 0x03, BeginStatusByte = 0x04, EndStatusByte = 0x05, RequestRepetitionByte = 0x16 }

    /// <summary>
    /// Bytes that end or refuse a reply; compared directly with reply bytes.
    /// </summary>
    public static class StopSequence
    {
        public const byte NACK = 0x15;
        public const byte ETX = 0x03;
    }
}
