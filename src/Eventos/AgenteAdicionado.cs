/*
 * Carries the Agente parsed from an "AgenteAdicionado" socket message.
 */
using System;

namespace GalriTix.Eventos
{
    public class AgenteAdicionado : EventArgs
    {
        public Objetos.Agente agente { get; set; }
    }
}
