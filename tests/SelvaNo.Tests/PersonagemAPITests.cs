/*
 * Runs PersonagemAPI.GetCharSave against a local ServidorPersonagem that listens on the same
 * PersonagemAPI address in App.config, so the client's requests reach it. xUnit builds a new
 * instance for each test, so each test gets its own temporary folder and server, and Dispose stops
 * the server and deletes the folder. A character exists only if a file named after it plus .json
 * is in that folder.
 */
using SelvaNo.BLL.RESTAPI;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace SelvaNo.Tests
{
    public class PersonagemAPITests : IDisposable
    {
        private readonly string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly ServidorPersonagem.ServidorPersonagem servidor;

        public PersonagemAPITests()
        {
            Directory.CreateDirectory(pasta);
            servidor = new ServidorPersonagem.ServidorPersonagem(ConfigurationManager.AppSettings["PersonagemAPI"], pasta);
        }

        public void Dispose()
        {
            servidor.Dispose();
            Directory.Delete(pasta, true);
        }

        [Fact]
        public async Task PersonagemSalvoVoltaComProgression()
        {
            // The server sends this file unchanged, and GetCharSave reads Progression, 3, from it.
            File.WriteAllText(Path.Combine(pasta, "mychar.json"), "{\"Name\":\"mychar\",\"Progression\":3}");

            var resposta = await new PersonagemAPI().GetCharSave("mychar");

            Assert.Equal(3, resposta.Progression);
        }

        [Fact]
        public async Task PersonagemQueOServidorNaoTemDaNull()
        {
            // No ninguem.json exists, so the server answers 404 and GetCharSave returns null
            // instead of throwing.
            Assert.Null(await new PersonagemAPI().GetCharSave("ninguem"));
        }

        [Fact]
        public async Task FalhaQueNaoE404Lanca()
        {
            // With the listener stopped, the request fails with no 404 response, so the NotFound
            // filter does not match and the WebException propagates.
            servidor.Dispose();

            await Assert.ThrowsAsync<WebException>(() => new PersonagemAPI().GetCharSave("mychar"));
        }
    }
}
