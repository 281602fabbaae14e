using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Provides a converter field for personnel status.
	/// </summary>
	/// <typeparam name="T">base generic.</typeparam>
	public class DynamicPersStatusListConverterField<T> : ConverterFieldBase<T>
	{
		private readonly Func<T, IEnumerable<ts_DataPerson>> m_personsFunc;
		private readonly Func<T, IDictionary<string, object>, IEnumerable<ts_DataPersStatus>> m_func;
		private readonly Func<T, IDictionary<string, object>, IEnumerable<ts_DataPersStatus>> m_funcAllPersStatus;
		private readonly Func<T, Zeitraum> m_funcPeriod;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicPersStatusListConverterField{T}"/> class.
		/// </summary>
		/// <param name="func">function for extracting personnel status.</param>
		/// <param name="funcAllPersStatus">function for extracting all personnel statuses.</param>
		/// <param name="funcPeriod">period function.</param>
		/// <param name="fieldName">The name of the field. Default 'PersStatusList.'</param>
		/// <param name="description">PersStatusListConverterField.Description string.</param>
		/// <param name="personsFunc">A function returning all persons to consider, if <c>null</c> all persons will be considered.</param>
		public DynamicPersStatusListConverterField(
			Func<T, IDictionary<string, object>, IEnumerable<ts_DataPersStatus>> func,
			Func<T, IDictionary<string, object>, IEnumerable<ts_DataPersStatus>> funcAllPersStatus,
			Func<T, Zeitraum> funcPeriod,
			string fieldName = null,
			string description = null,
			Func<T, IEnumerable<ts_DataPerson>> personsFunc = null)
		{
			this.m_func = func;
			this.Description = description ?? Resources.PersStatusListConverterField_Description;
			this.m_funcAllPersStatus = funcAllPersStatus;
			this.m_funcPeriod = funcPeriod;
			this.Name = fieldName ?? "PersStatusList";
			this.m_personsFunc = personsFunc;
		}

		/// <inheritdoc />
		public override string Name { get; }

		/// <inheritdoc />
		public override string Description { get; }

		/// <inheritdoc />
		public override Type SettingsType => typeof(PersStatusListConverterFieldSettings);

		/// <inheritdoc />
		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			// Both delegates receive the settings dictionary, so the set of statuses returned can
			// depend on document-level settings.
			IEnumerable<ts_DataPersStatus> pss = this.m_func(data, settingsDictionary);
			IEnumerable<ts_DataPersStatus> allPss = this.m_funcAllPersStatus(data, settingsDictionary);

			// With no person delegate, or when it returns null, every status is kept. An empty
			// person list filters out all statuses.
			if (this.m_personsFunc != null)
			{
				IEnumerable<ts_DataPerson> persons = this.m_personsFunc(data);
				if (persons != null)
				{
					// A hash set keeps each lookup in the Where filters constant. The filters are
					// lazy, so evaluation waits until GetValueInternal enumerates them.
					HashSet<int> personIds = persons.Select(n => n.PersonId).ToHashSet();
					pss = pss.Where(ps => personIds.Contains(ps.PersonId));
					allPss = allPss.Where(ps => personIds.Contains(ps.PersonId));
				}
			}

			// The period delegate is invoked on every call, after the filtering has been set up.
			return GenericPersStatusListConverterField<T>.GetValueInternal(pss, parameter, settingsDictionary, this.m_funcPeriod(data), allPss);
		}
	}
}
