/*
 * Stand-in for the maker's pressure unit conversions (Telvibex.Common.Calculations):
 * 1 N/mm² = 10^6 N/m² (Pa).
 */
namespace Telvibex.Common.Calculations
{
    public static partial class PressureUnits
    {
        public static double? NproM2_To_NproMM2(double? nproM2) => nproM2 / 1_000_000.0;
    }
}
