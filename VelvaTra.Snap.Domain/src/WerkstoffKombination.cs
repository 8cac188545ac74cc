/*
 * Holds the two materials of a joint and classifies the pair. Whether both slots hold the same
 * object matters, because GetTypeOfWerkstoffKombination tests them with == before anything else.
 * CheckAndUpdateWerkstoffReferences and SnapProject.Clone make both slots share one instance when
 * the materials are meant to be the same. Lookups and replacements go by the Werkstoffbezeichnung
 * text, with slot 1 checked before slot 2.
 */
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;

namespace VelvaTra.Snap.Domain
{
    public class WerkstoffKombination
    {
        private WerkstoffBase? _werkstoff1AsKunststoff;
        private WerkstoffBase? _werkstoff2;

        #region properties

        public WerkstoffBase? Werkstoff1AsKunststoff
        {
            get => _werkstoff1AsKunststoff;
            set => _werkstoff1AsKunststoff = value;
        }

        public WerkstoffBase? Werkstoff2
        {
            get => _werkstoff2;
            set => _werkstoff2 = value;
        }

        #endregion

        #region methods

        /// <summary>
        /// When both slots are set and their names compare equal, slot 2 is replaced by slot 1's
        /// instance. The comparison is an ordinal, case-sensitive string ==, and two null names
        /// also count as equal. The old slot-2 object is dropped, and later edits through either
        /// slot affect both. A second call changes nothing further.
        /// </summary>
        public void CheckAndUpdateWerkstoffReferences()
        {
            if (_werkstoff1AsKunststoff?.Werkstoffbezeichnung ==
                _werkstoff2?.Werkstoffbezeichnung &&
                _werkstoff1AsKunststoff != null && _werkstoff2 != null)
                _werkstoff2 = _werkstoff1AsKunststoff;
        }

        /// <summary>
        /// The == test runs first, so one object held in both slots yields GleicheKunststoffe even
        /// if it is a MetallWerkstoff. Example: slot 2 holding a MetallWerkstoff that is not slot
        /// 1's object gives KunststoffMetall.
        /// </summary>
        public Definitions.ETypeOfWerkstoffKombination? GetTypeOfWerkstoffKombination()
        {
            if (_werkstoff1AsKunststoff == null || _werkstoff2 == null) return null;

            if (_werkstoff1AsKunststoff == _werkstoff2)
                return Definitions.ETypeOfWerkstoffKombination.GleicheKunststoffe;

            if (_werkstoff1AsKunststoff != _werkstoff2 &&
                _werkstoff2 is not MetallWerkstoff)
                return Definitions.ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe;

            if (_werkstoff2 is MetallWerkstoff)
                return Definitions.ETypeOfWerkstoffKombination.KunststoffMetall;

            return null;
        }

        /// <summary>
        /// When both slots carry the name, slot 1 is returned. Null means neither slot matches.
        /// </summary>
        public WerkstoffBase? GetWerkstofReferencefByName(string werkstoffbezeichnung)
        {
            if (_werkstoff1AsKunststoff != null &&
                _werkstoff1AsKunststoff.Werkstoffbezeichnung == werkstoffbezeichnung)
                return _werkstoff1AsKunststoff;
            if (_werkstoff2 != null && _werkstoff2.Werkstoffbezeichnung == werkstoffbezeichnung)
                return _werkstoff2;
            return null;
        }

        /// <summary>
        /// A new IsotroperKunststoff is created only when slot 1 is empty. An existing object of
        /// any type is kept and only renamed. If both slots share it, slot 2 is renamed as well.
        /// </summary>
        public void UpdateDataItem1AsKunststoff(string bezeichnung)
        {
            if (_werkstoff1AsKunststoff == null)
                _werkstoff1AsKunststoff = new IsotroperKunststoff();

            _werkstoff1AsKunststoff.Werkstoffbezeichnung = bezeichnung;
        }

        /// <summary>
        /// The combination type only matters when slot 2 is empty: KunststoffMetall creates a
        /// MetallWerkstoff, and anything else, including null, creates an IsotroperKunststoff. An
        /// existing object is kept and renamed whatever type is passed.
        /// </summary>
        public void UpdateDataItem2(
            Definitions.ETypeOfWerkstoffKombination? typeOfWerkstoffKombination,
            string bezeichnung)
        {
            if (_werkstoff2 == null)
            {
                if (typeOfWerkstoffKombination ==
                    Definitions.ETypeOfWerkstoffKombination.KunststoffMetall)
                    _werkstoff2 = new MetallWerkstoff();
                else _werkstoff2 = new IsotroperKunststoff();
            }

            _werkstoff2.Werkstoffbezeichnung = bezeichnung;
        }

        /// <summary>
        /// Each slot is checked on its own. If both carry the name, as a shared instance does, both
        /// receive the updated object and remain shared.
        /// </summary>
        public void UpdateWerkstoffInstanceMemberByName(string werkstoffbezeichnung,
            WerkstoffBase updatedWerkstoff)
        {
            if (_werkstoff1AsKunststoff != null &&
                _werkstoff1AsKunststoff.Werkstoffbezeichnung == werkstoffbezeichnung)
                _werkstoff1AsKunststoff = updatedWerkstoff;
            if (_werkstoff2 != null && _werkstoff2.Werkstoffbezeichnung == werkstoffbezeichnung)
                _werkstoff2 = updatedWerkstoff;
        }

        /// <summary>
        /// Returns true only when both slots exist and both names are non-blank.
        /// </summary>
        public bool WerkstoffbezeichnungenSindVorhanden()
        {
            if (string.IsNullOrWhiteSpace(_werkstoff1AsKunststoff?.Werkstoffbezeichnung) ==
                false)
                return !string.IsNullOrWhiteSpace(_werkstoff2?.Werkstoffbezeichnung);
            return false;
        }

        #endregion
    }
}
