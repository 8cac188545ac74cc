// Stand-in for Telvibex.Datamodel.Common.ObjBase (maker's data model base class): key, record
// state and time stamps of every stored entity, the value type and state enums, and the parsing
// of stored values (German decimal comma).
using System;
using System.Globalization;

namespace Telvibex.Datamodel.Common
{
    public partial class ObjBase
    {
        public enum EnumState
        {
            UNCHANGED = 0,
            CREATED = 1,
            MODIFIED = 2,
            DELETED = 3
        }

        public enum ETypeOfValue
        {
            StringValue = 0,
            IntValue = 1,
            DoubleValue = 2,
            BooleanValue = 3
        }

        private static readonly CultureInfo _cultureInfoDe = new CultureInfo("de-DE");

        public long Id { get; set; }

        public DateTime? Created { get; set; }

        public DateTime? Updated { get; set; }

        /// <summary>
        /// Tracking state in memory; the mapping keeps it out of the tables.
        /// </summary>
        public EnumState EntityState { get; set; }

        /// <summary>
        /// Stored state of the record; the same state as EntityState.
        /// </summary>
        public EnumState State
        {
            get { return EntityState; }
            set { EntityState = value; }
        }

        /// <summary>
        /// Stored values are written with the German decimal comma ("7,85").
        /// </summary>
        public static double ConvertToDouble(string wert)
        {
            return Convert.ToDouble(wert, _cultureInfoDe);
        }
    }
}
