/*
 * Builds the label for one person in a cast menu. ToString puts the person's key name with the
 * info text from AddWithBrackets. InfoText joins with " / ", in order, the basic-cast position,
 * the period, the ensemble flag, the contract note and the description.
 */
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Cast
{
	public class CastMenuItem
	{
		#region props

		public string InfoText
		{
			get
			{
				string result = string.Empty;
				if (IsInBasicCast)
				{
					// Starts the text with the basic-cast entry, formatted with the understudy
					// position; for example, position 2 is put into the default-cast resource.
					result = string.Format(Properties.Resources.CastMenuItem_InfoText_DefaultCast, BasicCastUnderstudyPosition);
				}
				if (!Period.IsEmpty)
				{
					// The period is shown only when its start or end differs from the DatePeriod
					// base bounds.
					if (Period.Start != Framework.Tools.DatePeriod.BaseStart || Period.End != Framework.Tools.DatePeriod.BaseEnd)
					{
						result = result.Add(Period.ToString(), " / ");
					}
				}
				if (IsEnsemble)
				{
					result = result.Add(Properties.Resources.CastMenuItem_InfoText_Ensemble, " / ");
				}
				if (HasContract)
				{
					// The contract wording depends on basic-cast membership.
					if (IsInBasicCast)
					{
						result = result.Add(Properties.Resources.CastMenuItem_InfoText_HasGuestContract, " / ");
					}
					else
					{
						result = result.Add(Properties.Resources.CastMenuItem_InfoText_FromGuestContract, " / ");
					}
				}
				result = result.Add(Description, " / ");
				return result;
			}
		}
		#endregion

		public string Description { get; set; }

		public override string ToString()
		{
			return Person.KeyName.AddWithBrackets(InfoText);
		}
		public DataClasses.Personal.ts_DataPerson Person { get; }

		public CastMenuItem(DataClasses.Personal.ts_DataPerson person)
		{
			Person = person;
		}

		public bool IsSecret { get; set; }

		/// <summary>
		/// A position of zero or below means the person is not in the basic cast.
		/// </summary>
		public bool IsInBasicCast { get { return BasicCastUnderstudyPosition > 0; } }
		public bool HasContract { get; set; }
		public bool IsEnsemble { get; set; }
		public int BasicCastUnderstudyPosition { get; set; }
		[Framework.Annotations.CanBeNull]
		public Framework.Tools.DatePeriod Period { get; set; }


	}
}
