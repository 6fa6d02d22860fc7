/*
 * Describes one queue agent as it arrives in JSON inside the agent events and within Fila. It
 * holds identity, current status, pause data and per-agent call counters. Nothing here computes or
 * checks these values; they hold whatever the server sends.
 */
using System;
using System.Collections.Generic;

namespace GalriTix.Objetos
{
    public class Agente
    {
        /// <summary>
        /// Status codes for comparison with status. The sequence skips 3 and 9. Nothing in this
        /// class forces status to be one of them.
        /// </summary>
        public static int DESCONHECIDO = 0;
        public static int DISPONIVEL = 1;
        public static int OCUPADO = 2;
        public static int INVALIDO = 4;
        public static int INDISPONIVEL = 5;
        public static int TOCANDO = 6;
        public static int DISCANDO = 7;
        public static int AGUARDANDO = 8;
        public static int EM_PAUSA = 10;

        public string nome { get; set; }
        public string ramal { get; set; }
        public int status { get; set; }
        public string statusnome { get; set; }
        public DateTime datastatus { get; set; }
        public int pausa { get; set; }
        public string fila { get; set; }
        public int ligacoes_recebidas { get; set; }
        public int ligacoes_efetuadas { get; set; }
        public int ligacoes_naoatendidas { get; set; }
        /// <summary>
        /// Unlike the lists in Fila, this one has no initializer, so it stays null unless the JSON
        /// supplies it.
        /// </summary>
        public List<Ligacao> ligacoes_ativas { get; set; }
        public int ligacoes { get; set; }
        public int finalizou { get; set; }
        public int finalizada { get; set; }
        public int naoatendeu { get; set; }
        public int efetuada { get; set; }
        public int efetuada_naocompletou { get; set; }
        public int efetuada_agente_finalizou { get; set; }
        public int efetuada_cliente_finalizou { get; set; }
        public string motivo { get; set; }
    }
}
