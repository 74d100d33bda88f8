/*
 * Flat Daisy COM-port command whose defaults are CmdType "CmdCOMPort", Item 0 and an empty Option
 * unless a caller sets them.
 */
using System.Collections.Generic;

namespace PrinterService.Models.Daysi
{
    public class DaisyCommModel
    {
        public string CmdType { get; set; } = "CmdCOMPort";
        public List<DaisyECRJSONRequest.COMPortMsgList> COMPortMsgList { get; set; }
        public string ComPortName { get; set; }
        public int Item { get; set; } = 0;
        public string Option { get; set; } = "";
    }
}
