namespace Jalbeno.DataClasses.Security
{
    /// <summary>Groups of products that licence checks accept (any one of a group is enough).</summary>
    public static class JalbenoProductInfo
    {
        /// <summary>The products of artistic planning.</summary>
        public static JalbenoProduct[] ArtisticProducts => new[] { JalbenoProduct.Jalbeno, JalbenoProduct.JalbenoBasic, JalbenoProduct.Dispo, JalbenoProduct.DispoFees };

        /// <summary>The artistic-planning products a person signs in with.</summary>
        public static JalbenoProduct[] ArtisticUserProducts => new[] { JalbenoProduct.Jalbeno, JalbenoProduct.JalbenoBasic, JalbenoProduct.Dispo };

        /// <summary>Every product a user can hold.</summary>
        public static JalbenoProduct[] UserProducts => new[] { JalbenoProduct.Jalbeno, JalbenoProduct.JalbenoBasic, JalbenoProduct.JalbenoApi, JalbenoProduct.Dispo, JalbenoProduct.DispoFees, JalbenoProduct.Aac };
    }
}
