/*
 * Carries the Agente parsed from an "AgenteRemovido" socket message.
 */
using System;

namespace GalriTix.Eventos
{
    public class AgenteRemovido : EventArgs
    {
        public Objetos.Agente agente { get; set; }
       
    }
}
