/*
 * Carries one production field as a nullable type name and text.
 */
namespace Jalbeno.ApiServer.Productions
{
    public class ProductionFieldDto
    {
        public string? ProductionFieldType { get; set; }
        public string? TextValue { get; set; }
    }
}
