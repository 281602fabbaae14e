namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The web and publishing details of a production. The table ProductionDetails keeps none of them: they are the
    /// production's own columns (language, web publishing) and its known fields (public start and end time, the text
    /// instead of the end time), read and written through the production; a known field is written only where the
    /// production has it.
    /// </summary>
    public class ts_DataProductionDetails
    {
        public ts_DataProductionDetails(ts_DataProduction production) { Production = production; }

        public ts_DataProduction Production { get; }
        public string LanguageCode { get => Production.LanguageCode; set => Production.LanguageCode = value; }
        public bool WebPublishSoli { get => Production.WebPublishSoli; set => Production.WebPublishSoli = value; }
        public bool WebPublishTeam { get => Production.WebPublishTeam; set => Production.WebPublishTeam = value; }
        public bool WebPublish { get => Production.WebPublishProduction; set => Production.WebPublishProduction = value; }
        public bool PublicStartTime
        {
            get => Production.PublicStartTime;
            set => Production.SetKnownField(ts_DataProductionFieldTypes.KnownFields.PublicStartTime, value.ToString());
        }
        public bool PublicEndTime
        {
            get => Production.PublicEndTime;
            set => Production.SetKnownField(ts_DataProductionFieldTypes.KnownFields.PublicEndTime, value.ToString());
        }
        public string TextInsteadOfEndTime
        {
            get => Production.TextInsteadOfEndTime;
            set => Production.SetKnownField(ts_DataProductionFieldTypes.KnownFields.TextInsteadOfEndTime, value);
        }
    }
}
