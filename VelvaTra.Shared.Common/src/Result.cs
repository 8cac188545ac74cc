/*
 * Models one named calculation value: its kind, unit, value type, a from–to range and info text.
 * Static helpers look up results by name and map orientation-value names to the material property
 * they depend on.
 */
using VelvaTra.Language.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvaTra.Shared.Common
{
    public class Result
    {
        private object _valueVon;

        public enum ETypeOfResult
        {
            Ergebnis = 0,
            ZwischenErgebnis = 10,
            Warning = 100,
            Error = -1
        }


        public Result.ETypeOfResult TypeOfResult
        {
            get;
            set;
        }

        public Type TypeOfValue
        {
            get;
            set;
        }


        public string Unit
        {
            get;
            set;
        }


        public object ValueBis
        {
            get;
            set;
        }


        public string Info
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }



        public object ValueVon
        {
            get { return _valueVon; }
            set { _valueVon = value; }
        }


        /// <summary>
        /// Returns the localized label of the material property that the named orientation value
        /// depends on, or null for any other name.
        /// </summary>
        public static string GetAbhaengigkeitsInfoOrientierungswerte(string nameOfOrientierungsWert)
        {
            switch (nameOfOrientierungsWert)
            {
                case Definitions.ORIENTIERUNG_Querkontraktionszahl:
                    return Resources.E_Modul;
                case Definitions.ORIENTIERUNG_Querkontraktionszahl_Umfang:
                    return Resources.E0_Modul__Umfangsrichtung_;

            }
            return null;
        }


        public static TReturn GetValue<TReturn>(List<Result> results,string nameOfResult)
        {
            // Throws if two results share the name. A missing name yields null, which fails when
            // TReturn is a value type. The unboxing cast needs the exact stored type.
            return (TReturn)results.SingleOrDefault(m => m.Name  == nameOfResult)?.ValueVon;
        }
    }
}
