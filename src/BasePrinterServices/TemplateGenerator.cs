/*
 * Builds the default print layouts for each supported document kind and returns them as one
 * dictionary keyed by SupportedDocumentsEnum. A layout is a list of TemplateSemantic sections,
 * each tagged Header, Detail, Total or Footer. Each section holds a list of MacrosModel arrays,
 * and each array groups the macros of one row in the order they are listed. Every macro comes from
 * one of two places: GetMacros, which copies a field name, state and default format out of
 * TemplateAssistent.MacrosStructure, or GetMacrosTxt, which wraps literal text. The small Row
 * helpers package the item rows that recur across layouts. Every call constructs new lists, arrays
 * and models, so a caller may edit a returned template without affecting the next call's result.
 */
using System;
using System.Collections.Generic;

using PrinterService.Helpers.SystemPrinters;
using PrinterService.Models.SystemPrinters;

using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;


using static PrinterService.Enums.SupportedDocumentsEnum;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// A static class with no fields. No call order is needed between its members, and separate
    /// calls share nothing except the MacrosStructure lookup that GetMacros reads from.
    /// </summary>
    public static class TemplateGenerator
    {
        /// <summary>
        /// Calls each builder once per key, so every entry gets its own list, even where two keys
        /// use the same builder. CopyFiscalReceipt and NonFiscalReceipt are separate, equal-looking
        /// lists, and so are CopyFiscalInvoiceTemplate and NonFiscalInvoiceTemplate. Editing one of
        /// them leaves its twin unchanged. Default, the counter and proforma invoices, Credit,
        /// NonFiscaReport, BoricaReport and Mandatory all map to lists with zero sections. A lookup
        /// for them succeeds but yields no rows.
        /// </summary>
        public static  Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>>  GenerateDefaultTemplateСollection()
        {
            // The index-initializer syntax assigns through the dictionary indexer. If a key were
            // listed twice, the later value would silently replace the earlier one instead of
            // throwing, as the { key, value } Add form would.
            return new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>>
            {
                [Default] = CreateDefaultTemplate(),
                [FiscalReceipt] = CreateFiscalReceiptTemplate(),
                [NonFiscalReceipt] = CreateNonFiscalReceiptTemplate(),
                [CopyFiscalReceipt] = CreateNonFiscalReceiptTemplate(),
                [NonFiscalPayReceipt] = CreateNonFiscalPayReceiptTemplate(),

                [FiscalInvoicePayRecipt] = CreateFiscalInvoicePayTemplate(),
                [FiscalInvoiceTemplate] = CreateFiscalInvoiceReceiptTemplate(),
                [NonFiscalInvoiceTemplate] = CreateNonFiscalInvoiceTemplate(),
                [CopyFiscalInvoiceTemplate] = CreateNonFiscalInvoiceTemplate(),

                [FiscalInvoiceDeviceCounter] = new List<TemplateSemantic>(),
                [FiscalInvoiceExternalCounter] = new List<TemplateSemantic>(),
                [ProformaInvoice] = new List<TemplateSemantic>(),

                [Refund] = CreateFiscalRefundTemplate(),
                [NonFiscalRefund] = CreateNonFiscalRefundTemplate(),

                [Credit] = new List<TemplateSemantic>(),

                [StockReceipt] = CreateStockReceiptTemplate(),
                [NonFiscalStockReceipt] = CreateNonFiscalStockReceiptTemplate(),
                [Report] =  CreateReportTemplate(),
                [NonFiscaReport] =  new List<TemplateSemantic>(),

                [BoricaTransaction] = CreateBoricaTransactionTemplate(),
                [BoricaReport] = new List<TemplateSemantic>(),

                [Generic] = CreateGenericTemplate(),
                [Mandatory] = new List<TemplateSemantic>()

            };
        }
        
        
        //Фискален касов бон за плащане на фактура
        private static List<TemplateSemantic> CreateFiscalInvoicePayTemplate()
        {
            // Sections are appended in the order Header, Detail, Total, Footer. Apart from each
            // section's SemanticLine tag, this list position is the only ordering the template
            // records.
            var result = new List<TemplateSemantic>();
            
            // The header gives the invoice number and date, then the linked document's formatted
            // operation number and date. Date gets an explicit "dd.MM.yyyy" here instead of its
            // MacrosStructure default. The fiscal invoice receipt layout puts DateOfPublished in
            // the same slot instead of Date.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.DocumentName)},            
                        new []{GetMacros(AllMacrosEnum.strInvoice), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.DocumentNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.Date, "dd.MM.yyyy")
                               },     
                        new []{GetMacros(AllMacrosEnum.BreakRighte), GetMacros(AllMacrosEnum.strInvoiceDocument), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt(" "),
                               GetMacros(AllMacrosEnum.FormatedOperationNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfDocument, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)}                        
                  }
                }              
            );
           
            // The detail rows are only a Symbol row and the quantity-times-price row. Most other
            // detail sections in this class also carry the item name, discount, lot and
            // best-before rows, but this one does not.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowSybol(),
                        RowItemQtty()}
                }
            );

            // Each VAT row chains a caption, a literal " ", VATCode, a literal " = " and a value.
            // For example, the turnover row is strVATTurnover, " ", VATCode, " = ", VATValue.
            // Blank and Symbol rows separate the VAT block from the total and payment type rows.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
        
                        new []{GetMacros(AllMacrosEnum.strVATTurnover), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.VATValue)},
                        new []{GetMacros(AllMacrosEnum.strVATGroup), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATPercent), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.ItemTotalNet)},
                        new []{GetMacros(AllMacrosEnum.strVATNetValue),  GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.VATBase)},
                        
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},

                        new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.Total)
                        },
                        
                        new []{GetMacros(AllMacrosEnum.strPaymentType),                                 
                               GetMacrosTxt(":"), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.PaymentType)
                        },
                        
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The footer holds the partner block, the receiver and creator signature blocks, the
            // maturity date and the publisher's bank details. The last dated row uses DateTimeNow
            // without a format argument, so its TextFormat is the MacrosStructure default copied
            // in by GetMacros.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},

                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strMaturityDate), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.DateOfPayment)},
                        new []{GetMacros(AllMacrosEnum.strBankName), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.PublisherBankName)},
                        new []{GetMacros(AllMacrosEnum.strBIC), GetMacrosTxt(": "), GetMacros(AllMacrosEnum.PublisherBankCode)},
                        new []{GetMacros(AllMacrosEnum.strIBAN), GetMacrosTxt(": "), GetMacros(AllMacrosEnum.PublisherBankAcct)},
                        
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow)
                        },
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                  }}
            );
            
            // Returns four sections. Nothing here checks that the SemanticLine tags are unique or
            // complete, so the list order set above is what callers receive.
            return result;
        }

        /// <summary>
        /// Report: its name, then a quantity and a name line per item.
        /// </summary>
        private static List<TemplateSemantic> CreateReportTemplate()
        {
            // Builds only Header and Detail, so the returned list has two elements. Any consumer
            // expecting Total or Footer sections finds none for reports.
            return new List<TemplateSemantic>
            {
                new TemplateSemantic { SemanticLine = SemanticLineEnum.Header, MacrosRow = new List<MacrosModel[]> { new[] { GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.ReportType) } } },
                new TemplateSemantic { SemanticLine = SemanticLineEnum.Detail, MacrosRow = new List<MacrosModel[]> { RowItemQtty(), RowItem() } },
            };
        }

        /// <summary>
        /// Generic document: its name and number above, its total below.
        /// </summary>
        private static List<TemplateSemantic> CreateGenericTemplate()
        {
            // Has no Detail section, so no item rows belong to this layout. The footer uses
            // strTotalCaption, the caption the receipt Total sections use, rather than strTotal.
            return new List<TemplateSemantic>
            {
                new TemplateSemantic { SemanticLine = SemanticLineEnum.Header, MacrosRow = new List<MacrosModel[]> { new[] { GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.DocumentName) }, new[] { GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.strOperationNumber), GetMacros(AllMacrosEnum.DocumentNumber) } } },
                new TemplateSemantic { SemanticLine = SemanticLineEnum.Footer, MacrosRow = new List<MacrosModel[]> { new[] { GetMacros(AllMacrosEnum.strTotalCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Total) } } },
            };
        }

        /// <summary>
        /// Returns a new empty list. The Default key therefore has the same content as the keys
        /// initialised inline with new List, and the two cannot be told apart by content.
        /// </summary>
        private static List<TemplateSemantic> CreateDefaultTemplate()
        {
            return new List< TemplateSemantic>();
            
        }
        
        private static List<TemplateSemantic> CreateBoricaTransactionTemplate()
        {
            // The card transaction layout is a single Header section with no Detail, Total or
            // Footer. All of its payment fields come from the PinPad macros.
            var result = new List<TemplateSemantic>();
            
             // Terminal and merchant identifiers share one row with Stretch between them, as do
             // the authorisation code and the reference number. DateTimeNow appears twice in one
             // row, once with "dd-MM-yyyy" and once with "HH:mm". Each GetMacros call creates its
             // own model, so the two formats are stored independently.
             result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.PinPadMerchantName)},            
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.PinPadMerchantCity)},
                        new []{GetMacros(AllMacrosEnum.PinPadMerchantAddress)},
                        new []{GetMacros(AllMacrosEnum.PinPadMerchantTitle)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.PinPadTerminalIdentification),
                               GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.PinPadMerchantIdentification)
                        },
                         new []{GetMacros(AllMacrosEnum.PinPadPaymentSystem)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strCard), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.PinPadCardNumber)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.PinPadTransactionTypeName)},    
                        new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.PinPadAmount)},    
                        new []{GetMacros(AllMacrosEnum.PinPadAutorizationCode), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.PinPadReferenceNumber)
                        },     
                        new []{GetMacros(AllMacrosEnum.DateTimeNow, "dd-MM-yyyy"),
                               GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.DateTimeNow, "HH:mm")
                        },
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }
                }              
            );
            // Returns one section. Callers that look for a Detail or Total section in this list
            // will not find one.
            return result;
        }
        
        private static List< TemplateSemantic> CreateNonFiscalStockReceiptTemplate()
        {
            // This non-fiscal stock receipt keeps four sections, with the Total and Footer tuned
            // for a goods handover: discount and total, then signatures and a timestamp.
            var result = new List< TemplateSemantic>();
            
            // The header opens with the four-row owner block (name, address, the strUIC row with
            // OwnerVATID, and OwnerTaxID). The same block starts every non-fiscal receipt, refund
            // and invoice layout here. Then come the strStockReceipt caption and the operation
            // number row.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.Owner)
                        },
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerAddress)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strUIC), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.OwnerVATID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerTaxID)
                        }, 
                         new []{GetMacros(AllMacrosEnum.Empty)},
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strStockReceipt)
                         },
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber)                         
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }
                }              
            );
           
            // This is the full item block in the order quantity × price, name with total and VAT
            // code, discount, lot, best-before, and finally a Symbol row. Because the Symbol row
            // sits inside Detail, it belongs to each item's rows rather than to the totals.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate(),
                        RowSybol()}
                }
            );

            // A literal "-" text macro precedes TotalDiscount, the same pattern RowDiscount uses
            // before Discount. Where the minus sign comes from therefore depends on this literal,
            // not on the macro.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                           new []{GetMacros(AllMacrosEnum.Empty)},
                           new []{GetMacros(AllMacrosEnum.strTotalDiscount), GetMacros(AllMacrosEnum.Stretch),
                                  GetMacrosTxt("-"), GetMacros(AllMacrosEnum.TotalDiscount)
                           },
                        
                          new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                                 GetMacros(AllMacrosEnum.Total)
                          },            
                          new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The footer ends with a date-and-time row: DateTimeNow formatted "dd.MM.yyyy",
            // Stretch, then DateTimeNow formatted "HH:mm:ss". This layout has no tax event date
            // row.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.DateTimeNow, "dd.MM.yyyy"),
                               GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow, "HH:mm:ss")
                        },
                  }}
            );
            
            return result;
        }
        
        private static List<TemplateSemantic>  CreateNonFiscalPayReceiptTemplate()
        {
            // The non-fiscal payment receipt differs from the stock receipt in its Detail, Total
            // and Footer sections, as noted below.
            var result = new List<TemplateSemantic>();
            // The operation number row is wrapped in two literal "#" texts, with Stretch placed
            // before the closing "#". It has no Center macro, unlike the centred operation number
            // rows of the stock receipt layouts.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.Owner)
                        },
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerAddress)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strUIC), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.OwnerVATID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerTaxID)
                        }, 
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacrosTxt("#"),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt("#")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }
                }              
            );
           
            // This Detail has no trailing Symbol row. The Symbol row opens the Total section
            // instead, so it is part of the totals rather than part of each item's rows.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate()
                    }
                }
            );

            // Adds a change row (strChangeCaption, Stretch, Change) after the total. The total row
            // uses strTotalCaption, whereas the stock receipt totals use strTotal.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        RowSybol(),
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strTotalDiscount), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt("-"), GetMacros(AllMacrosEnum.TotalDiscount)},
                        new []{GetMacros(AllMacrosEnum.strTotalCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Total)},
                        new []{GetMacros(AllMacrosEnum.strChangeCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Change)},
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The tax event date is DateTimeNow with an explicit "dd.MM.yyyy", followed by the
            // same date-and-time row the stock receipt footer ends with, then a blank row.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.DateTimeNow, "dd.MM.yyyy"),
                               GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow, "HH:mm:ss")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }}
            );
            
            return result;
        }

        /// <summary>
        /// Public and also registered under FiscalReceipt. It is the sparsest layout that still has
        /// Header, Detail and Footer sections.
        /// </summary>
        public static  List<TemplateSemantic>  CreateFiscalReceiptTemplate()
        {
            var result = new List<TemplateSemantic>();
            
            // The header is a single blank row; no owner or document fields are part of it.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)}
                  }
                }              
            );
           
            // Detail carries quantity × price, lot and best-before, but not RowItem. The item
            // name, line total and VAT code row is therefore not part of this layout, and there is
            // no Total section either.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowParti(),
                        RowExpiryDate()
                    }
                }
            );

            // The only footer row holds Symbol and Empty in the same array. Elsewhere in this
            // class Empty always stands alone in its own row.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Symbol), GetMacros(AllMacrosEnum.Empty)}

                  }}
            );
            
            return result;
        }
        
        /// <summary>
        /// Public and registered under both NonFiscalReceipt and CopyFiscalReceipt. Each key gets a
        /// separate call and so a separate list.
        /// </summary>
        public static  List<TemplateSemantic>  CreateNonFiscalReceiptTemplate()
        {
            var result = new List<TemplateSemantic>();
            
            // The header matches the non-fiscal stock receipt header row for row, including the
            // strStockReceipt caption.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.Owner)
                        },
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerAddress)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strUIC), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.OwnerVATID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerTaxID)
                        }, 
                         new []{GetMacros(AllMacrosEnum.Empty)},
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strStockReceipt)
                         },
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber)
                         },
                         
                         new []{GetMacros(AllMacrosEnum.Empty)},
                        
                  }
                }              
            );
           
            // The full item block is used here, ending with a Symbol row per item just as the
            // stock receipt detail does.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate(),
                        RowSybol()
                    }
                }
            );

            // The Total section has a blank row, discount with a literal "-", strTotalCaption with
            // Total, the change row, then a Symbol row. It is the same sequence as the payment
            // receipt minus that layout's leading Symbol row.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strTotalDiscount), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt("-"), GetMacros(AllMacrosEnum.TotalDiscount)},
                        new []{GetMacros(AllMacrosEnum.strTotalCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Total)},
                        new []{GetMacros(AllMacrosEnum.strChangeCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Change)},
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                        
                  }}
            );

            // The partner and signature blocks are followed by a tax event date row that uses
            // DateTimeNow without a format. The date text therefore follows the MacrosStructure
            // default format.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow)
                        },
                  }}
            );
            
            return result;
        }
        
        //Фискална касова Фактура с контролен талон
        public static  List<TemplateSemantic>  CreateFiscalInvoiceReceiptTemplate()
        {
            // Public and registered under FiscalInvoiceTemplate. Its structure matches the fiscal
            // invoice payment layout, with differences in the dates and detail rows noted below.
            var result = new List<TemplateSemantic>();
            
            // The invoice number is paired with DateOfPublished using its default format. The
            // header also ends with RowSybol, so the separator belongs to the header rather than
            // to the first item.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.DocumentName)},
                        new []{GetMacros(AllMacrosEnum.strInvoice), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.DocumentNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfPublished)
                               },     
                        new []{GetMacros(AllMacrosEnum.BreakRighte), GetMacros(AllMacrosEnum.strInvoiceDocument), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt(" "),
                               GetMacros(AllMacrosEnum.FormatedOperationNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfDocument, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        RowSybol()
                  }
                }              
            );
           
            // The full item block, with a Symbol row after the best-before row, replaces the
            // two-row detail of the payment layout.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate(),
                        RowSybol()
                    }
                }
            );

            // The VAT rows start the Total section directly, without the blank and Symbol rows
            // that precede them in the payment layout. The rest of the section, from total through
            // payment type, matches that layout.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strVATTurnover), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.VATValue)},
                        new []{GetMacros(AllMacrosEnum.strVATGroup), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATPercent), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.ItemTotalNet)},
                        new []{GetMacros(AllMacrosEnum.strVATNetValue),  GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.VATBase)},
                        
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        
                        new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.Total)
                        },
                        
                        new []{GetMacros(AllMacrosEnum.strPaymentType),                                 
                               GetMacrosTxt(":"), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.PaymentType)
                        },
                        
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The footer matches the payment layout's footer except for the tax event date. Here
            // it is DateOfDocument formatted "dd.MM.yyyy" rather than DateTimeNow with its default
            // format.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},

                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strMaturityDate), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.DateOfPayment)},
                        new []{GetMacros(AllMacrosEnum.strBankName), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.PublisherBankName)},
                        new []{GetMacros(AllMacrosEnum.strBIC), GetMacrosTxt(": "), GetMacros(AllMacrosEnum.PublisherBankCode)},
                        new []{GetMacros(AllMacrosEnum.strIBAN), GetMacrosTxt(": "), GetMacros(AllMacrosEnum.PublisherBankAcct)},
                        
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateOfDocument, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                  }}
            );
            
            return result;
        }
        
        /// <summary>
        /// Public and registered under both NonFiscalInvoiceTemplate and CopyFiscalInvoiceTemplate,
        /// again with one independent list per key.
        /// </summary>
        public static  List<TemplateSemantic>  CreateNonFiscalInvoiceTemplate()
        {
            var result = new List<TemplateSemantic>();
            
            // Combines the owner block from the non-fiscal receipts with the invoice number,
            // linked document and dates from the fiscal invoice header. The invoice date is
            // DateOfPublished with its default format.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.Owner)
                        },
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerAddress)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strUIC), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.OwnerVATID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerTaxID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.DocumentName)},
                        new []{GetMacros(AllMacrosEnum.strInvoice), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.DocumentNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfPublished)
                               },     
                        new []{GetMacros(AllMacrosEnum.BreakRighte), GetMacros(AllMacrosEnum.strInvoiceDocument), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt(" "),
                               GetMacros(AllMacrosEnum.FormatedOperationNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfDocument, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)}                        
                  }
                }              
            );
           
            // Detail starts with RowSybolPrePrint, so the Symbol row carries the same PrePrint
            // macro that opens RowItemQtty. There is no Symbol row at the end of the item rows.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowSybolPrePrint(),
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate()
                    }
                }
            );

            // Symbol rows frame the VAT block. After them come the total discount (with a literal
            // "-"), the total, the payment type and a closing Symbol row.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        RowSybol(),
                        new []{GetMacros(AllMacrosEnum.strVATTurnover), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.VATValue)},
                        new []{GetMacros(AllMacrosEnum.strVATGroup), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATPercent), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.ItemTotalNet)},
                        new []{GetMacros(AllMacrosEnum.strVATNetValue),  GetMacrosTxt(" "), GetMacros(AllMacrosEnum.VATCode), GetMacrosTxt(" = "), GetMacros(AllMacrosEnum.VATBase)},
                        
                        RowSybol(),

                        
                        new []{GetMacros(AllMacrosEnum.strTotalDiscount), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt("-"), GetMacros(AllMacrosEnum.TotalDiscount) },
                        
                        new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.Total)
                        },
                        
                        new []{GetMacros(AllMacrosEnum.strPaymentType),                                 
                               GetMacrosTxt(":"), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.PaymentType)
                        },
                        
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The tax event date is DateOfDocument with no explicit format, so it takes the
            // MacrosStructure default. The footer then ends with a DateTimeNow date-and-time row.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},

                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strMaturityDate), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.DateOfPayment)},
                        new []{GetMacros(AllMacrosEnum.strBankName), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.PublisherBankName)},
                        new []{GetMacros(AllMacrosEnum.strBIC), GetMacrosTxt(": "), GetMacros(AllMacrosEnum.PublisherBankCode)},
                        new []{GetMacros(AllMacrosEnum.strIBAN), GetMacrosTxt(": "), GetMacros(AllMacrosEnum.PublisherBankAcct)},
                        
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.DateOfDocument)
                        },
                        new []{GetMacros(AllMacrosEnum.DateTimeNow, "dd.MM.yyyy"),
                               GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow, "HH:mm:ss")
                        },
                  }}
            );
            
            return result;
        }

        

        #region  Макроси за печат
        
        /// <summary>
        /// The item quantity row is PrePrint, Right, ItemQtty, the literal " x ", then ItemPrice.
        /// With quantity 2 and price 1.50, the text pieces are the quantity, " x " and the price,
        /// giving 2 x 1.50 before any default formats are applied. A new array and new models are
        /// returned on each call.
        /// </summary>
        private static MacrosModel[] RowItemQtty()
        {
            return new [] {
                GetMacros(AllMacrosEnum.PrePrint),
                GetMacros(AllMacrosEnum.Right),
                GetMacros(AllMacrosEnum.ItemQtty), GetMacrosTxt(" x "), GetMacros(AllMacrosEnum.ItemPrice)
            };
        }
        
        /// <summary>
        /// The item row is BreakRighte, ItemName, Stretch, then ItemTotal, a literal " " and
        /// ItemVATCode. With a total of 3.00 and code A, the right-hand text pieces are 3.00, a
        /// space and A, with Stretch between them and the name.
        /// </summary>
        private static MacrosModel[] RowItem()
        {
            return new[] {
                GetMacros(AllMacrosEnum.BreakRighte),
                GetMacros(AllMacrosEnum.ItemName),
                GetMacros(AllMacrosEnum.Stretch),
                GetMacros(AllMacrosEnum.ItemTotal), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.ItemVATCode)
            };
        }
        
        /// <summary>
        /// The discount row is strDiscount, " ", DiscountPercent, the literal "%", Stretch, the
        /// literal "-", then Discount. With 10 percent off 20.00, the pieces read as the caption,
        /// 10%, and -2.00, where 2.00 is whatever the Discount field supplies. Only the "%" and "-"
        /// come from this method.
        /// </summary>
        private static  MacrosModel[] RowDiscount()
        {
            return new [] {
                GetMacros(AllMacrosEnum.strDiscount), GetMacrosTxt(" "),
                GetMacros(AllMacrosEnum.DiscountPercent), GetMacrosTxt("%"),
                GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt("-"), GetMacros(AllMacrosEnum.Discount)
            };
        }
        
        /// <summary>
        /// The lot row starts with PostPrint, then strLot, a space and LotName. RowExpiryDate uses
        /// the same PostPrint prefix.
        /// </summary>
        private static  MacrosModel[] RowParti()
        {
            return new [] {
                GetMacros(AllMacrosEnum.PostPrint),GetMacros(AllMacrosEnum.strLot),
                GetMacrosTxt(" "), GetMacros(AllMacrosEnum.LotName)
            };
        }
        
        /// <summary>
        /// Public, unlike most row helpers. ExpiryDate gets an explicit "dd.MM.yyyy", which
        /// overrides whatever default format MacrosStructure holds for it.
        /// </summary>
        public static  MacrosModel[] RowExpiryDate()
        {
            return new [] {
                GetMacros(AllMacrosEnum.PostPrint),GetMacros(AllMacrosEnum.strBestBefore),
                GetMacrosTxt(" "), GetMacros(AllMacrosEnum.ExpiryDate, "dd.MM.yyyy")
            };
        }
        
        
        /// <summary>
        /// Returns a one-element row holding only Symbol. Each call yields a new array, so a
        /// template that contains this row twice holds two separate arrays.
        /// </summary>
        private static  MacrosModel[] RowSybol()
        {
            return new [] 
            {
                GetMacros(AllMacrosEnum.Symbol)
            };
        }
        
        /// <summary>
        /// Same as RowSybol but with PrePrint placed first, mirroring the PrePrint prefix of
        /// RowItemQtty.
        /// </summary>
        private static  MacrosModel[] RowSybolPrePrint()
        {
            return new [] 
            {
                GetMacros(AllMacrosEnum.PrePrint),
                GetMacros(AllMacrosEnum.Symbol)
            };
        }
        
        #endregion

        #region Печат на фактура
        /// <summary>
        /// Returns invoice header rows for either mode. Both branches build a new list on each
        /// call, and both give Date no explicit format, so Date uses its MacrosStructure default
        /// here.
        /// </summary>
        private  static List<MacrosModel[]> MacrosRowHeader(bool isFiscal)
        {
            // The fiscal branch has five rows: blank, document name, invoice number with date,
            // linked document number with "dd.MM.yyyy" date, and blank.
            if(isFiscal)
            {
                return new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.DocumentName)},
                        new []{GetMacros(AllMacrosEnum.strInvoice), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.DocumentNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.Date)
                               }, 
                        new []{GetMacros(AllMacrosEnum.BreakRighte), GetMacros(AllMacrosEnum.strInvoiceDocument), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt(" "),
                               GetMacros(AllMacrosEnum.FormatedOperationNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfDocument, "dd.MM.yyyy")
                        },
                        
                        new []{GetMacros(AllMacrosEnum.Empty)}
                  };
            }
            else
            {
                // The non-fiscal branch puts the five partner rows and a blank row before the same
                // invoice rows. The recipient details therefore come ahead of the document name in
                // the returned list.
                return new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.DocumentName)},
                        new []{GetMacros(AllMacrosEnum.strInvoice), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.DocumentNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.Date)
                               }, 
                        new []{GetMacros(AllMacrosEnum.BreakRighte), GetMacros(AllMacrosEnum.strInvoiceDocument), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt(" "),
                               GetMacros(AllMacrosEnum.FormatedOperationNumber), GetMacrosTxt("/"), GetMacros(AllMacrosEnum.DateOfDocument, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)}
                  };
            }     
        }
       
        #endregion
        
        public static List<TemplateSemantic>  CreateNonFiscalPayPrintReciptTemplate()
        {
            // This layout uses the stock receipt header without the owner block and a reduced item
            // block. Its footer ends after the creator's signature with no date row.
            var result = new List<TemplateSemantic>();
            
            // The header has a blank row, the centred strStockReceipt caption, the centred
            // operation number row and a blank row, which is the same header
            // CreateStockReceiptTemplate builds.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.strStockReceipt)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber)

                         },
                         new []{GetMacros(AllMacrosEnum.Empty)},
                  }
                }              
            );
           
            // Detail holds only quantity × price, the item row and a Symbol row. Discount, lot and
            // best-before rows are not part of this layout.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowSybol()
                    }
                }
            );

            // The Total section has a blank row, strTotal with Total, and a Symbol row. It has no
            // discount or change rows.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.Total)
                        },
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The footer holds the partner block and two signature blocks, ending on a blank row.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }}
            );
            
            return result;
        }

        #region Кредитно известие

        private static List<TemplateSemantic> CreateFiscalRefundTemplate()
        {
           // Builds the whole refund layout in one collection initializer. It has a Header and a
           // Detail section, with no Total or Footer.
           var result = new List<TemplateSemantic>{
        new TemplateSemantic{
            // The header is given an empty row list rather than null, so code that walks the rows
            // gets zero rows instead of a null reference.
            SemanticLine = SemanticLineEnum.Header,
            MacrosRow = new List<MacrosModel[]>{}
        },
        new TemplateSemantic{
            SemanticLine = SemanticLineEnum.Detail,
            MacrosRow = new List<MacrosModel[]>{
                        RowSybol(),
                        RowItem()
            }
        }
    };

    return result;

        }

        #endregion
        
        #region Стокова разписка

        /// <summary>
        /// Създава тестов образец оранжева стокова разписка
        /// </summary>
        /// <returns></returns>
        public static  List<TemplateSemantic>  CreateStockReceiptTemplate()
        {
            // The stock receipt uses the short header and the full item block, and its footer ends
            // without a date row.
            var result = new List<TemplateSemantic>();
            
            // The header is only the caption and the operation number between blank rows. The
            // owner block that the non-fiscal stock receipt starts with is not part of it.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.Center), GetMacros(AllMacrosEnum.strStockReceipt)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber)

                         },
                         new []{GetMacros(AllMacrosEnum.Empty)},
                  }
                }              
            );
           
            // This is the full item block, identical in order to the one in
            // CreateNonFiscalStockReceiptTemplate.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate(),
                        RowSybol()
                    }
                }
            );

            // The discount row comes first and the blank row after it, which is the reverse of the
            // non-fiscal stock receipt, where the blank row leads.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{

                          new []{GetMacros(AllMacrosEnum.strTotalDiscount), GetMacros(AllMacrosEnum.Stretch),
                                 GetMacrosTxt("-"), GetMacros(AllMacrosEnum.TotalDiscount)
                          },
                          new []{GetMacros(AllMacrosEnum.Empty)},
                          new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                                 GetMacros(AllMacrosEnum.Total)
                          },
                          new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The footer holds the partner block and both signature blocks. No DateTimeNow row
            // follows, unlike the non-fiscal stock receipt footer.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }}
            );
            
            return result;
        }
        
        public static  List<TemplateSemantic>  CreateNonFiscalRefundTemplate()
        {
            // Public and registered under NonFiscalRefund. Its header and detail match the
            // non-fiscal receipt, while the Total and Footer sections differ as noted below.
            var result = new List<TemplateSemantic>();
            
            // The header is the owner block, the strStockReceipt caption and the operation number
            // row, the same rows the non-fiscal receipt header has.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.Owner)
                        },
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerAddress)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strUIC), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.OwnerVATID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerTaxID)
                        }, 
                         new []{GetMacros(AllMacrosEnum.Empty)},
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strStockReceipt)
                         },
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber)
                         },
                         
                         new []{GetMacros(AllMacrosEnum.Empty)},
                        
                  }
                }              
            );
           
            // This is the full item block, ending with a Symbol row per item.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate(),
                        RowSybol()
                    }
                }
            );

            // The Total section shows only strTotal and Total between a blank row and a Symbol
            // row. It has no discount or change row.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strTotal), GetMacros(AllMacrosEnum.Stretch),
                               GetMacros(AllMacrosEnum.Total)
                        },
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The partner and signature blocks are followed by a tax event date row using
            // DateTimeNow with its default format.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.strRecipient), GetMacros(AllMacrosEnum.Partner)},
                        new []{GetMacros(AllMacrosEnum.strUIC), GetMacros(AllMacrosEnum.PartnerTaxID)},
                        new []{GetMacros(AllMacrosEnum.strVAT), GetMacros(AllMacrosEnum.PartnerVATID)},
                        new []{GetMacros(AllMacrosEnum.strAddress), GetMacros(AllMacrosEnum.PartnerAddress)},
                        new []{GetMacros(AllMacrosEnum.strMOL), GetMacros(AllMacrosEnum.PartnerMOL)},
                        new []{GetMacros(AllMacrosEnum.Symbol)},
                        new []{GetMacros(AllMacrosEnum.strReceivedBy), GetMacros(AllMacrosEnum.ClientName)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strCreatedBy), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Operator)},
                        new []{GetMacros(AllMacrosEnum.strSignature)},
                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow)
                        },                        
                  }}
            );
            
            return result;
        }

        #endregion

        #region Нефискален платежен плащен бон

        /// <summary>
        /// Нефискален платежен бон
        /// </summary>
        public static  List<TemplateSemantic>  CreateNonFiscalPaySystemPrinter()
        {
            // This payment layout is the same as CreateNonFiscalPayReceiptTemplate except for the
            // operation number row, which is centred and has no "#" literals around it.
            var result = new List<TemplateSemantic>();
            
            // The owner block is followed by the centred operation number between blank rows.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.Owner)
                        },
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerAddress)},
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strUIC), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.OwnerVATID)
                        }, 
                        
                        new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.OwnerTaxID)
                        }, 
                        new []{GetMacros(AllMacrosEnum.Empty)},
                         new []{GetMacros(AllMacrosEnum.Center),
                               GetMacros(AllMacrosEnum.strOperationNumber),
                               GetMacros(AllMacrosEnum.DocumentNumber)                         
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }
                }              
            );
           
            // The detail has no trailing Symbol row; the Total section supplies the separator
            // instead.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Detail,
                    
                    MacrosRow = new List<MacrosModel[]>{
                        RowItemQtty(),
                        RowItem(),
                        RowDiscount(),
                        RowParti(),
                        RowExpiryDate()
                    }
                }
            );

            // The Total section starts with RowSybol, then a blank row, discount, total caption
            // with Total, change, and a closing Symbol row.
            result.Add(
               new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Total,
                    MacrosRow = new List<MacrosModel[]>{
                        RowSybol(),

                        new []{GetMacros(AllMacrosEnum.Empty)},
                        new []{GetMacros(AllMacrosEnum.strTotalDiscount), GetMacros(AllMacrosEnum.Stretch), GetMacrosTxt("-"), GetMacros(AllMacrosEnum.TotalDiscount) },
                        new []{GetMacros(AllMacrosEnum.strTotalCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Total)},
                        new []{GetMacros(AllMacrosEnum.strChangeCaption), GetMacros(AllMacrosEnum.Stretch), GetMacros(AllMacrosEnum.Change)},
                        new []{GetMacros(AllMacrosEnum.Symbol)}
                  }}
            );

            // The footer has a tax event date using "dd.MM.yyyy", the date-and-time row and a
            // blank row, matching the payment receipt footer.
            result.Add(
             new TemplateSemantic{
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>{
                        new []{GetMacros(AllMacrosEnum.BreakRighte),
                               GetMacros(AllMacrosEnum.strTaxEventDate), GetMacrosTxt(" "), GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow, "dd.MM.yyyy")
                        },
                        new []{GetMacros(AllMacrosEnum.DateTimeNow, "dd.MM.yyyy"),
                               GetMacros(AllMacrosEnum.Stretch),GetMacros(AllMacrosEnum.DateTimeNow, "HH:mm:ss")
                        },
                        new []{GetMacros(AllMacrosEnum.Empty)},
                  }}
            );
            
            return result;
        }


        /// <summary>
        /// Builds a fresh MacrosModel from the MacrosStructure entry for the macro. Item1 becomes
        /// NameInObject, Item2 becomes MacrosState, and TextFormat comes from yourFormat or, if
        /// that is absent, from Item3. For example, GetMacros(Date, "dd.MM.yyyy") stores
        /// "dd.MM.yyyy", while GetMacros(Date) stores the entry's Item3.
        /// </summary>
        public static MacrosModel GetMacros(AllMacrosEnum macros, string yourFormat = "")
        {
            // The lookup is by enum value, so every macro used by the builders above must have an
            // entry in MacrosStructure for these calls to return a model.
            var answerTupple = TemplateAssistent.MacrosStructure[macros];

            // String.IsNullOrEmpty treats both the "" default and a null argument as "no format".
            // Because of this, a caller cannot replace a non-empty Item3 with an empty format.
            if (!String.IsNullOrEmpty(yourFormat))
                return new MacrosModel{Macros = macros, NameInObject = answerTupple.Item1, MacrosState = answerTupple.Item2, TextFormat = yourFormat};
            else return new MacrosModel{Macros = macros,
                                        NameInObject = answerTupple.Item1,
                                        MacrosState = answerTupple.Item2,
                                        TextFormat = answerTupple.Item3};
        }

        /// <summary>
        /// Wraps literal text as a FreeText macro. The text is carried in TextFormat, and
        /// NameInObject is InObjectEnum.none, so no object field is named. It is how separators
        /// such as " x ", " = ", "%" and "#" enter the rows above.
        /// </summary>
        public static MacrosModel GetMacrosTxt(string test)
        {
            // MacrosState is always Text here, whatever string is passed, and a new model is
            // created per call just as in GetMacros.
            return new MacrosModel{
                Macros = AllMacrosEnum.FreeText,
                NameInObject = InObjectEnum.none,
                MacrosState = MacrosStateEnum.Text,
                TextFormat = test};
        }


        #endregion
    }
}
