namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A single score of a note resource (a resource object whose resource type is of category Note).</summary>
    public class ts_DataNoteResourceObject : ts_DataResourceObject
    {
        /// <summary>The score set the piece belongs to.</summary>
        public ts_DataNoteResource NoteResource => Resource as ts_DataNoteResource;
    }
}
