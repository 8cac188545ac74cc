/*
 * Pairs a project with a list of results for passing between layers; both properties start as null
 * until the caller sets them.
 */
using VelvaTra.Shared.Common;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.DataExchange
{
    /// <summary>
    /// Datentransferklasse SnapProject2Results
    /// </summary>
    public class Dex_Project2Results
    {
        /// <summary>
        /// Ergebnislisten mit einzelnen Results.
        /// </summary>
        public List<Result> Results { get; set; }
        public SnapProject SnapProject { get; set; }

        #region ctors
        public Dex_Project2Results()
        { }
        #endregion ctors
    }
}
