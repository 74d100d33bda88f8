/*
 * Describes the JSON envelope exchanged with a Daisy device service. A request nests Root, then
 * WebSrvCmd, then Cmd with a COM port name and a list of COMPortMsgList entries, each wrapping one
 * ReqCommand. The response mirrors that tree, adds Res and HasErr at the WebSrvCmd, Cmd and
 * message levels, and adds a ResCommand carrying the device's answer. Both sides type CmdData as
 * object, so one envelope can carry any payload shape.
 */
using System.Collections.Generic;

namespace PrinterService.Models.Daysi
{
    public class DaisyECRJSONRequest
    {
        public class Cmd
        {
            public string ComPortName { get; set; }
            public List<COMPortMsgList> COMPortMsgList { get; set; }
        }
        public class CmdData
        {
            public int Item { get; set; }
            public string Option { get; set; }
        }
        public class COMPortMsgList
        {
            public ReqCommand ReqCommand { get; set; }
        }
        public class ReqCommand
        {
            public string Cmd { get; set; }
            /// <summary>
            /// Typed as object so one command class can carry CmdData or any other payload without
            /// a separate envelope class.
            /// </summary>
            public object CmdData { get; set; }
        }
        public class Root
        {
            public WebSrvCmd WebSrvCmd { get; set; }
        }
        public class WebSrvCmd
        {
            public string CmdType { get; set; }
            public Cmd Cmd { get; set; }
        }
    }

    public class DaisyECRJSONResponce
    {
        
        /// <summary>
        /// Payload for starting a fiscal receipt: operator number and password held as integers,
        /// and the sale number, invoice and refund values held as text.
        /// </summary>
        public class FDStartFiscRcp
        {
            public int Operator { get; set; }
            public int Password { get; set; }
            public string UnicSaleNum { get; set; }
            public string Invoice { get; set; }
            public string Refund { get; set; }
        }
        public class Cmd
        {
            public string Res { get; set; }
            public bool HasErr { get; set; }
            public string ComPortName { get; set; }
            public List<COMPortMsgList> COMPortMsgList { get; set; }
        }
        public class CmdData
        {
#pragma warning disable CS1591 // Недостаточно комментариев в формате XML для открытого видимого типа или члена
            public int Item { get; set; }
            public string Option { get; set; }
            /// <summary>
            /// Six status bytes from the device, each stored as an int rather than a byte.
            /// </summary>
            public int StatusByte0 { get; set; }
            public int StatusByte1 { get; set; }
            public int StatusByte2 { get; set; }
            public int StatusByte3 { get; set; }
            public int StatusByte4 { get; set; }
            public int StatusByte5 { get; set; }
#pragma warning restore CS1591 // Недостаточно комментариев в формате XML для открытого видимого типа или члена
        }
        public class COMPortMsgList
        {
            public string Res { get; set; }
            public bool HasErr { get; set; }
            public ReqCommand ReqCommand { get; set; }
            public ResCommand ResCommand { get; set; }
        }
        public class FDState
        {
            public int NoExtDisplay { get; set; }
            public int FiscalRcpOpen { get; set; }
            public int TaxRatesActive { get; set; }
            public int SerialActive { get; set; }
        }
        public class ReqCommand
        {
            public string Cmd { get; set; }
            public object CmdData { get; set; }
            public int SeqNo { get; set; }
        }
        /// <summary>
        /// Device answer with its own Cmd, payload, IsValid flag, ErrorCode and an FDState of four
        /// int flags. SeqNo appears both here and in ReqCommand.
        /// </summary>
        public class ResCommand
        {
            public string Cmd { get; set; }
            public object CmdData { get; set; }
            public bool IsValid { get; set; }
            public bool IsPackedMsg { get; set; }
            public int ErrorCode { get; set; }
            public FDState FDState { get; set; }
            public int SeqNo { get; set; }
        }
        public class Root
        {
            public WebSrvCmd WebSrvCmd { get; set; }
        }
        public class WebSrvCmd
        {
            public string Res { get; set; }
            public bool HasErr { get; set; }
            public string CmdType { get; set; }
            public string CmdPWD { get; set; }
            public Cmd Cmd { get; set; }
        }
    }
}
