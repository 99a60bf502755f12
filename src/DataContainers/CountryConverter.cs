using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Solmetix.DataContainers
{
    /// <summary>
    /// Converts a Country to its display name in the culture it is passed, read from the
    /// Country resources, with the neutral name where that culture has none.
    /// </summary>
    public class CountryConverter : EnumConverter
    {
        private static readonly ResourceManager Names = new ResourceManager(typeof(Country));

        public CountryConverter() : base(typeof(Country))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Country)
            {
                return Names.GetString(value.ToString(), culture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
