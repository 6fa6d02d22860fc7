using System.Collections.Generic;

namespace GalriTix.Objetos
{
    /// <summary>
    /// One queue's counters plus its agent and call lists, as delivered inside a FilasStatus
    /// message.
    /// </summary>
    public class Fila
    {
        public string nome { get; set; }
        public int aguardando { get; set; }
        public int atendidas { get; set; }
        public int abandonadas { get; set; }
        public int efetuadas { get; set; }
        public int tme { get; set; }
        public int tma { get; set; }
        public int tmab { get; set; }
        public int total_espera { get; set; }
        public int total_falando { get; set; }
        public int total_abandono { get; set; }

        public List<Agente> agentes { get; set; } = new List<Agente>();
        public List<Ligacao> ligacoes { get; set; } = new List<Ligacao>();

        /// <summary>
        /// agentes starts empty; a null list from the JSON or the caller makes Add throw.
        /// </summary>
        public void AddAgente(Agente agente)
        {
            agentes.Add(agente);
        }

        /// <summary>
        /// Same rule as AddAgente, for ligacoes.
        /// </summary>
        public void AddLigacao(Ligacao ligacao)
        {
            ligacoes.Add(ligacao);
        }
    }
}
