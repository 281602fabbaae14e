using System;
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base
{
    public abstract class ConverterFieldSettingBase : IConverterFieldSetting
    {
        /// <summary>The settings as the XML text a layout stores (of their own type).</summary>
        public string SerializeToXmlString() => Jalbeno.Framework.Tools.ts_Serialization.SerializeToXmlString(GetType(), this);

        /// <summary>
        /// Content of the field represented by this converter field -->
        /// shown in the FieldSetting window
        /// </summary>
        [XmlIgnore]
        public Object Settings { get; set; }

        /// <summary>
        /// If this is a list: The Default-Sepererator between the List-Members
        /// </summary>
        protected string m_seperator;

        protected const string DefaultListSeperator = ", ";

        public virtual string Seperator
        {
            get
            {
                // The default separator is filled in lazily and only for list settings; non-list
                // settings keep whatever was assigned, which may be null.
                if (IsListSetting)
                {
                    if (m_seperator == null)
                    {
                        m_seperator = DefaultListSeperator;
                    }
                }
                return m_seperator;
            }
            set
            {
                m_seperator = value;
            }
        }

        /// <summary>
        /// List of settings for the single itmes
        /// Item should be the Context where the singlecontent is extractected from
        /// i.e. For an activity we have  a list of objects 
        /// Every object is imlemented as a DynamicConverterFieldSetting
        /// </summary>
        protected List<ConverterFieldContentSetting> m_listSettings;

        public virtual List<ConverterFieldContentSetting> ListSettings
        {
            get
            {
                // Sorting happens in place on every read, so callers always see the items in their
                // comparison order and the stored list itself is reordered; a null list is
                // returned as null.
                m_listSettings?.Sort();
                return m_listSettings;
            }
            set
            {
                m_listSettings = value;
            }
        }

        public virtual IDictionary<string, string> GetFieldNamesAndDescriptions(
            FieldNameFilterOptions options, int currentDepth = 0)
        {
            // The base has no fields to offer and returns null rather than an empty dictionary, so
            // callers must check for null.
            return null;
        }

        public virtual bool IsListSetting => false;

        [CanBeNull]
        public virtual IConverterField FindField([NotNull] string fieldName)
        {
            // No field can be found at this level; subclasses that know their fields override
            // this.
            return null;
        }

        public virtual string Pattern { get; set; }

        /// <summary>
        /// True by default; list settings that delegate to a converter turn this off.
        /// </summary>
        public virtual bool HasInnerSettings => true;

        public virtual void Configure()
        {
        }
    }
}
