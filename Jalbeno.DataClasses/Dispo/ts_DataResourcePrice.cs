namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A price of a resource (costume part, ...): the kinds of price and the roundings a price adjustment
    /// offers. The EF model maps no table of such prices.</summary>
    public class ts_DataResourcePrice
    {
        public enum PriceTypes
        {
            Purchase = 0,
            Rental = 1,
        }

        /// <summary>The decimal places an adjusted price is rounded to.</summary>
        public enum DecimalPlaces
        {
            None = 0,
            One = 1,
            Two = 2,
        }
    }
}
