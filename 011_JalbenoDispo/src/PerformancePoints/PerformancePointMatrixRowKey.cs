/*
 * Row key of the points matrix: a person with an optional contract, compared by value.
 */
using System;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class PerformancePointMatrixRowKey
	{
		private readonly ts_DataPerson m_person;
		private readonly ts_DataContract m_contract;

		public PerformancePointMatrixRowKey(
			[NotNull] ts_DataPerson person,
			[CanBeNull] ts_DataContract contract)
		{
			m_person = person;
			m_contract = contract;
		}

		[NotNull]
		public ts_DataPerson Person
		{
			// A contract's person takes precedence over the person passed in, so keys built with
			// different persons but the same contract are equal.
			get { return m_contract != null ? m_contract.Person : m_person; }
		}

		[CanBeNull]
		public ts_DataContract Contract
		{
			get { return m_contract; }
		}

		#region Equals and GetHashCode implementation

		public override bool Equals(object obj)
		{
			var other = obj as PerformancePointMatrixRowKey;
			if (other == null) return false;
			return Person.Equals(other.Person)
				   && Contract == other.Contract;
		}

		public override int GetHashCode()
		{
			// XOR of both hashes; a null contract adds 0, which matches Equals treating two null
			// contracts as equal.
			return (Person.GetHashCode() ^ (Contract == null ? 0 : Contract.GetHashCode()));
		}

		#endregion
	}
}
