/*
 * One static load interval: start and duration in hours, fill height, temperature and an id. Each
 * setter stores through BaseData.SetField, so PropertyChanged fires only when a value actually
 * changes.
 */
using System.Runtime.CompilerServices;


#region Namespaces

namespace VelvaTra.Tank.Domain.BelastungData
{
    public class StatBelastungData : BaseData
    {

        #region  Fields

        private double _durationAsHour;

        private int? _füllhöhe;

        private double _startAtAsHour;

        private double _temperatur;

        private long _id;

        #endregion  Fields

        #region  Properties
        /// <summary>
        /// StatischeBelastung uses this as the weight of its mean temperature and sums it for the
        /// service time.
        /// </summary>
        public double DurationAsHour
        {
            get { return _durationAsHour; }
            set { SetField(ref _durationAsHour, value); }

        }

        public int? Füllhöhe
        {
            get { return _füllhöhe; }
            set { SetField(ref _füllhöhe, value); }

        }

        public double StartAtAsHour
        {
            get { return _startAtAsHour; }
            set { SetField(ref _startAtAsHour, value); }
        }

        public double Temperatur
        {
            get { return _temperatur; }
            set { SetField(ref _temperatur, value); }
        }

        /// <summary>
        /// Not unique by construction, since CreateFirstBelastungsDaten always assigns 1.
        /// </summary>
        public long Id
        {
            get { return _id; }
            set { SetField(ref _id, value); }
        }

        #endregion  Properties
    }
}

#endregion Namespaces
