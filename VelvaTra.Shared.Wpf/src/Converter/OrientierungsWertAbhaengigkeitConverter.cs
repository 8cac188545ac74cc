/*
 * Binding converter that ignores the bound value and returns the dependency text for the guide
 * value named by the converter parameter, looked up through
 * Result.GetAbhaengigkeitsInfoOrientierungswerte.
 */
using VelvaTra.Shared.Common;
using System;
using System.Globalization;
using System.Windows.Data;

namespace VelvaTra.Shared.Wpf.Converter
{
    /// <summary>
    /// Abhängigkeit vom Orientierungswert Beispiel "Querkontraktionszahl" in Abhängigkeit vom Orinetierungswert [%]
    /// </summary>
    public class OrientierungsWertAbhaengigkeitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Without a parameter, the binding target receives null.
                if (parameter == null)
                {
                    return null;
                }

                // A parameter that is not a string becomes null through the as cast and is passed
                // on as null. Any exception from the lookup also yields null.
                return Result.GetAbhaengigkeitsInfoOrientierungswerte(parameter as string);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the value back unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
