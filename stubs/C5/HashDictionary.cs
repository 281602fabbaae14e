// Stand-in for C5.HashDictionary<K, V> (the C5 collections library, not served; in the product as
// Jalbeno.Framework.C5): a hash dictionary, over the .NET one.
using System.Collections.Generic;

namespace Jalbeno.Framework.C5
{
    public class HashDictionary<K, V> : Dictionary<K, V>
    {
    }
}
