using CharacterEditor.API.D2Char;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace SelvaNo.BLL.RESTAPI
{
    /// <summary>
    /// Consulta os personagens na API do servidor, cujo endereço é a chave PersonagemAPI do App.config.
    /// </summary>
    public class PersonagemAPI
    {
        /// <summary>
        /// Busca o save do personagem; null quando o servidor não o tem (404), as outras falhas são lançadas.
        /// </summary>
        public async Task<CharSaveResponse> GetCharSave(string charname)
        {
            var request = WebRequest.Create(ConfigurationManager.AppSettings["PersonagemAPI"] + Uri.EscapeDataString(charname));
            request.Method = "GET";
            try
            {
                using (WebResponse response = await request.GetResponseAsync())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return new JavaScriptSerializer().Deserialize<CharSaveResponse>(await reader.ReadToEndAsync());
                }
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }
    }
}
