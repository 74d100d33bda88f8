/*
 * Builds each printer request as one JSON document instead of raw command frames.
 * GenericPrinterCommand looks up the operation's ordered device steps in CommandBox.
 * AddCommRequest turns each step into one or more messages filled from the caller's value and
 * appends them to MsgLists. BuildCommand then puts that list into the request envelope, serializes
 * it and returns it as a single Windows-1252 byte array. The serial number in receipt sale numbers
 * comes from the diagnostic info stored by InitFDDiagnosticInfo, so receipts built before that
 * call use the default instance's value.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Common.Encodings;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Enums.CommandsEnum;
using PrinterService.Helpers;
using PrinterService.Models;
using static PrinterService.Models.Daysi.DaisyECRJSONRequest;
using ReqCommand = PrinterService.Models.Daysi.DaisyECRJSONRequest.ReqCommand;
using static PrinterService.Models.DaisyECRJSON.DaisyCmdDataModel;
using CmdData = PrinterService.Models.DaisyECRJSON.DaisyCmdDataModel.CmdData;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyFX1300WiFiPrinterCommandGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        /// <summary>
        /// The request envelope. BuildCommand fills it, serializes it and then has InitializeModel
        /// replace it, so it never carries messages from one request into the next.
        /// </summary>
        private Root webSrvCmd;

        private string Saletype { get; set; }

        /// <summary>
        /// These limits are the same as in DaisyFX1300PrinterCommandGenerator: 48-character lines,
        /// 44 for non-fiscal text and 43 for client data.
        /// </summary>
        public override int LineLength
        {
            get
            {
                return 48;
            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                return 44;
            }
        }

        public override int ClientInfoDataLength
        {
            get
            {
                return 43;
            }
        }

        /// <summary>
        /// Holds the messages of the current request only. GenericPrinterCommand replaces it with
        /// an empty list at the start of each call, and BuildCommand hands it to the envelope. Both
        /// fields change on every call, so calls on one instance must not overlap.
        /// </summary>
        private List<COMPortMsgList> MsgLists = new List<COMPortMsgList>();

        /// <summary>
        /// Replaced by the InitFDDiagnosticInfo operation, and its SerNum starts every sale number.
        /// If that operation gets a value of another type, this becomes null and the next receipt
        /// start throws NullReferenceException.
        /// </summary>
        private FDDiagnosticInfo FDDiagnosticInfo = new FDDiagnosticInfo();

        /// <summary>
        /// Maps each operation to the device steps it expands into. The list order is the order of
        /// messages in the JSON. Receipts go start, items, subtotal, payments, end, and
        /// InitializeInfo asks for status, diagnostics, date-time and last document number.
        /// </summary>
        private readonly Dictionary<DaisyJSONCommandsEnum, List<DaisyECRCommandsEnum>> CommandBox = new()
        {
            {
                DaisyJSONCommandsEnum.FDSetDateTime,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStatus,
                    DaisyECRCommandsEnum.FDSetDateTime
                }
            },
            {
                DaisyJSONCommandsEnum.FDPrintDuplicateRcp,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStatus,
                    DaisyECRCommandsEnum.FDPrintDuplicateRcp
                }
            },
            {
                DaisyJSONCommandsEnum.FDDailyRpt,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStatus,
                    DaisyECRCommandsEnum.FDDailyRpt
                }
            },
            {
                DaisyJSONCommandsEnum.FDEndServiceDoc,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDEndServiceDoc
                }
            },
            {
                DaisyJSONCommandsEnum.FDCancelRcp,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDCancelRcp
                }
            },
            {
                DaisyJSONCommandsEnum.PrintNonFiscalReceipt,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStartServiceDoc,
                    DaisyECRCommandsEnum.FDPrintNonFiscalText,
                    DaisyECRCommandsEnum.FDEndServiceDoc
                }
            },
            {
                DaisyJSONCommandsEnum.RefoundFiscalReceipt,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.RefoundFDStartFiscRcp,
                    DaisyECRCommandsEnum.FDSaleItem,
                    DaisyECRCommandsEnum.FDSubTotal,
                    DaisyECRCommandsEnum.FDTotalSum,
                    DaisyECRCommandsEnum.FDEndFiscRcp
                }
            },
            {
                DaisyJSONCommandsEnum.PurchaseFiscalReceipt,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStartFiscRcp,
                    DaisyECRCommandsEnum.FDSaleItem,
                    DaisyECRCommandsEnum.FDSubTotal,
                    DaisyECRCommandsEnum.FDTotalSum,
                    DaisyECRCommandsEnum.FDEndFiscRcp
                }
            },
            {
                DaisyJSONCommandsEnum.InitFDDiagnosticInfo,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.InitFDDiagnosticInfo
                }
            },
            {
                DaisyJSONCommandsEnum.FDStatus,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStatus
                }
            },
            {
                DaisyJSONCommandsEnum.InitializeInfo,
                new List<DaisyECRCommandsEnum>()
                {
                    DaisyECRCommandsEnum.FDStatus,
                    DaisyECRCommandsEnum.FDDiagnosticInfo,
                    DaisyECRCommandsEnum.FDGetDateTime,
                    DaisyECRCommandsEnum.FDLastDocNo
                }
            }
        };

        /// <summary>
        /// The base constructor runs first, so _baseProperty.CommInformation is already set when
        /// InitializeModel reads the port name.
        /// </summary>
        public DaisyFX1300WiFiPrinterCommandGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) => InitializeModel();

        /// <summary>
        /// Builds a fresh envelope whose message list is a single empty entry. BuildCommand
        /// replaces that list before serializing, and the port name is read again each time the
        /// envelope is rebuilt.
        /// </summary>
        private void InitializeModel()
        {
            webSrvCmd = new Root
            {
                WebSrvCmd = new WebSrvCmd
                {
                    CmdType = "CmdCOMPort",
                    Cmd = new Cmd
                    {
                        ComPortName = _baseProperty.CommInformation.CommPortName,
                        COMPortMsgList = new List<COMPortMsgList>()
                            { new COMPortMsgList()}
                    }

                }
            };
        }

        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            // A fresh list, so messages from the previous request are not sent again.
            MsgLists = new List<COMPortMsgList>();
            var cmd =(DaisyJSONCommandsEnum) Convert.ChangeType(comand, typeof(Command));

            switch (cmd)
            {
                // Stores the diagnostic info and returns a one-element array whose only entry is
                // null, so no request is built. This operation's CommandBox entry is never
                // reached.
                case DaisyJSONCommandsEnum.InitFDDiagnosticInfo:
                    FDDiagnosticInfo = value as FDDiagnosticInfo;
                    return new byte[1][];
                // Nothing extra is done for these two; they go on to the common path below.
                case DaisyJSONCommandsEnum.RefoundFiscalReceipt:
                case DaisyJSONCommandsEnum.FDDailyRpt:
                    break;
            }
            // Every step gets the same value, so the value must fit each step's cast. For a
            // purchase receipt that is a PrintData<ItemPrintData>, while steps such as FDStatus
            // ignore it. An operation missing from CommandBox throws KeyNotFoundException.
            foreach (var cmdEnum in CommandBox[cmd])
                AddCommRequest(cmdEnum, value);

            return BuildCommand();
        }
        /// <summary>
        /// Serializes before resetting, because InitializeModel replaces the envelope that holds
        /// the messages. The JSON text is then encoded with the static Windows-1252 encoding into
        /// one byte array.
        /// </summary>
        private byte[][] BuildCommand()
        {
            webSrvCmd.WebSrvCmd.Cmd.COMPortMsgList = MsgLists;
            var ss = JsonSerializer.Serialize<Root>(webSrvCmd);
            InitializeModel();

            return new byte[][] { encoding.GetBytes(ss) };
        }
        /// <summary>
        /// Appends zero or more messages for one step, and Cmd is the step's enum name. A value of
        /// the wrong type becomes null under the "as" casts, so the step that reads it throws
        /// NullReferenceException.
        /// </summary>
        private void AddCommRequest<Value>(DaisyECRCommandsEnum commandEnum, Value value)
        {
            switch (commandEnum)
            {
                // Sent to the printer as FDStartFiscRcp with Refund "R" and a link to the original
                // receipt. The sale number is serial, "-OP", the last two digits of the operator
                // number, then the text after the last dash of the operation number. For example,
                // serial AB123, operator "0007" and operation "X-15" give "AB123-OP07-15"; operator
                // "1" gives "OP01".
                case DaisyECRCommandsEnum.RefoundFDStartFiscRcp:

                    // If the operation number has no dash, LastIndexOf gives -1 and the Substring
                    // starts at 0, so "15" gives the suffix "15". Reason is the enum's integer as
                    // text, and a non-numeric user number or password makes Convert.ToInt32 throw
                    // FormatException.
                    var refund = value as RefundData<ItemPrintData>;
                    MsgLists.Add(new COMPortMsgList { ReqCommand = new ReqCommand
                    { 
                        Cmd = DaisyECRCommandsEnum.FDStartFiscRcp.ToString(),
                        CmdData = new FDStartFiscRcp()
                        {
                            Operator = Convert.ToInt32(_baseProperty.CommInformation.UserNumber),
                            Password = Convert.ToInt32(_baseProperty.CommInformation.UserPassword),
                            UnicSaleNum =  $"{FDDiagnosticInfo.SerNum}-OP{_baseProperty.CommInformation.UserNumber.PadLeft(2, '0')[^2..]}-{refund.UnicOperationNumber.Substring(refund.UnicOperationNumber.LastIndexOf("-") +1)}",
                            DocLink = refund.ReceiptNumber,
                            DocLinkDT = refund.ReceiptDate.ToString("dd-MM-yy HH:mm:ss"),
                            Refund = "R",
                            Reason = Convert.ToString((int)refund.Reason),
                            Invoice = "",
                            FiskMem = refund.FiscalMemoryNumber
                        }
                    } });
                    break;
                // Uses the same sale-number rule as the refund case, but Refund and Invoice are
                // empty and no original receipt is linked.
                case DaisyECRCommandsEnum.FDStartFiscRcp:
                    var saleData = value as PrintData<ItemPrintData>;
                    MsgLists.Add(new COMPortMsgList { ReqCommand = new ReqCommand
                     {
                         Cmd = commandEnum.ToString(),
                         CmdData = new FDStartFiscRcp()
                         {
                             Operator =  Convert.ToInt32(_baseProperty.CommInformation.UserNumber),
                             Password = Convert.ToInt32(_baseProperty.CommInformation.UserPassword),
                             UnicSaleNum = $"{FDDiagnosticInfo.SerNum}-OP{_baseProperty.CommInformation.UserNumber.PadLeft(2, '0')[^2..]}-{saleData.UnicOperationNumber.Substring(saleData.UnicOperationNumber.LastIndexOf("-") + 1)}",
                             Invoice = "",
                             Refund = ""
                         }
                    } });
                    break;
                case DaisyECRCommandsEnum.FDSaleItem:
                    var fData = value as PrintData<ItemPrintData>;
                    // Adds one message per item, in list order, so an empty item list adds none.
                    // Discounts are negated and a null becomes 0: a 10 percent discount is sent as
                    // -10. Price and quantity become double, while Percent and Netto stay decimal.
                    foreach (var item in fData.Items)
                    {
                        MsgLists.Add(new COMPortMsgList
                        {
                            ReqCommand = new ReqCommand
                            {
                                Cmd = commandEnum.ToString(),
                                CmdData = new FDSaleItem()
                                {
                                    Text1 = item.ItemName,
                                    TaxGrp = item.VAT.Name,
                                    Sign = "+",
                                    Price = Convert.ToDouble(item.SinglePrice),
                                    Qty = Convert.ToDouble(item.Quantity),
                                    Percent =  (item.DiscountPercent??0) * decimal.MinusOne,
                                    Netto = (item.DiscountValue??0) * decimal.MinusOne
                                }
                            }
                        });                        
                    }
                    break;
                case DaisyECRCommandsEnum.FDSubTotal:
                    var subTotalData = value as PrintData<ItemPrintData>;
                    // Added only when TotalDiscount is above zero. The percent is negated, so 5 is
                    // sent as -5, and a null percent is sent as 0.
                    if (subTotalData.TotalDiscount > 0)
                        MsgLists.Add(new COMPortMsgList
                        {
                            ReqCommand = new ReqCommand
                            {
                                Cmd = commandEnum.ToString(),
                                CmdData = new FDSubTotal()
                                {
                                    Print = 1,
                                    Display = 1,
                                    Percent = (subTotalData.DiscountPercent??0) * decimal.MinusOne
                                }
                            }
                        });
                    break;
                // One payment line per payment type, each with its own paid amount. A payment
                // type missing from SupportedPaymentTypes throws.
                case DaisyECRCommandsEnum.FDTotalSum:
                    var totalPr = value as PrintData<ItemPrintData>;
                    // Each loop pass overwrites draftTotal rather than adding to it. An empty
                    // TotalAmounts list adds no payment message.
                    decimal draftTotal = 0;
                    foreach (var item in totalPr.TotalAmounts)
                    {
                        draftTotal = item.PaidАmount;
                        MsgLists.Add(new COMPortMsgList

                        {
                            ReqCommand = new ReqCommand
                            {
                                Cmd = commandEnum.ToString(),
                                 CmdData = new FDTotalSum()
                                {
                                    Text1 ="",
                                    Text2 = "",
                                    AmountIn = draftTotal,
                                    Payment = SupportedPaymentTypes[item.PaymentType].ToString()
                                }
                            }
                        });
                        
                    }
                    break;
                case DaisyECRCommandsEnum.FDPrintNonFiscalText:
                    var textList = value as List<(string, SemanticLineEnum, PrintOrderEnum)>;
                    foreach (var t in textList)
                    {
                        // Only the text part of each tuple is used, cut to 28 characters, so a
                        // 35-character line sends its first 28 characters. Shorter lines are sent
                        // as they are.
                        var str = t.Item1.Length > 28 ? t.Item1.Substring(0, 28) : t.Item1;
                        MsgLists.Add(new COMPortMsgList
                        {
                            ReqCommand = new ReqCommand
                            {
                                Cmd = commandEnum.ToString(),
                                CmdData = new FDPrintNonFiscalText()
                                {
                                    Text = str
                                }
                            }
                        });
                    }
                        
                    break;
                case DaisyECRCommandsEnum.FDSetDateTime:
                    // The date comes from the local clock when the request is built, not from the
                    // value.
                    MsgLists.Add(new COMPortMsgList
                    {
                        ReqCommand = new ReqCommand
                        {
                            Cmd = commandEnum.ToString(),
                            CmdData = new FDSetDateTime()
                            {
                                Date = DateTime.Now.ToString("dd-MM-yy HH:mm:ss")
                            }
                        }
                    });
                    break;
                case DaisyECRCommandsEnum.FDDailyRpt:
                case DaisyECRCommandsEnum.FDPrintDuplicateRcp:
                    // The value is converted to an integer for Item, so a non-numeric string
                    // throws FormatException.
                    MsgLists.Add(new COMPortMsgList
                    {
                        ReqCommand = new ReqCommand
                        {
                            Cmd = commandEnum.ToString(),
                            CmdData = new CmdData()
                            {
                                Item = Convert.ToInt32(value),
                                Option = ""
                            }
                        }
                    });
                    break;
                case DaisyECRCommandsEnum.FDStatus:
                case DaisyECRCommandsEnum.FDGetDateTime:
                case DaisyECRCommandsEnum.FDCancelRcp:
                case DaisyECRCommandsEnum.FDStartServiceDoc:
                case DaisyECRCommandsEnum.FDEndServiceDoc:
                    // These steps carry no data, and the plain object serializes as an empty JSON
                    // object.
                    MsgLists.Add(new COMPortMsgList
                    {
                        ReqCommand = new ReqCommand
                        {
                            Cmd = commandEnum.ToString(),
                            CmdData = new object()
                        }
                    });
                    break;
                default:
                    // From CommandBox, FDEndFiscRcp, FDDiagnosticInfo and FDLastDocNo land here
                    // and are sent with Item 0 and an empty Option.
                    MsgLists.Add(new COMPortMsgList
                    {
                        ReqCommand = new ReqCommand
                        {
                            Cmd = commandEnum.ToString(),
                            CmdData = new CmdData()
                            {
                                Item = 0,
                                Option = ""
                            }
                        }
                    });
                    break;
            }
  
        }

        /// <summary>
        /// A single static encoding shared by every instance and used by BuildCommand.
        /// </summary>
        private static readonly BaseEncoding encoding = new Windows1252Encoding();
    }
}
