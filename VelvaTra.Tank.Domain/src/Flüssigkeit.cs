/*
 * A liquid's name and optional density, both freely settable.
 */
namespace VelvaTra.Tank.Domain
{
    public class Flüssigkeit
    {
        public string Bezeichnung { get; set; }

        public double? Dichte { get; set; }
    }
}
