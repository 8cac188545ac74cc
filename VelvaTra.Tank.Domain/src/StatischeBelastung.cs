/*
 * Keeps the ordered list of static load records for a tank and derives summary values from it.
 * Temperature and total service time are computed from the records' durations only, so start times
 * play no part in them. Helpers seed a first record, overwrite the first record's temperature or
 * every record's fill height, and hand the same live list to callers.
 */
using System.Collections.Generic;
using System.Linq;
using VelvaTra.Tank.Domain.BelastungData;


#region Namespaces

namespace VelvaTra.Tank.Domain
{
    public class StatischeBelastung
    {

        #region  Fields
        // The property type forces the serializer to use list instead of a collection, which cannot be set
        // and may not be added to by the serializer !
        private List<StatBelastungData> _belastungsDaten = new List<StatBelastungData>();

        #endregion  Fields

        #region  Properties
        /// <summary>
        /// Outside the class, only Json.NET can replace the list, through the shared private-setter
        /// resolver.
        /// </summary>
        public List<StatBelastungData> BelastungsDaten
        {
            get { return _belastungsDaten; }
            private set { _belastungsDaten = value; }
        }

        #endregion  Properties

        #region  Methods

        public void AddBelastungsData(StatBelastungData data)
        {
            _belastungsDaten.Add(data);
        }

        public void AddRangeBelastungsData(List<StatBelastungData> list)
        {
            _belastungsDaten.AddRange(list);
        }

        public void ClearBelastungsDaten()
        {
            _belastungsDaten.Clear();
        }

        /// <summary>
        /// return anwendungs- bzw. flüssigkeitstemperatur
        /// </summary>
        /// <returns></returns>
        public double? GetAnwendungsBzwFlüssigkeitTemperatur()
        {
            if (!BelastungsDaten.Any())
            {
                return null;
            }

            // Duration-weighted mean: 20 degrees for 100 h and 40 degrees for 300 h give (2000 +
            // 12000) / 400 = 35; if every duration is zero, the division yields NaN.
            double sumTempMulDuration = BelastungsDaten.Select(m => m.Temperatur * m.DurationAsHour).ToList().Sum();
            double sumDuration = BelastungsDaten.Sum(m => m.DurationAsHour);

            return sumTempMulDuration / sumDuration;
        }

        /// <summary>
        /// return absolute anwendungszeit in Stunden zB 20000
        /// </summary>
        /// <returns></returns>
        public int? GetAnwendungszeit()
        {
            // The int cast truncates fractional hours, so 100.5 + 99.7 gives 200; an empty list
            // gives 0, not null.
            return (int)BelastungsDaten.Sum(m => m.DurationAsHour);
        }

        /// <summary>
        /// Returns the live list, so changes the caller makes show up here.
        /// </summary>
        public List<StatBelastungData> GetBelastungsDaten()
        {
            return _belastungsDaten;
        }

        public int GetCountOfBelastungsDaten()
        {
            return _belastungsDaten.Count;
        }

        /// <summary>
        /// liefert immer das erste Element in der collection oder null wenn leer
        /// </summary>
        /// <returns></returns>
        public StatBelastungData GetFirstBelastungsData()
        {
            return _belastungsDaten.FirstOrDefault();
        }

        /// <summary>
        /// Überschreibt die Temperatur im ersten Belastungsdatensatz mit dem Übergabewert.
        /// </summary>
        /// <param name="konstanteFlüssigkeitsTemperatur"></param>
        public void SetKonstanteFlüssigkeitTemperatur(double? konstanteFlüssigkeitsTemperatur)
        {
            if (konstanteFlüssigkeitsTemperatur == null)
            {
                return;
            }
            // Requires at least one record, because the first record is dereferenced without a
            // check.
            GetFirstBelastungsData().Temperatur = konstanteFlüssigkeitsTemperatur.Value;
        }

        /// <summary>
        /// Überschreibt den Füllhöhenwert in jedem einzelnen Belastungsdatensatz mit dem Übergabewert
        /// </summary>
        /// <param name="value"></param>
        public bool UpdateAlleFüllhöhen(int? value)
        {
            if (!_belastungsDaten.Any())
            {
                return false;
            }

            // A null value is also written to every record.
            _belastungsDaten.ForEach(d => d.Füllhöhe = value);
            return true;
        }

        /// <summary>
        /// Appends rather than replaces, so on a non-empty list it adds another record, also with
        /// Id 1; the start at hour 0, the 100 hours and the 23 degrees are fixed defaults.
        /// </summary>
        public void CreateFirstBelastungsDaten(int? value)
        {
            StatBelastungData myData = new StatBelastungData
            {
                StartAtAsHour = 0,
                DurationAsHour = 100,
                Füllhöhe = value,
                Temperatur = 23,
                Id = 1
            };
            AddBelastungsData(myData);
        }

        #endregion  Methods
    }

}

#endregion Namespaces
