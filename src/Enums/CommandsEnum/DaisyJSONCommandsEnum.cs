namespace PrinterService.Enums.CommandsEnum
{
    /// <summary>
    /// Values are implicit and follow declaration order. Add new commands at the end so that
    /// existing numbers keep their meaning.
    /// </summary>
    public enum DaisyJSONCommandsEnum : int
    {
        FDStatus,//Запитване за статус
        InitializeInfo,//Инициализация (служебна команда)
        InitFDDiagnosticInfo ,//Диагностична информация (служебна команда)
        PurchaseFiscalReceipt ,//Бележка  с ДДС
        PrintNonFiscalReceipt ,//нефискминистерска бележка
        RefoundFiscalReceipt ,//бележка  с ДДС
        FDCancelRcp,//анулиране на бележка 
        FDEndServiceDoc,//краен сервизен документ 
        FDDailyRpt,//дневен отчет фискален или нефискален
        FDPrintDuplicateRcp,//дубликат на бележка  с ДДС
        FDSetDateTime,//програмиране на датата и часа
    }
}
