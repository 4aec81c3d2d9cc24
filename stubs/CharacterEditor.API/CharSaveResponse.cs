// Stand-in for the character editor's API library, which no registry serves: only what SelvaNo reads.
namespace CharacterEditor.API.D2Char
{
    /// <summary>
    /// The API's answer for a character's save.
    /// </summary>
    public class CharSaveResponse
    {
        public int Progression { get; set; }
    }
}
