/*
 * Models a closed cylindrical snap joint whose snap element sits on the outer part. Its narrowest
 * diameter is the outer part's InnenDurchmesser minus twice SchnappHöhe. Validation runs the
 * inherited checks first, then requires that narrowest diameter to stay below the inner part's
 * AussenDurchmesser. Maximum strain is handed to the inherited IterationMaxDehnung.
 */
namespace VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen
{
    public class ZylinderGeschlossenRastelementAmAussenteil : ZylinderGeschlossen
    {
        public ZylinderGeschlossenRastelementAmAussenteil() : base(Definitions.ETypeOfSnapGroup.ZylinderSchnappVerbindung)
        { }

        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;
            return base.GeometrieInputsAreValid(out info);
        }


        public override double? GetHinterschnitt()
        {
            // Example: InnenDurchmesser 20 and SchnappHöhe 0.5 give 19, so the undercut returned
            // is 20 − 19 = 1. It is always 2 × SchnappHöhe when both inputs exist.
            var minimalDurchmesser = AussenTeil.InnenDurchmesser - 2 * SchnappHöhe;

            if (!minimalDurchmesser.HasValue || AussenTeil?.InnenDurchmesser == null) return null;

            return AussenTeil?.InnenDurchmesser.Value - minimalDurchmesser.Value;
        }
        public override double? GetMaxDehnungProzent(int? e0ModulForIteration, bool haveToCalculateItFürInnenteil, out string info)
        {
            info = null;
            // Without an E0 modulus no calculation is attempted: info carries the message and the
            // result is null.
            if (e0ModulForIteration.HasValue)
                return IterationMaxDehnung(e0ModulForIteration.Value, haveToCalculateItFürInnenteil, e0ModulForIteration);

            info = Language.Properties.Resources.aktuell_keine_Berechnung_der_max__Dehnung_möglich + "!"; // Not for plastics at the moment
            return null;
        }

        public override string ValidateGeometrieData()
        {
            var errorInfo = base.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(errorInfo))
                return errorInfo;


            var passung = AussenTeil.InnenDurchmesser - 2 * SchnappHöhe;
            // If either side is null, the lifted comparison is false and no error is set.
            if (passung >= InnenTeil.AussenDurchmesser)
                errorInfo = Language.Properties.Resources
                    .Der_AußenDurchm_des_Innenteils_muss_größer_dem_MinimalDurchm_des_Außenteils_sein_;
            return errorInfo;
        }

    }
}
