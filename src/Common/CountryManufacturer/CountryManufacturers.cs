/*
 * Empty marker classes, one for each country code, that implement ICountryManufacturer from the
 * Comon.Interfaces namespace. They carry no members, so only their type tells them apart.
 */
using Comon.Interfaces;

namespace Common.CountryManufacturer
{
    public class BGManufacturer : ICountryManufacturer { }
    public class ROManufacturer : ICountryManufacturer { }
    public class GEManufacturer : ICountryManufacturer { }
    public class UKRManufacturer : ICountryManufacturer { }
    public class RUSManufacturer : ICountryManufacturer { }
    public class KESManufacturer : ICountryManufacturer { }
    public class TZSManufacturer : ICountryManufacturer { }
    public class MLWManufacturer : ICountryManufacturer { }
    public class ZWEManufacturer : ICountryManufacturer { }
    public class CYPManufacturer : ICountryManufacturer { }
    public class KZManufacturer : ICountryManufacturer { }
}
