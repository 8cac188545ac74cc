/*
 * Derives a bead snap's assembly angle in degrees from the arc fitting its width and height, or
 * returns null with a message.
 */
using System;
using VelvaTra.Language.Properties;

namespace Telvibex.VelvaTra.Logic.Snap
{
    public abstract class LogicRastElemente
    {
        public static double? CalcFügeWinkelWulstraste(double? rastbreite, double? schnappHöhe, out string info)
        {
            info = null;
            if (!rastbreite.HasValue || !schnappHöhe.HasValue)
            {
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
                return null;
            }

            // Arc radius for chord rastbreite and rise schnappHöhe, so width 4 and height 1 give
            // 2.5.
            double r = Math.Pow(rastbreite.Value, 2) / (8 * schnappHöhe.Value) + 0.5 * schnappHöhe.Value;
            if (schnappHöhe >= r)
            {
                info = string.Format("die Schnapphöhe muss kleiner dem Radius (R = {0:N3} mm) sein", r);
                return null;
            }
            // For width 4 and r 2.5, acos(0.8) is about 36.87°, giving an angle of about 53.13°.
            return 90 - Math.Acos(rastbreite.Value / 2 / r) * 180 / Math.PI;
        }
    }
}
