/*
 * Holds an extension, a queue and a reason for a pause request.
 */
namespace GalriTix.Objetos
{
    public class Pausa
    {
        public string ramal { get; set; }
        public string fila { get; set; }
        public string motivo { get; set; }
    }
}
