/*
 * Gives guide values for dry sliding friction of polymers against steel, and application factors
 * for conditions without active lubricants, all keyed by the enums in LogicDefinitions.
 * GetAnwendungsFaktor maps an application condition to a fixed factor.
 * GetOrientierungsWerte_ReibungsKoeffizientTrockengleitreibungPolymerStahl fills a from/to range
 * for a material group, with lower bounds for some groups when friction-reducing additives are
 * present. GetOrientierungsMittelWert_ReibungsKoeffizientTrockengleitreibungPolymerStahl calls it
 * and returns the midpoint. Missing or unmatched input leads to null results rather than an
 * exception.
 */
namespace Telvibex.Common.Logics
{
    public abstract class Verschleisskennwerte
    {
        protected Verschleisskennwerte()
        {
        }

        /// <summary>
        /// Dry friction or PTFE gives 1.0, moist or grease-contaminated surfaces give 0.3, and
        /// friction-reducing additives give 0.5. Null, or any enum value outside these three,
        /// returns null.
        /// </summary>
        public static double? GetAnwendungsFaktor(
            LogicDefinitions.ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe? typeOfAnwendungsBedingungFügenLösen)
        {
            if (typeOfAnwendungsBedingungFügenLösen.HasValue)
            {
                switch (typeOfAnwendungsBedingungFügenLösen.GetValueOrDefault())
                {
                    case LogicDefinitions.ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Trockengleitreibung_bzw_Werkstoff_PTFE:
                        return 1.0;
                    case LogicDefinitions.ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Feuchte_bzw_fettverunreinigte_Reibflächen:
                        return 0.3;
                    case LogicDefinitions.ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Reibkraftmindernde_Zusatzstoffe:
                        return 0.5;
                }
            }
            return null;
        }

        public static void GetOrientierungsMittelWert_ReibungsKoeffizientTrockengleitreibungPolymerStahl(
      bool mitReibkratftMinderndenZusatzStoffen,
      LogicDefinitions.EKunststoffeWerkstoffGruppe? wstGruppe,
      out double? mittelwert)
        {
            double? von;
            double? bis;
            // Delegates the lookup so that the midpoint always follows the same table as the
            // range.
            Verschleisskennwerte.GetOrientierungsWerte_ReibungsKoeffizientTrockengleitreibungPolymerStahl(mitReibkratftMinderndenZusatzStoffen, wstGruppe, out von, out bis);
            // Example: for partly crystalline TP with Shore D above 60, the midpoint is (0.2 +
            // 0.4) / 2 = 0.3 without additives and (0.1 + 0.2) / 2 = 0.15 with them. The result is
            // null when either bound is missing.
            mittelwert = !von.HasValue || !bis.HasValue ? new double?() : new double?((von.Value + bis.Value) / 2.0);
        }

        public static void GetOrientierungsWerte_ReibungsKoeffizientTrockengleitreibungPolymerStahl(
            bool mitReibkratftMinderndenZusatzStoffen,
            LogicDefinitions.EKunststoffeWerkstoffGruppe? wstGruppe,
            out double? von,
            out double? bis)
        {
            // Both outputs are set to null first, so an early return or an unmatched group still
            // leaves a defined result.
            von = new double?();
            bis = new double?();
            if (!wstGruppe.HasValue)
            {
                return;
            }

            if (wstGruppe.HasValue)
            {
                switch (wstGruppe.GetValueOrDefault())
                {
                    // With additives, this group, Duroplaste and amorphous TP with Shore D above
                    // 60 use the lower pair of bounds; without additives they use the higher pair.
                    case LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60:
                        von = mitReibkratftMinderndenZusatzStoffen ? new double?(0.1) : new double?(0.2);
                        bis = mitReibkratftMinderndenZusatzStoffen ? new double?(0.2) : new double?(0.4);
                        break;
                    // For PTFE and both Shore D up to 60 groups, the additive flag is ignored and
                    // one fixed range applies.
                    case LogicDefinitions.EKunststoffeWerkstoffGruppe.PTFE:
                        von = new double?(0.1);
                        bis = new double?(0.2);
                        break;
                    case LogicDefinitions.EKunststoffeWerkstoffGruppe.Duroplaste:
                        von = mitReibkratftMinderndenZusatzStoffen ? new double?(0.1) : new double?(0.2);
                        bis = mitReibkratftMinderndenZusatzStoffen ? new double?(0.2) : new double?(0.4);
                        break;
                    case LogicDefinitions.EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDGrößer60:
                        von = mitReibkratftMinderndenZusatzStoffen ? new double?(0.2) : new double?(0.4);
                        bis = mitReibkratftMinderndenZusatzStoffen ? new double?(0.3) : new double?(0.6);
                        break;
                    case LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDBis60:
                        von = new double?(0.4);
                        bis = new double?(0.6);
                        break;
                    case LogicDefinitions.EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDBis60:
                        von = new double?(0.6);
                        bis = new double?(0.8);
                        break;
                }
            }
        }
    }
}
