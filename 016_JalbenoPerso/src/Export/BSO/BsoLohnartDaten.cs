using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.BSO
{
	/// <summary>
	/// One wage type line for one person and one month. PersonalNumber and PersonNo are separate
	/// fields.
	/// </summary>
	public struct BsoLohnartDaten
    {
        public long PersonalNumber;
        public string Infotype;
        public string WageType;
        public string CostCenterNumber;
        public YearMonth ValidityPeriod;
        public double Amount;
        public double NumHours;
        public int PersonNo;
        public string PersonName;
    }
}
