/*
 * Renders a person's body measurements of the configured measure types as a count or as text.
 * GetValue accepts either raw field converter parameters or a stored measure-set setting. It
 * collects matching measures from all body measurements, sorts them by measurement time, then
 * takes the count, the first, the last or all of them. Raw parameters format each measure with
 * their pattern; stored settings format through ConverterTools.
 */
using System;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{

	public class MeasureSetConverterField : ConverterFieldBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
	{

		public override string Name => "measuresets";

		public override string Description => "";

		public override Type SettingsType => typeof(MeasureSetConverterFieldSetting);

		public override string GetValue(Tuple<ts_DataPerson, ZusatzDatenBrief> tupleData, IConverterFieldSetting parameter, System.Collections.Generic.IDictionary<string, object> settingsDictionary)
		{
			MeasureSetConverterFieldSetting settings;
			var data = tupleData.Item1;            

			FieldConverterParameters fieldParam = null;
			// fieldParam stays null for a stored setting, and that later decides between pattern
			// output and setting-based output.
			if (parameter is FieldConverterParameters fp)
			{
				fieldParam = fp;
				settings = new MeasureSetConverterFieldSetting(fp);
			}
			else if (parameter is MeasureSetConverterFieldSetting set)
			{
				settings = set;
			}
			else
			{
				return string.Empty;
			}

			// get measures of the configured measure types
			System.Collections.Generic.IEnumerable<IMeasure> measures = data.BodyMeasurements.SelectMany(m => m.Data).Where(m => settings.XmlSetting.MeasureIds.Contains(m.BodyMeasureId));

			// Sorting by MeasuredAt makes First the earliest and Last the latest measurement.
			measures = measures.OrderBy(m => m.BodyMeasurement.MeasuredAt);
                   

			// convert to the number / convert-set / value-set
			BodyMeasureConverter converter;
			switch (settings.XmlSetting.OutputStyle)
			{
				case OutputFunction.Count:
					// Count needs no converter; for example, three matching measures return "3".
					return measures.Count().ToString();

				case OutputFunction.First:
					var f = measures.FirstOrDefault();
					if (f == null) return string.Empty;
					converter = new BodyMeasureConverter(new IMeasure[] { f });
					break;

				case OutputFunction.Last:
					var l = measures.LastOrDefault();
					if (l == null) return string.Empty;
					converter = new BodyMeasureConverter(new IMeasure[] { l });
					break;

				case OutputFunction.List:
					converter = new BodyMeasureConverter(measures.ToList());
					break;

				default:
					return string.Empty;
			}

			// if we are called with a field-converter-parameter, we will evaluate the custom pattern. 
			if (fieldParam != null)
			{
				var ret = string.Empty;
				while (converter.MoveNext()) ret = ret.Add(converter.EvaluateString(fieldParam.Pattern), fieldParam.Separator);
				return ret;

			}

			// the standard Setting-Evaluation

			return ConverterTools.GetValueViaConverterFieldSetting(settings, converter);
		}
	}
}
