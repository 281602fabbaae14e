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

        // What the wage data loader (BsoLohnartDAL) fills: the record type, the report column, the unit and the
        // settlement key of its own; amount, person and cost center under its names for the fields above.
        public BsoSatzart Satzart;
        public int RapportColumnId;
        public BsoUnit Unit;
        public char Verrechnungsschluessel;
        public double Betrag { get => Amount; set => Amount = value; }
        public int PersonId { get => PersonNo; set => PersonNo = value; }
        public string PersName { get => PersonName; set => PersonName = value; }
        public Jalbeno.DataClasses.Budget.ts_DataCostCenter CostCenter { set => CostCenterNumber = value?.Number; }
    }
}
