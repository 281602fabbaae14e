/*
 * Holds a department, a reporting month and a year-close type as one value, so that two instances
 * with the same three parts count as equal and hash alike, for example as dictionary keys.
 */
using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// Informationen zu einem Rapport 
    /// </summary>
    public class NewPeriodInfo
    {
        public ts_DataDepartment Department { get; set; }

        public PeriodMonth Period { get; set; }

        public ts_DataYearCloseType YearCloseTyp { get; set; }

        /// <summary>
        /// Rejects null and objects of any other runtime type, including subclasses, before
        /// comparing the three properties.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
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

            NewPeriodInfo other = (NewPeriodInfo)obj;
            return Equals(other);
        }

        protected bool Equals(NewPeriodInfo other)
        {
            return Equals(Department, other.Department) && Period.Equals(other.Period) && Equals(YearCloseTyp, other.YearCloseTyp);
        }

        /// <summary>
        /// Mixes the three hashes by multiplying by 397 and XORing. The unchecked block lets the
        /// product wrap on overflow, and a null department or close type counts as 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (Department != null ? Department.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Period.GetHashCode();
                hashCode = (hashCode * 397) ^ (YearCloseTyp != null ? YearCloseTyp.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
