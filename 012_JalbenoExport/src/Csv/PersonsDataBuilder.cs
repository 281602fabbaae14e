namespace Jalbeno.Export.Csv
{
    /// <summary>The persons of CSV version 1.0 (persons.csv), written as version 1.9 writes them.</summary>
    public class PersonsDataBuilder : Csv1_9.PersonDataBuilder
    {
    }
}
