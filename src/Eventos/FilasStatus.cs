using System;
using System.Collections.Generic;

namespace GalriTix.Eventos
{
    /// <summary>
    /// Holds the queue list parsed from a "FilasStatus" message.
    /// </summary>
    public class FilasStatus : EventArgs
    {
        public List<Objetos.Fila> Filas { get; set; }
    }
}
