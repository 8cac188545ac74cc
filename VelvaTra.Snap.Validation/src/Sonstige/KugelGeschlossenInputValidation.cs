/*
 * Validates a closed ball spring in three steps: geometry, then other data, then whether assembly
 * and release forces can be calculated for its values. The first problem is raised through
 * OnInvalidInfo and returned. As with the slotted cylinder, no snap element is passed to the base
 * and the base checks are skipped. SetInputsValueTemporär sets properties only on the ball.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.FederElement;

namespace VelvaTra.Snap.Validation.Sonstige
{
    public class KugelGeschlossenInputValidation : BaseFederElementInputValidation
    {

        private KugelGeschlossen _kugelGeschlossen;


        public KugelGeschlossenInputValidation(KugelGeschlossen kugelGeschlossen) : base(null)
        {
            _kugelGeschlossen = kugelGeschlossen;
        }
        public override void SetInputsValueTemporär(string nameOf, object value)
        {
            Property.SetPropertyValue(_kugelGeschlossen, nameOf, value);
        }

        public override string InputsValidation()
        {

            string resultatNachricht = _kugelGeschlossen.ValidateGeometrieData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            resultatNachricht = _kugelGeschlossen.ValidateOtherData();
            if (!string.IsNullOrWhiteSpace(resultatNachricht))
            {
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }

            // Prüfung auf Grenzbereich der Graphen der Ergänzungsnorm

            var imGeltungsbereich = _kugelGeschlossen?.ImGeltungsBereichDerFügeUndLösekraftBerechnung(out double? _);
            // Only an explicit false fails this check; the out value the method yields is
            // discarded.
            if (imGeltungsbereich == false)
            {
                resultatNachricht = Definitions.INFO_AUSSERHALB_FÜGE_LÖSEKRAFT_BERECHNUNG;
                OnInvalidInfo?.Invoke(resultatNachricht);
                return resultatNachricht;
            }
            // All checks passed; the handler receives the null or blank result from
            // ValidateOtherData.
            OnInvalidInfo?.Invoke(resultatNachricht);
            return resultatNachricht;
        }
    }
}
