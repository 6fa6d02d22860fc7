using System.Collections.Generic;

namespace GalriTix.Acoes
{
    /// <summary>
    /// Base of every command; action names the operation and actionid lets a reply be matched to
    /// its request.
    /// </summary>
    public class Acao
    {
        /// <summary>
        /// Set by each subclass constructor, so a subclass needs no caller to fill it.
        /// </summary>
        public string action;
        public string actionid;
    }

    public class Desliga : Acao
    {
        public string canal { get; set; }
        public Desliga()
        {
            action = "Desliga";
        }
    }

    public class Disca : Acao
    {
        public string origem { get; set; }
        public string destino { get; set; }
        public string contexto { get; set; }
        public int timeout { get; set; }
        public Disca()
        {
            action = "Disca";
        }
    }

    /// <summary>
    /// Same shape as QueueAdd but names several queues in one message, under the same "QueueAdd"
    /// action.
    /// </summary>
    public class QueueAddMultiple : Acao
    {
        public List<string> queue { get; set; }	// nome da fila a ser adicionado o membro
        public string location { get; set; }           // localização do membro na forma padronizada pelo Asterisk
        public string membername { get; set; }	       // nome do iterno caso se deseje diferente da Location.
        public bool paused { get; set; }           // entrará como pausado ?
        public QueueAddMultiple()
        {
            // Deliberately shares the single-queue action name; only the list-typed queue field
            // tells the two apart.
            action = "QueueAdd";
        }
    }

    public class QueueAdd : Acao
    {
        public string queue { get; set; }	    // nome da fila a ser adicionado o membro
        public string location { get; set; }           // localização do membro na forma padronizada pelo Asterisk
        public string membername { get; set; }	// nome do iterno caso se deseje diferente da Location.
        public bool paused{ get; set; }           // entrará como pausado ?
        public QueueAdd()
        {
            action = "QueueAdd";
        }
    }

    public class QueuePause : Acao
    {
        public string location { get; set; }           // localização do membro na forma padronizada pelo Asterisk
        public string queue { get; set; }              // nome da fila a ser adicionado o membro
        public string reason { get; set; }             // Razão pela qual o membro pausou
        public QueuePause()
        {
            action = "QueuePause";
        }
    }

    /// <summary>
    /// Like QueueAddMultiple, sends a queue list under the single-queue "QueueRemove" action.
    /// </summary>
    public class QueueRemoveMultiple : Acao
    {
        public List<string> queue { get; set; }	// nome da fila a ser removido o membro
        public string location { get; set; }           // localização do membro na forma padronizada pelo Asterisk
        public string membername { get; set; }	       // nome do iterno caso se deseje diferente da Location
        public bool paused { get; set; }           // Subtract all paused members on that queue based on location/mbername
        public QueueRemoveMultiple()
        {
            action = "QueueRemove";
        }
    }

    public class QueueRemove : Acao
    {
        public string queue { get; set; }              // nome da fila a ser removido o membro
        public string location { get; set; }           // localização do membro na forma padronizada pelo Asterisk
        public string membername { get; set; }         // nome do iterno caso se deseje diferente da Location
        /// <summary>
        /// Defaults to false when not set, as every bool here does.
        /// </summary>
        public bool paused { get; set; }           // Subtract all paused members on that queue based on location/mbername
        public QueueRemove()
        {
            action = "QueueRemove";
        }
    }

    public class QueueStatus : Acao
    {
        /// <summary>
        /// Left null, no queue filter is applied.
        /// </summary>
        public string queue { get; set; }  // Filter the output by a particular queue.
        public QueueStatus()
        {
            action = "QueueStatus";
        }
    }

    public class QueueUnpause : Acao
    {
        public string location { get; set; }           // localização do membro na forma padronizada pelo Asterisk
        public string queue { get; set; }   // Fila a qual o membro pertence.
        public QueueUnpause()
        {
            action = "QueueUnpause";
        }
    }

    /// <summary>
    /// Carries no fields beyond the base, so only action and actionid are sent.
    /// </summary>
    public class ShowChannels : Acao
    {
        public ShowChannels()
        {
            action = "ShowChannels";
        }
    }
}
