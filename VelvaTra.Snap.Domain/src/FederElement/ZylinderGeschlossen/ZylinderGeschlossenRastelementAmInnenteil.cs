/*
 * Models a closed cylindrical snap joint whose snap element sits on the inner part. Its widest
 * diameter is the inner part's AussenDurchmesser plus twice SchnappHöhe. Validation runs the
 * inherited checks first, then requires that widest diameter to exceed the outer part's
 * InnenDurchmesser. Maximum strain is handed to the inherited IterationMaxDehnung.
 */
namespace VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen
{ 
    public class ZylinderGeschlossenRastelementAmInnenteil : ZylinderGeschlossen
    {
        public ZylinderGeschlossenRastelementAmInnenteil() : base(Definitions.ETypeOfSnapGroup.ZylinderSchnappVerbindung)
        { }

        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;
            return base.GeometrieInputsAreValid(out info);
        }


        public override double? GetHinterschnitt()
        {
            // Example: AussenDurchmesser 20 and SchnappHöhe 0.5 give 21, so the undercut is 21 −
            // 20 = 1, again 2 × SchnappHöhe.
            var maximalDurchmesser = InnenTeil.AussenDurchmesser + 2 * SchnappHöhe;

            if (!maximalDurchmesser.HasValue || InnenTeil?.AussenDurchmesser == null) return null;

            return maximalDurchmesser.Value - InnenTeil?.AussenDurchmesser.Value;

        }

        public override double? GetMaxDehnungProzent(int? e0ModulForIteration, bool haveToCalculateItFürInnenteil, out string info)
        {
            info = null;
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


            var passung = InnenTeil.AussenDurchmesser + 2 * SchnappHöhe;

            // Example: 20 + 2 × 0.5 = 21 passes against an outer InnenDurchmesser of 20.5 but
            // fails at 21. A null on either side skips the error.
            if (passung <= AussenTeil.InnenDurchmesser)
                errorInfo = Language.Properties.Resources
                    .Der_Innen_Durchm_des_Außenteils_muss_kleiner_dem_Maximal_Durchm_des_Innenteils_sein_;
            return errorInfo;
        }

    }
}
