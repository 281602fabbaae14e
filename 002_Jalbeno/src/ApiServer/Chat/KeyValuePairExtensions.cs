namespace Jalbeno.ApiServer.Chat;

public static class KeyValuePairExtensions
{
    /// <summary>True for the default pair, which FirstOrDefault gives when nothing matched.</summary>
    public static bool IsEmpty<TKey, TValue>(this KeyValuePair<TKey, TValue> pair) =>
        EqualityComparer<TKey>.Default.Equals(pair.Key, default) && EqualityComparer<TValue>.Default.Equals(pair.Value, default);
}
