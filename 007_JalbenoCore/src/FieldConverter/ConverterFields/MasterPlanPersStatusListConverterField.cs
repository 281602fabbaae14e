/*
 * Binds the generic person status list field to master plan data, taking the status list, all
 * person statuses and the period from MasterPlanData. The parameterless form uses the name
 * "persStatusList" and a person selector that returns null.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class MasterPlanPersStatusListConverterField : PersStatusListConverterField<MasterPlanData>
	{
		public MasterPlanPersStatusListConverterField() : this("persStatusList", a => null)
		{
		}

		public MasterPlanPersStatusListConverterField(string name, Func<MasterPlanData, IEnumerable<ts_DataPerson>> personfunc)
			: base(name, null, personfunc,
				a => a.StatusList,
				a => a.AllPersStatus,
				a => a.Period)
		{
		}
	}
}
