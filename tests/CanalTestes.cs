/*
 * Unit tests, with no server, for the helpers that Newstate, Newchannel and Hangup share. They
 * check that all three extract the same extension from a channel name and that each channel-state
 * predicate is true for just one numeric code.
 */
using GalriTix.Eventos;
using Xunit;

namespace GalriTix.Tests
{
    public class CanalTestes
    {
        /// <summary>
        /// In "SIP/2001-0000a1" the text from the dash on is dropped, giving "SIP/2001" in full and
        /// "2001" without the technology prefix; with no dash, "SIP/2001" is kept whole by both
        /// methods.
        /// </summary>
        [Theory]
        [InlineData("SIP/2001-0000a1", "2001", "SIP/2001")]
        [InlineData("2001-0000a1", "2001", "2001")]
        [InlineData("SIP/2001", "SIP/2001", "SIP/2001")]
        public void RamalDoCanal(string canal, string ramal, string ramalFull)
        {
            Newstate estado = new Newstate { channel = canal };
            Newchannel novo = new Newchannel { channel = canal };
            Hangup desligado = new Hangup { channel = canal };

            Assert.Equal(new[] { ramal, ramal, ramal }, new[] { estado.getRamal(), novo.getRamal(), desligado.getRamal() });
            Assert.Equal(new[] { ramalFull, ramalFull, ramalFull },
                new[] { estado.getRamalFull(), novo.getRamalFull(), desligado.getRamalFull() });
        }

        [Fact]
        public void StatusQueNaoENumeroDaMenosUm()
        {
            // A channelstate that does not parse as a number gives -1 instead of throwing.
            Assert.Equal(-1, new Newstate { channelstate = "Up" }.getStatusCod());
            Assert.Equal(-1, new Newchannel { channelstate = "Up" }.getStatusCod());
        }

        [Fact]
        public void CadaEstadoSoNoSeuCodigo()
        {
            // The codes run past both ends so that each predicate is also shown false away from
            // its code: 4 for isRing/isChamando, 5 for isRinging/isTocando, 6 for isAtiva and 7
            // for isOcupado.
            for (int codigo = -1; codigo <= 10; codigo++)
            {
                Newstate estado = new Newstate { channelstate = codigo.ToString() };
                Assert.Equal(codigo == 4, estado.isRing());
                Assert.Equal(codigo == 4, estado.isChamando());
                Assert.Equal(codigo == 5, estado.isRinging());
                Assert.Equal(codigo == 5, estado.isTocando());
                Assert.Equal(codigo == 6, estado.isAtiva());
                Assert.Equal(codigo == 7, estado.isOcupado());
            }
        }
    }
}
