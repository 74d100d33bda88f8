/*
 * Uses the same request envelope as DaisyECRJSONRequest, from Root to WebSrvCmd to Cmd to a list
 * of ReqCommand wrappers, except that CmdData is fixed to the Item and Option pair.
 */
using System.Collections.Generic;

namespace PrinterService.Models.DaysiECRJSON
{
    /// <summary>
    /// Daisy json model for command
    /// </summary>
    public class WebSrvCmdDaisyJSON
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
            /// Strongly typed, so this model can send only Item and Option as payload.
            /// </summary>
            public CmdData CmdData { get; set; }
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
}
