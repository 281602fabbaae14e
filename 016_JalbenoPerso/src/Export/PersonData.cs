/*
 * An immutable record of one person's number, personnel number and name, with value equality over
 * all three fields so it can serve as a dictionary key or set member.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Export
{
    public class PersonData
    {
        readonly int m_personNo;
        readonly long m_personalNumber;
        readonly string m_personName;

        public int PersonNo
        {
            get { return m_personNo; }
        }

        public long PersonalNumber
        {
            get { return m_personalNumber; }
        }

        public string PersonName
        {
            get { return m_personName; }
        }

        public PersonData(int personNo, long personalNumber, string personName)
        {
            this.m_personNo = personNo;
            this.m_personalNumber = personalNumber;
            this.m_personName = personName;
        }

        public override bool Equals(object value)
        {
            var person = value as PersonData;
            return person != null
                && person.PersonNo == this.PersonNo
                && person.PersonalNumber == this.PersonalNumber
                && person.PersonName == this.PersonName;
        }

        public override int GetHashCode()
        {
            // Combines the hashes of the same three fields Equals compares, so equal instances
            // always get equal hashes; a null name contributes the default comparer's hash instead
            // of throwing.
            var hashCode = 2049903426;
            hashCode = hashCode * -1521134295 + PersonNo.GetHashCode();
            hashCode = hashCode * -1521134295 + PersonalNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PersonName);
            return hashCode;
        }
    }
}
