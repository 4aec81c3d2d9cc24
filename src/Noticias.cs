/*
 * Plain data holder: a list of items, each with a day, a title and a text.
 */
using System.Collections.Generic;

namespace SelvaNo
{

    public class Noticias
    {
        public List<NoticiasItem> Noticia { get; set; }

        public class NoticiasItem
        {
            public string Dia { get; set; }
            public string Titulo { get; set; }
            public string Texto { get; set; }
        }

        

    }
}
