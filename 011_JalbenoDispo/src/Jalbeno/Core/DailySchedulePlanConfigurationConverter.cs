/*
 * Maps a DailySchedulePlanConfiguration to named converter fields and prefixed sub-converters.
 * Seven text fields read straight from the configuration's DailySchedule, one field lists
 * personnel status over the configured period, and sub-converters handle the period and document
 * data. Both tables are static, so they are built once when the type is first used and shared by
 * every instance. Their lambdas get the configuration as a parameter instead of capturing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{

    public class DailySchedulePlanConfigurationConverter : ConverterBase<DailySchedulePlanConfiguration>
	{
		public DailySchedulePlanConfigurationConverter(DailySchedulePlanConfiguration data) : base(data)
		{
		}

    		public override string FieldNamePrefix => "info.";
	       		
		/// <summary>
		/// A new sub-converter is built on each call: "period." wraps a Zeitraum made from Date and
		/// Days, while "document." gets a default-constructed CommonDocumentData that does not
		/// depend on the configuration at all.
		/// </summary>
		private static readonly Dictionary<string, Func<DailySchedulePlanConfiguration, IConverter>> m_subConverterFunctions = new()
		{
		    { "period.", (a)=> new PeriodConverter(new Zeitraum(a.Date, a.Days))},
		    { "document.", (a)=> new CommonDocumentDataConverter(new CommonDocumentData())}
		};
		/// <summary>
		/// Names compare with OrdinalIgnoreCase, so two fields whose names differ only in case
		/// would make ToDictionary throw during type initialization. The field lambdas ignore the
		/// setting argument and throw NullReferenceException when DailySchedule is null.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> m_fields = new List<IConverterField>
	    {
		        new DynamicConverterField<DailySchedulePlanConfiguration>("field1", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Field1),				    
		     	   		   
		        new DynamicConverterField<DailySchedulePlanConfiguration>("field2", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Field2),				    
		     	   		   
		        new DynamicConverterField<DailySchedulePlanConfiguration>("field3", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Field3),				    
		     	   		   
		        new DynamicConverterField<DailySchedulePlanConfiguration>("field4", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Field4),				    
		     	   		   
		        new DynamicConverterField<DailySchedulePlanConfiguration>("field5", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Field5),				    
		     	   		   
		        new DynamicConverterField<DailySchedulePlanConfiguration>("name", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Name),				    
		     	   		   
		        new DynamicConverterField<DailySchedulePlanConfiguration>("note", (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) =>  
	        	   data.DailySchedule.Note),				    
		     	   		   

				new PersStatusListConverterField<DailySchedulePlanConfiguration>("persStatusList", a=>a.GetPersStatus(), a=> new Zeitraum(a.Date, a.Days)),
		
	    }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Both overrides hand out the shared static dictionaries themselves, so a change made
		/// through one instance is seen by all of them.
		/// </summary>
		public override Dictionary<string, IConverterField> Fields => m_fields;
		public override Dictionary<string, Func<DailySchedulePlanConfiguration, IConverter>> SubConverter => m_subConverterFunctions;
	}
}
