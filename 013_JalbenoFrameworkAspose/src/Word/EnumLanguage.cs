/*
 * Lists the languages that can be chosen.
 */
namespace Jalbeno.Framework.Aspose.Word
{
    public enum EnumLanguage
    {
        Undefined,
        English,
        French,
        Spanish,
        Portoghese,
        Italian,
        German
    }
}
