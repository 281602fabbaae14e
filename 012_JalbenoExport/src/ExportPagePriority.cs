namespace Jalbeno.Export
{
    /// <summary>
    /// Order indexes of export pages (<see cref="ExportPageAttribute.OrderIndex"/>): the general page first, tab
    /// extensions after it.
    /// </summary>
    public static class ExportPagePriority
    {
        public const int High = 0;
        public const int TabExtension = 10;
    }
}
