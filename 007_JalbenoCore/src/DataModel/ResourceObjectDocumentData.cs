/*
 * Holds an optional resource object for a document. A CommonDocumentData is created lazily on
 * first access and then reused.
 */
using System;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.DataModel
{
    public class ResourceObjectDocumentData
    {
        [NotNull]
        public CommonDocumentData DocumentData
        {
            get { return m_commonDocumentData.Value; }
        }

        [CanBeNull]
        public ts_DataResourceObject Resource { get; set; }

        private readonly Lazy<CommonDocumentData> m_commonDocumentData = new Lazy<CommonDocumentData>(() => new CommonDocumentData());
    }
}
