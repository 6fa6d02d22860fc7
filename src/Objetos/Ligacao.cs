/*
 * Describes one call within a queue, with its start time and integer durations.
 */
using System;

namespace GalriTix.Objetos
{
    public class Ligacao
    {
        public string uniqueid { get; set; }
        public DateTime data_hora { get; set; }
        public int falando { get; set; }
        public int espera { get; set; }
    }
}
