/*
 * Holds one mapping from an import field id to a column name in the source file, serialized by
 * XmlSerializer as attributes plus a Configuration element. Each setter returns early when the
 * value is unchanged, so PropertyChanged fires only on real changes. Setting a new FieldId also
 * resets ImportEmptyValues, IsIdentityMapping and IdentityRank, and each reset that changes a
 * value raises its own notification. A column name wrapped in double quotes is read as a literal
 * value rather than a column, and GetFixedValue returns it without the quotes.
 */
using System;
using System.Runtime.CompilerServices;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalbeno.Core.Import
{
    
    
    [XmlRoot]
    public class FieldMapping : IDataClass, INotifyPropertyChanged
    {
        private string m_fieldId;
        private string m_fieldNameInFile;
        private bool m_importEmptyValues;
        private bool m_isIdentityMapping;
        private object m_fieldConfiguration;
        private int m_identityRank;
        private bool m_preserveExistingData;
        private bool m_isFieldOptional;

        [XmlAttribute]
        public string FieldId
        {
            get => m_fieldId;
            set
            {
                if(m_fieldId==value)
                    return;

                m_fieldId = value;
                OnNotifyPropertyChanged();
                // These resets run after FieldId is stored and announced. PreserveExistingData,
                // IsFieldOptional, FieldNameInFile and FieldConfiguration keep their values across
                // an id change.
                ImportEmptyValues = false;
                IsIdentityMapping = false;
                IdentityRank = 0;
            }
        }

        /// <summary>
        /// The suffix test ignores case, so "Photo_attachment" counts, and a null FieldId gives
        /// false.
        /// </summary>
        public bool IsAttachment => FieldId != null && FieldId.EndsWith("_Attachment", StringComparison.OrdinalIgnoreCase);

        [XmlAttribute]
        public string FieldNameInFile
        {
            get => m_fieldNameInFile;
            set
            {
                if(m_fieldNameInFile==value)
                    return;

                m_fieldNameInFile = value;
                // Passing the name explicitly gives the same string that CallerMemberName would
                // supply.
                OnNotifyPropertyChanged(nameof(FieldNameInFile));
        }
        }

        public bool IsFixedValueField
        {
            // For example, "\"N/A\"" is a fixed value, while "Name" and "\"Name" are column names.
            get { return !String.IsNullOrEmpty(FieldNameInFile) && FieldNameInFile.StartsWith("\"") && FieldNameInFile.EndsWith("\""); }
        }

        public string GetFixedValue()
        {
            // Callers must check IsFixedValueField first, because any other name throws here.
            if(!IsFixedValueField)
                throw new InvalidOperationException();

            // The first and last characters are dropped: "\"N/A\"" has length 5, so Substring(1,
            // 3) gives "N/A", and "\"\"" gives an empty string.
            return FieldNameInFile.Substring(1, FieldNameInFile.Length - 2);
        }

        /// <summary>
        /// Because of DefaultValue(false), XmlSerializer leaves the attribute out while it is
        /// false. The same applies to the other flag and rank attributes below.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool ImportEmptyValues
        {
            get => m_importEmptyValues;
            set
            {
                if(m_importEmptyValues == value)
                    return;

                m_importEmptyValues = value;
                OnNotifyPropertyChanged();
            }
                
        }

        [XmlAttribute]
        [DefaultValue(false)]
        public bool PreserveExistingData
        {
            get => m_preserveExistingData;
            set
            {
                if(m_preserveExistingData==value)
                    return;

                m_preserveExistingData = value;
                OnNotifyPropertyChanged();
            }
        }

        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsIdentityMapping
        {
            get => m_isIdentityMapping;
            set
            {
                if(m_isIdentityMapping==value)
                    return;

                m_isIdentityMapping = value;
                OnNotifyPropertyChanged();
            }
        }

        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsFieldOptional
        {
            get => m_isFieldOptional;
            set
            {
                if(m_isFieldOptional==value)
                    return;

                m_isFieldOptional = value;
                OnNotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The rank is reset to 0 whenever FieldId changes.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int IdentityRank
        {
            get => m_identityRank;
            set
            {
                if(m_identityRank==value)
                    return;

                m_identityRank = value;
                OnNotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The value is written as a child element named Configuration. Since it is typed object,
        /// the check below compares references, so an equal but distinct instance still raises a
        /// notification.
        /// </summary>
        [XmlElement("Configuration")]
        [CanBeNull]
        [DefaultValue(null)]
        public object FieldConfiguration
        {
            get => m_fieldConfiguration;
            set
            {
                if(m_fieldConfiguration == value)
                    return;

                m_fieldConfiguration = value;
                OnNotifyPropertyChanged();
            }
        }

        #region NotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;


        [NotifyPropertyChangedInvocator]
        private void OnNotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills propertyName with the calling setter's name. With no
            // subscribers, nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Nothing is stored: the method reports success with an empty message every time.
        /// </summary>
        public bool Save(out string message)
        {
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// IsNew and IsDirty have private setters, and the class never assigns them, so both stay
        /// false.
        /// </summary>
        [XmlIgnore]
        public bool IsNew { get; private set; }

        [XmlIgnore]
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Reports success without removing anything.
        /// </summary>
        public bool Delete()
        {
            return true;
        }

        public void RejectChanges()
        {
        }
    }
}
