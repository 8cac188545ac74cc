/*
 * Holds tolerance entries and moulding materials with processing shrinkage values in one
 * container, which also carries the version and save time. Both lists start empty, so a new
 * instance serializes them as empty arrays.
 */
using System.Collections.Generic;
using Telvibex.Datamodel.Plastics;
using Telvibex.Datamodel.PolTolerances;
using Newtonsoft.Json;

namespace Telvibex.DataContainer
{
    public class DataContainerPolTolerances : DataContainer
    {
        private List<Tolerance> _toleranzen = new List<Tolerance>();
        private List<FormStoff> _formstoffeMitVerarbSchwindungsWerten = new List<FormStoff>();

        public List<Tolerance> Toleranzen
        {
            get { return _toleranzen; }
            // Assigning null here replaces the empty default list.
            set { _toleranzen = value; }
        }

        public List<FormStoff> FormstoffeMitVerarbSchwindungsWerten
        {
            get { return _formstoffeMitVerarbSchwindungsWerten; }
            set { _formstoffeMitVerarbSchwindungsWerten = value; }
        }
    }
}
