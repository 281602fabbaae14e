using System;

namespace Jalbeno.Framework.Composite.Events
{
    /// <summary>Identifies one subscription to a composite event, for unsubscribing.</summary>
    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        /// <summary>
        /// A new Guid per token, so two tokens are equal only when they are the same token.
        /// </summary>
        private readonly Guid m_token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other) => other != null && m_token == other.m_token;

        public override bool Equals(object obj) => Equals(obj as SubscriptionToken);

        public override int GetHashCode() => m_token.GetHashCode();
    }
}
