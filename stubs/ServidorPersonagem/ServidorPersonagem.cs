// Stand-in for the game server's character API: an HTTP server that answers GET <prefix><name>
// with the file <name>.json of a folder, and 404 for a name the folder doesn't hold.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace ServidorPersonagem
{
    public sealed class ServidorPersonagem : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string pasta;

        public ServidorPersonagem(string prefixo, string pasta)
        {
            this.pasta = pasta;
            listener.Prefixes.Add(prefixo);
            listener.Start();
            Task.Run(Atender);
        }

        private async Task Atender()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string arquivo = Path.Combine(pasta, Path.GetFileName(Uri.UnescapeDataString(contexto.Request.Url.Segments.Last())) + ".json");
                if (File.Exists(arquivo))
                {
                    byte[] json = File.ReadAllBytes(arquivo);
                    contexto.Response.ContentType = "application/json";
                    contexto.Response.OutputStream.Write(json, 0, json.Length);
                }
                else
                {
                    contexto.Response.StatusCode = 404;
                }
                contexto.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
