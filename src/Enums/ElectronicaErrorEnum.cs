/*
 * Gives names and Display strings to one-byte error numbers from 0x01 to 0x7E, on a long base type
 * with the MixedFlag attribute from Common.Helpers. Each value is a whole number, not a bit.
 * Numbers such as 0x02, 0x11 and 0x12 have no member, and many values share bits with others.
 * Apart from WrongPassword (0x42), every member has a twin among the SB3 members of
 * ElectronicaStateEnum whose value is this one shifted left 24 bits, so 0x7D here matches
 * 0x7D000000 there.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
	/// <summary>
	/// IncotexErrorEnum carries the same attribute with error: 1, while the three state enums pass
	/// other arguments to it.
	/// </summary>
	[MixedFlag(error: 1)]
	public enum ElectronicaErrorEnum : long
	{
		/// <summary>
		/// Overflow (0x01) shares its low bit with every odd code, such as OverflowOperation
		/// (0x03), ZeroTotal (0x05) and ProhibitedOperationInCurrentMode (0x07). A mask test for
		/// Overflow, such as (value &amp; Overflow) != 0 or HasFlag(Overflow), is therefore also
		/// true for those, so a code names one error only when matched by equality.
		/// </summary>
		[Display("strOverflow")]                                          Overflow = 0x0000001,
		/// <summary>
		/// There is no 0x02 member, so 0x03 is not Overflow combined with a second flag but a
		/// separate error number.
		/// </summary>
		[Display("strOverflowOperation")]                                 OverflowOperation = 0x0000003,
		[Display("strOverflowPayments")]                                  OverflowPayments = 0x0000004,
		[Display("strZeroTotal")]                                         ZeroTotal = 0x0000005,                                  
		[Display("strStartedPaymant")]                                    StartedPaymant = 0x0000006,
		[Display("strProhibitedOperationInCurrentMode")]                  ProhibitedOperationInCurrentMode = 0x0000007,
		[Display("strProhibitedTaxGroup")]                                ProhibitedTaxGroup = 0x0000008,
		[Display("strNoInvoiceRange")]                                    NoInvoiceRange = 0x0000009,
		[Display("strWrongDate")]                                         WrongDate = 0x000000A,
		[Display("strMultiplePointSeparators")]                           MultiplePointSeparators = 0x000000B,
		[Display("strMultipleSigns")]                                     MultipleSigns = 0x000000C,
		[Display("strWrongSignPosition")]                                 WrongSignPosition = 0x000000D,
		[Display("strWrongSimbol")]                                       WrongSimbol = 0x000000E,
		[Display("strWrongFormatPrecision")]                              WrongFormatPrecision = 0x000000F,	         
		[Display("strWrongSimbolCount")]                                  WrongSimbolCount = 0x0000010,
		/// <summary>
		/// Numbers 0x11, 0x12 and 0x14 have no member; casting such a byte to this enum still
		/// succeeds and gives a value with no name.
		/// </summary>
		[Display("strOpenedReceipt")]                                     OpenedReceipt = 0x0000013,	      
		[Display("strWrongKey")]                                          WrongKey = 0x0000015,   
		[Display("strOutOfRangeValue")]                                   OutOfRangeValue = 0x0000016,
		[Display("strProhibitedOperation")]                               ProhibitedOperation = 0x0000017,
		[Display("strProhibitedVoid")]                                    ProhibitedVoid = 0x0000018,  
		[Display("strPaymentWithoutItems")]                               PaymentWithoutItems = 0x0000019,
		[Display("strItemOutOfStock")]                                    ItemOutOfStock = 0x000001A,	      
		[Display("strScaleError")]                                        ScaleError = 0x000001B,	       
		[Display("strZeroItem")]                                          ZeroItem = 0x000001C,	       
		[Display("strFiscalMemoryIsFullSB3")]                             FiscalMemoryIsFullSB3 = 0x000001E,	     
		[Display("strBarcodeCheckSum")]                                   BarcodeCheckSum = 0x0000029,	       
		[Display("strEmptyBarcode")]                                      EmptyBarcode = 0x000002A,	       
		[Display("strProhibitedWeightBarcode")]                           ProhibitedWeightBarcode = 0x000002B,	       
		[Display("strBarcodeNotExist")]                                   BarcodeNotExist = 0x000002C,	       
		[Display("strBarcodeAlreadyExist")]                               BarcodeAlreadyExist = 0x000002D,	       
		[Display("strKLENError")]                                         KLENError = 0x000003D,	       
		/// <summary>
		/// WrongPassword (0x42) is the only member with no SB3 twin in ElectronicaStateEnum. It is
		/// unrelated to that enum's WrongPassword bit 0x4000 in SB1, and it is distinct from
		/// WrongPass (0x6C) further down.
		/// </summary>
		[Display("strPasswordIsWrong")]                                   WrongPassword = 0x0000042,	        
		[Display("strNoFiscalMemory")]                                    NoFiscalMemory = 0x0000046,	      
		[Display("strWrongDataInFiscalMemory")]                           WrongDataInFiscalMemory = 0x0000047,	       
		[Display("strWriteFiscalMemoryError")]                            WriteFiscalMemoryError = 0x0000048,	       
		/// <summary>
		/// From here the codes come in runs, 0x4C, then 0x51 to 0x55 and 0x5A to 0x5D, with gaps
		/// between. Each still equals its SB3 twin shifted right 24 bits, e.g. 0x51000000 &gt;&gt;
		/// 24 = 0x51 for OverflowDailyReport.
		/// </summary>
		[Display("strNoNapInformation")]                                  NoNapInformation = 0x000004C,                                                         
		[Display("strOverflowDailyReport")]                               OverflowDailyReport = 0x0000051,                                                          
		[Display("strDailyReportNeeded")]                                 DailyReportNeeded = 0x0000052, 	                                                         
		[Display("strOverflowOperatorsReport")]                           OverflowOperatorsReport = 0x0000053,                                                           
		[Display("strOverflowItemsReport")]                               OverflowItemsReport = 0x0000054,                                                         
		[Display("strOverflowPeriodReport")]                              OverflowPeriodReport = 0x0000055,                                                           
		[Display("strPeriodReportNeeded")]                                PeriodReportNeeded = 0x000005A,	                                                         
		[Display("strDailyReportResetNeeded")]                            DailyReportResetNeeded = 0x000005B,                                                          
		[Display("strOperatorsReportResetNeeded")]                        OperatorsReportResetNeeded = 0x000005C,                                                          
		[Display("strItemsReportResetNeeded")]                            ItemsReportResetNeeded = 0x000005D,                                                          
		[Display("strProhibitedChange")]                                  ProhibitedChange = 0x0000061,	       
		[Display("strNapServerSandDataError")]                            NapServerSandDataError = 0x0000062,	       
		[Display("strModemError")]                                        ModemError = 0x0000066,	       
		[Display("strSimError")]                                          SimError = 0x000006B,	       
		[Display("strWrongPass")]                                         WrongPass = 0x000006C,	       
		[Display("strNewSim")]                                            NewSim = 0x000006E,	       
		[Display("strNapServerCommunicationError")]                       NapServerCommunicationError = 0x000006F,  
		[Display("strNapServerNoResponse")]                               NapServerNoResponse = 0x0000071,	       
		[Display("strModemRegistrationError")]                            ModemRegistrationError = 0x0000075,	       
		[Display("strForbiddenOperation")]                                ForbiddenOperation = 0x0000076,	       
		[Display("strEmptyField")]                                        EmptyField = 0x0000078,	       
		[Display("strBrokenKLEN")]                                        BrokenKLEN = 0x000007B,	       
		[Display("strKLENChengedError")]                                  KLENChengedError = 0x000007C,	       
		[Display("strNoKLEN")]                                            NoKLEN = 0x000007D,	       
		/// <summary>
		/// 0x7E is the highest code, so every code fits in seven bits and its SB3 twin stays below
		/// 0x80000000.
		/// </summary>
		[Display("strKLENIsFullORKLENIsAlmostFull")]                      KLENIsFullORKLENIsAlmostFull = 0x000007E,  
	}
}
