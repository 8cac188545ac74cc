/*
 * Wraps a material for binding: it exposes BruchOderStreckgrenzDehnung and the deformation type
 * with change notification and derives the E0 modulus used in calculations. Replacing the material
 * raises both exposed properties so that views re-read them from the new object.
 */
using System;
using VelvaTra.Tank.Domain;
using Telvibex.Common.Logics;

namespace VelvaTra.Tank.Ui.Shared.DomainItems
{
    public class DmiWerkstoff : BaseDmi
    {
        private WerkstoffBase _werkstoff;

        public DmiWerkstoff(WerkstoffBase werkstoff)
        {
            _werkstoff = werkstoff;
        }

        public double? BruchOderStreckgrenzDehnung
        {
            get => _werkstoff.BruchOderStreckgrenzDehnung;
            set
            {
                _werkstoff.BruchOderStreckgrenzDehnung = value;
                OnPropertyChanged(nameof(BruchOderStreckgrenzDehnung));
            }
        }

        public Deformationskennwerte.ETypeOfDeformationsTyp? TypeOfDeformationsTyp
        {
            get => _werkstoff.TypeOfDeformationsTyp;
            set
            {
                _werkstoff.TypeOfDeformationsTyp = value;
                OnPropertyChanged(nameof(TypeOfDeformationsTyp));
            }
        }

        public WerkstoffBase Werkstoff
        {
            get => _werkstoff;
            set
            {
                // Both dependent properties are raised only when SetField reports that the
                // material actually changed.
                if (SetField(ref _werkstoff, value))
                {
                    OnPropertyChanged(nameof(BruchOderStreckgrenzDehnung));
                    OnPropertyChanged(nameof(TypeOfDeformationsTyp));
                }
            }
        }

        /// <summary>
        /// Isotropic material returns E0Modul. Orthotropic material returns the geometric mean of
        /// E0ModulAxial and E0ModulUmfang, or null if either is missing. Any other type yields
        /// null.
        /// </summary>
        public double? GetE0ModulFürBerechnung()
        {
            var werkstoffIsotrop = _werkstoff as IsotroperWerkstoff;
            if (werkstoffIsotrop != null)
                return werkstoffIsotrop.E0Modul == null ? (double?)null : (double)((int)werkstoffIsotrop.E0Modul);

            var werkstoffOrtho = _werkstoff as OrthotroperWerkstoff;
            if (werkstoffOrtho != null)
                return werkstoffOrtho.E0ModulAxial == null || werkstoffOrtho.E0ModulUmfang == null ? (double?)null :
                    Math.Sqrt((double)werkstoffOrtho.E0ModulAxial * (double)werkstoffOrtho.E0ModulUmfang);

            return null;
        }
    }
}
