/*
 * Lists the three print output formats: PDF, Word and Excel.
 */
namespace Jalbeno.ApiServer.Orchestra
{
    public enum PrintFileFormat
    {
        Pdf,
        Word,
        Excel
    }
}
