/*
 * Byte-backed codes 0 to 3 naming which kind of identifier a client is given.
 */
namespace PrinterService.Enums
{
    public enum ClientIdentificationTypeEnum : byte
    {
        Bulstat = 0,
        UnionCitizenNumber = 1,
        PersonalIdentificationNumber = 2,
        ЕmployeeНumber = 3
    }
}
