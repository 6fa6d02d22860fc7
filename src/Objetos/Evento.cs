/*
 * Parses only the Event name, so WellaliaOnline can choose the full type to deserialize.
 */
namespace GalriTix.Objetos
{
    public class Evento
    {
        /// <summary>
        /// Newtonsoft matches JSON keys without regard to case, so a lowercase "event" key fills
        /// this property.
        /// </summary>
        public string Event { get; set; }
    }
}
