/*
 * Represents a size range as text, and Tolerance.IsInMaszBereich parses this designation to find
 * the range's bounds.
 */
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.PolTolerances
{
    public class MaszBereich : ObjBase
    {
        #region Private Variablen

        private string _designation;
        #endregion

        #region Public Eigenschaften

        public string Designation { get => _designation; set => _designation = value; }
        #endregion
    }
}
