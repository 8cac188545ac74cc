/*
 * Holds the intermediate values of a gear pair calculation as nullable properties, covering items
 * from centre distance and pitch line speed to flank pressure, contact ratio factors and allowed
 * flank temperature. Every value starts as null. ResetMembers returns all of them to null, so one
 * instance can be reused for a new calculation run.
 */
namespace Telvibex.Standard.VelvaTra
{
    public class InterimResults
    {
        public double? Achsabstand { get; set; }

        public double? Blitzfaktor { get; set; }

        public double? DaempfungsFaktor { get; set; }

        public double? Daempfungsverluste { get; set; }

        public double? ElastizitaetsFaktorFlankenpressung { get; set; }

        public double? KruemmungsRadiusRad { get; set; }

        public double? KruemmungsRadiusRitzel { get; set; }

        /// <summary>
        /// This count and BestimmendeLastwechselzahl are the only values held as long? rather than
        /// double?.
        /// </summary>
        public long? LastwechselZahlRad { get; set; }

        public double? LaufzeitFaktor { get; set; }

        public double? MindestZahnbreite { get; set; }

        public double? QuerkontrationszahlRad { get; set; }

        public double? QuerkontrationszahlRitzel { get; set; }

        public double? Reibungsverluste { get; set; }

        public double? SchraegenFaktorFlankenpressung { get; set; }

        public double? SprungUeberdeckung { get; set; }

        public double? StirnEingriffsWinkel { get; set; }

        public double? TeilkreisGeschwindigkeit { get; set; }

        public double? UeberdeckungsFaktorZahnflankenPressung { get; set; }

        public double? UeberDeckungsFaktorZahnflankenTemperatur { get; set; }

        public double? UeberdeckungsFaktorZahnfussSpannung { get; set; }

        public double? WaermeUebergangsWiderstandGehaeuse { get; set; }

        public double? ZaehneZahlVerhaeltnis { get; set; }

        public double? ZahnflankenPressung { get; set; }

        public double? SchmierstoffEinflussFaktor { get; set; }

        public double? ZulaessigeZahnflankenTemperatur { get; set; }

        public long? BestimmendeLastwechselzahl { get; set; }

        /// <summary>
        /// Sets every property of the class back to null. A property added to the class must also
        /// be added here, or it will carry its old value into the next run.
        /// </summary>
        public void ResetMembers()
        {
            Achsabstand = null;
            BestimmendeLastwechselzahl = null;
            Blitzfaktor = null;
            DaempfungsFaktor = null;
            Daempfungsverluste = null;
            ElastizitaetsFaktorFlankenpressung = null;
            KruemmungsRadiusRad = null;
            KruemmungsRadiusRitzel = null;
            LastwechselZahlRad = null;
            LaufzeitFaktor = null;
            MindestZahnbreite = null;
            QuerkontrationszahlRad = null;
            QuerkontrationszahlRitzel = null;
            Reibungsverluste = null;
            SchmierstoffEinflussFaktor = null;
            SchraegenFaktorFlankenpressung = null;
            SprungUeberdeckung = null;
            StirnEingriffsWinkel = null;
            TeilkreisGeschwindigkeit = null;
            UeberDeckungsFaktorZahnflankenTemperatur = null;
            UeberdeckungsFaktorZahnflankenPressung = null;
            UeberdeckungsFaktorZahnfussSpannung = null;
            WaermeUebergangsWiderstandGehaeuse = null;
            ZaehneZahlVerhaeltnis = null;
            ZahnflankenPressung = null;
            ZulaessigeZahnflankenTemperatur = null;
        }
    }
}
