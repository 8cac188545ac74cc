/*
 * Stores the numeric results of one strength check and derives the verdict, the safety factor and
 * the display text from the maximum and allowed stresses. All three derived values are null until
 * both stresses are set, and ResetResults returns everything to that state before new results are
 * assigned.
 */
using System;

#region Namespaces
namespace VelvaTra.Tank.Domain
{
    public class ProjectResults
    {
        #region  Properties
        public double? AnwendungsTemperatur { get; set; }

        public bool? FestigkeitsNachweis 
        { 
            get
                {
                if (MaximaleSpannung == null || ZulässigeSpannung == null)
                    {
                    return null;
                    }
                // Passes when the maximum stress does not exceed the allowed stress, so equality
                // counts as a pass.
                return MaximaleSpannung <= ZulässigeSpannung;
                }
        } 
        
        public double? FestigkeitsNachweisSicherheitsFaktor 
        { 
            get
            {
                if(MaximaleSpannung == null ||  ZulässigeSpannung == null)
                {
                    return null;
                }

                // Allowed stress divided by maximum stress, for example 12 / 8 = 1.5; a maximum of
                // 0 yields infinity, or NaN if both are 0.
                return (double)( ZulässigeSpannung / MaximaleSpannung );
            }
        }

        public DateTime? LastCalculation { get; set; }

        public double? MaximalerWanddruck_NproMm2 { get; set; }

        public double? MaximaleSpannung { get; set; }

        public double? MindestWanddicke { get; set; }

        public double? OrdinateMaximalerSpannung { get; set; }

        public double? OrdinateMaximalerSpannungGewählteWanddicke { get; set; }

        public string TextFestigkeitsNachweis
        {
            get
            {
                if (MaximaleSpannung == null ||  ZulässigeSpannung == null )
                {
                    return null;
                }

                // N2 follows the current culture, so 8 and 12 print as 8.00 / 12.00 or 8,00 /
                // 12,00 depending on the decimal separator.
                return string.Format("{0:N2} / {1:N2}", MaximaleSpannung, ZulässigeSpannung);
            }
        }

        public double? ZulässigeSpannung { get; set; }
        #endregion  Properties

        #region  Methods
        /// <summary>
        /// Copies from the argument into this instance; the derived properties follow on their own
        /// because they are computed from the copied stresses.
        /// </summary>
        public void Clone(ProjectResults source)
        {
            ZulässigeSpannung = source.ZulässigeSpannung;
            MaximaleSpannung = source.MaximaleSpannung;
            LastCalculation = source.LastCalculation;
            MaximalerWanddruck_NproMm2 = source.MaximalerWanddruck_NproMm2;
            MindestWanddicke = source.MindestWanddicke;
            OrdinateMaximalerSpannung = source.OrdinateMaximalerSpannung;
            OrdinateMaximalerSpannungGewählteWanddicke = source.OrdinateMaximalerSpannungGewählteWanddicke;
            AnwendungsTemperatur = source.AnwendungsTemperatur;
        }

        /// <summary>
        /// anzuwenden bei jeder Bereitstellung des Viewmodel-Layers bzw UI für die tank-berechnung,
        /// danach die berechneten Ergebnisse zugewiesen werden
        /// </summary>
        public void ResetResults()
        {
			ZulässigeSpannung = null;
            MaximaleSpannung = null;
            LastCalculation = null;
            MaximalerWanddruck_NproMm2 = null;
            MindestWanddicke = null;
            OrdinateMaximalerSpannung = null;
            OrdinateMaximalerSpannungGewählteWanddicke = null;
            AnwendungsTemperatur = null;
        }
        #endregion  Methods
    }
}
#endregion Namespaces
