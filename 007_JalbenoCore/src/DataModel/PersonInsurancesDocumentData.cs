/*
 * Holds a person and their insurance resources for a document. CommonDocumentData is built on the
 * first read of DocumentData and reused afterwards, so the property never returns null.
 */
using System;
using Jalbeno.Framework.Annotations;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.DataModel
{
    public class PersonInsurancesDocumentData
    {
        [NotNull]
        public CommonDocumentData DocumentData
        {
            get { return m_commonDocumentData.Value; }
        }

        [CanBeNull]
        public IList<ts_DataResourceObjectInsurance> Insurances { get; set; }

        public ts_DataPerson Person { get; set; }

        private readonly Lazy<CommonDocumentData> m_commonDocumentData = new Lazy<CommonDocumentData>(() => new CommonDocumentData());
    }
}
