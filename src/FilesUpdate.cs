/*
 * Plain data holder pairing a file name with a URL and size.
 */
namespace SelvaNo
{
    public class FilesUpdate
    {
        public string Arquivo { get; set; }

        public string URL { get; set; }
        public long Size { get; set; }
    }
}
