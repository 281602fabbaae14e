/*
 * Identifies a sum line of a monthly working-time report by SumType or by time account, and takes
 * its display name from the sum type. Two instances are equal when both have the same non-null
 * TimeAccount, or both have the same non-null SumType.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.Rapport
{
    public partial class SumTypeAccount
    {
        public SumTypeAccount(WorkingTimeMonthReportData.SumType sumType)
        {
            SumType = sumType;
            Name = sumType.ConvertToString();
        }

        public string Name { get; }
        public WorkingTimeMonthReportData.SumType? SumType { get; }
        [CanBeNull]  public ts_DataTimeAccount TimeAccount { get;  }

        public bool ForwardsOnlyFromFirstMonth { get; set; } = false;

        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// Both objects must have exactly the same runtime type. TimeAccount is compared first with
        /// ==, then SumType. If a key is null on either side it cannot match, so objects with no
        /// usable keys are equal only when they are the same reference.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (GetType() != obj.GetType())
            {
                return false;
            }

            var other = (SumTypeAccount)obj;
            if (TimeAccount != null && other.TimeAccount != null && TimeAccount == other.TimeAccount)
            {
                return true;
            }

            if (SumType != null && other.SumType != null && SumType == other.SumType)
            {
                return true;
            }

            return false;
        }
    }
}
