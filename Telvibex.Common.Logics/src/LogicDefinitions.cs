/*
 * Defines the enum keys for application conditions and plastic material groups;
 * Verschleisskennwerte maps each member to an application factor or a friction coefficient range.
 */
namespace Telvibex.Common.Logics
{
    public abstract class LogicDefinitions
    {
        protected LogicDefinitions()
        {
        }

        /// <summary>
        /// The member values are 10, 20 and 30, so casting a plain integer from 1 to 3 matches none
        /// of them.
        /// </summary>
        public enum ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe
        {
            Trockengleitreibung_bzw_Werkstoff_PTFE = 10,
            Feuchte_bzw_fettverunreinigte_Reibflächen = 20,
            Reibkraftmindernde_Zusatzstoffe = 30,
        }

        public enum EKunststoffeWerkstoffGruppe
        {
            TeilkristallineTP_Und_TPE_ShoreDGrößer60 = 1,
            PTFE = 2,
            Duroplaste = 3,
            AmorpheTP_Und_TPE_ShoreDGrößer60 = 4,
            TeilkristallineTP_Und_TPE_ShoreDBis60 = 5,
            AmorpheTP_Und_TPE_ShoreDBis60 = 6,
        }
    }
}
