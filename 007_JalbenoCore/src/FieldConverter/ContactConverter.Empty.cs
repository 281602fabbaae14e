using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Converter.Interfaces;
using Convert = System.Convert;
using T = System.Collections.Generic.Dictionary<string, object>;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;

namespace Jalbeno.Core.FieldConverter
{
	public partial class ContactConverter : ConverterBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
	{
	}
}
