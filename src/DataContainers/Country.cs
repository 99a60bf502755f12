using System.ComponentModel;

namespace Solmetix.DataContainers
{
    /// <summary>
    /// Country ids, as ISO 3166-1 numeric codes.
    /// </summary>
    [TypeConverter(typeof(CountryConverter))]
    public enum Country
    {
        Canada = 124,
        France = 250,
        Germany = 276,
        UnitedKingdom = 826,
        UnitedStates = 840
    }
}
