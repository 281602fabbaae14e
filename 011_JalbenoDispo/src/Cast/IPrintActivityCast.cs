namespace Jalbeno.Dispo.Cast
{
    using Framework.Annotations;

    using DataClasses.Dispo;
    using DataClasses.Perso;
    using DataClasses.Plan;

    /// <summary>
    /// Print activity cast interface.
    /// </summary>
    public interface IPrintActivityCast
    {
        /// <summary>
        /// Create a document.
        /// </summary>
        /// <param name="activities">Activities</param>
        /// <param name="department">Department</param>
        /// <param name="settings">DataPlanLayout</param>
        /// <param name="file">Filename with which the document will be saved</param>
        void CreateDocument([NotNull] System.Collections.Generic.IList<ts_DataActivity> activities, [CanBeNull] ts_DataDepartment department, ts_DataPlanLayout settings, string file);
        /// <summary>
        /// Get file name.
        /// </summary>
        /// <param name="plan">Plan</param>
        /// <returns>Filename</returns>
        string GetFilename([CanBeNull] ts_DataPlanLayout plan);
    }
}
