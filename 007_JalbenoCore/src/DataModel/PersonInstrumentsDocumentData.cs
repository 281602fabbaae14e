/*
 * Holds a person and their instrument resources for a document. The shared CommonDocumentData is
 * created lazily on first read of DocumentData, and the same instance is returned on every later
 * read.
 */
using System;
using Jalbeno.Framework.Annotations;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.DataModel
{
    public class PersonInstrumentsDocumentData
    {
        [NotNull]
        public CommonDocumentData DocumentData
        {
            get { return m_commonDocumentData.Value; }
        }

        [CanBeNull]
        public IList<ts_DataInstrumentResourceObject> Instruments { get; set; }

        [CanBeNull]
        public ts_DataPerson Person { get; set; }

        private readonly Lazy<CommonDocumentData> m_commonDocumentData = new Lazy<CommonDocumentData>(() => new CommonDocumentData());
    }
}
