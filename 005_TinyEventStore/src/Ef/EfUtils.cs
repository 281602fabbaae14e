namespace TinyEventStore
{
    public static class EfUtils
    {
        /// <summary>What a projection does with an entity in the database.</summary>
        public enum DbSideEffect
        {
            Create,
            Update,
            Delete,
        }
    }
}
