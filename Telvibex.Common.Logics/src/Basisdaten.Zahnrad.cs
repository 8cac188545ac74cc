/*
 * Basic data of plastic gear materials: guide values of the heat penetration coefficient per
 * material group. Groups that have rows in ThermischeKennwerte' guide table take the mean of
 * their rows; groups without rows take the coefficient sqrt(ρ · λ · c) of typical property values,
 * in the same unit (kW·s^0.5/(m²·K)).
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvibex.Common.Logics
{
    public abstract class BasisdatenZahnrad
    {
        protected BasisdatenZahnrad()
        {
        }

        /// <summary>
        /// Partly crystalline thermoplastics and TPE above Shore D 60 take the mean of the
        /// partly crystalline rows (PA, PBT/PET/PP, POM, PEEK, PVDF, PE): 5.0 / 7 ≈ 0.714;
        /// PTFE 0.9, thermosets 0.8. Amorphous thermoplastics (PC, ABS, PS, PMMA: 1150 kg/m³,
        /// 0.19 W/(m·K), 1300 J/(kg·K)) give ≈ 0.53, soft TPE up to Shore D 60 (1150 kg/m³,
        /// 0.2 W/(m·K), 1800 J/(kg·K)) ≈ 0.64. Null without a group.
        /// </summary>
        public static double? GetWaermeEindringZahl(LogicDefinitions.EKunststoffeWerkstoffGruppe? wstGruppe)
        {
            List<string> zeilen;
            switch (wstGruppe)
            {
                case LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60:
                    zeilen = ThermischeKennwerte.OrientierungsWerteWaermeeindringzahl.Keys
                        .Where(k => k != "PTFE" && !k.StartsWith("HGW")).ToList();
                    break;
                case LogicDefinitions.EKunststoffeWerkstoffGruppe.PTFE:
                    zeilen = ThermischeKennwerte.OrientierungsWerteWaermeeindringzahl.Keys.Where(k => k == "PTFE").ToList();
                    break;
                case LogicDefinitions.EKunststoffeWerkstoffGruppe.Duroplaste:
                    zeilen = ThermischeKennwerte.OrientierungsWerteWaermeeindringzahl.Keys.Where(k => k.StartsWith("HGW")).ToList();
                    break;
                case LogicDefinitions.EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDGrößer60:
                    return ThermischeKennwerte.CalcWaermeeindringZahl(1150.0, 0.19, 1300.0) / 1000.0;
                case LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDBis60:
                case LogicDefinitions.EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDBis60:
                    return ThermischeKennwerte.CalcWaermeeindringZahl(1150.0, 0.2, 1800.0) / 1000.0;
                default:
                    return null;
            }
            return zeilen.Average(k => ThermischeKennwerte.OrientierungsWerteWaermeeindringzahl[k]);
        }
    }
}
