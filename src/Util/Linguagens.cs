using System.Collections.Generic;

namespace SelvaNo.Util
{
    /// <summary>
    /// Idioma do ComboLang: nome exibido e o código gravado em Config.json
    /// </summary>
    public class Linguagens
    {
        public string Nome { get; set; }
        public string Code { get; set; }

        public static List<Linguagens> Lista()
        {
            return new List<Linguagens>
            {
                new Linguagens { Nome = "Português", Code = "04" },
                new Linguagens { Nome = "English", Code = "01" },
                new Linguagens { Nome = "Español", Code = "02" }
            };
        }
    }
}
