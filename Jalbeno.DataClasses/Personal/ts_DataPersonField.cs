namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A configurable person field (table PersonFields).</summary>
    [ts_Table("PersonFieldId", "PersonFields", "PersonField")]
    public class ts_DataPersonField : ts_DataBase
    {
        /// <summary>Person fields the program itself reads, by their number (column KnownField).</summary>
        public enum KnownPersonFields
        {
            /// <summary>The biography, person field 23.</summary>
            Biography = 23,
            PersonDataField23 = Biography,
            GermanBiography = Biography,
            PersonDescr = Biography,
            /// <summary>The English biography, person field 33.</summary>
            BiographyEnglish = 33,
            PersonDataField33 = BiographyEnglish,
            EnglishBiography = BiographyEnglish,
            PersonDescr_English = BiographyEnglish,
            // The numbers below are not given by the tree; chosen once for the export versions (012) that read them.
            /// <summary>The address information shown with the person.</summary>
            AddressInformation = 24,
            /// <summary>Notes on the person.</summary>
            Notes = 25,
            Remark = Notes,
            /// <summary>The person's stage name or stage information.</summary>
            Stage = 26,
            /// <summary>The field whose value marks a person to be published (on the web, in exports).</summary>
            WebPublish = 27,
        }

        /// <summary>The page of the person mask a field is shown on (column ShowOnPage).</summary>
        public enum ShowOnPersonFieldPage : byte
        {
            Main = 0,
            UserData = 1,
        }

        public ShowOnPersonFieldPage ShowOnPage { get => (ShowOnPersonFieldPage)Get<byte>("ShowOnPage"); set => Set("ShowOnPage", (byte)value); }

        public int PersonFieldId => Get<int>("PersonFieldId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }

        public KnownPersonFields? KnownField => Get<KnownPersonFields?>("KnownField");

        public override string ToString() => Name;
    }
}
