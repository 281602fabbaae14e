using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jalbeno.Framework.Composite.Events
{
    /// <summary>
    /// An event with a payload: subscribers are called in the order they subscribed, on the
    /// publisher's thread or on a thread pool thread as they asked; an optional filter skips them.
    /// </summary>
    public class CompositeEvent<TPayload> : EventBase
    {
        private sealed class Subscription
        {
            public SubscriptionToken Token;
            public Action<TPayload> Action;
            public ThreadOption ThreadOption;
            public Predicate<TPayload> Filter;
        }

        private readonly List<Subscription> m_subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>Subscribers are held strongly; keepSubscriberReferenceAlive is kept for callers.</summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            // Each call adds a new subscription, so the same action subscribed twice is called
            // twice.
            var subscription = new Subscription { Token = new SubscriptionToken(), Action = action, ThreadOption = threadOption, Filter = filter };
            lock (m_subscriptions)
            {
                m_subscriptions.Add(subscription);
            }

            return subscription.Token;
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (m_subscriptions)
            {
                // Delegates compare by target and method; only the first matching subscription is
                // removed.
                var subscription = m_subscriptions.FirstOrDefault(s => s.Action == subscriber);
                if (subscription != null) m_subscriptions.Remove(subscription);
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (m_subscriptions)
            {
                // Tokens are unique, so at most one subscription is removed.
                m_subscriptions.RemoveAll(s => s.Token.Equals(token));
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            lock (m_subscriptions)
            {
                return m_subscriptions.Any(s => s.Action == subscriber);
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (m_subscriptions)
            {
                return m_subscriptions.Any(s => s.Token.Equals(token));
            }
        }

        public virtual void Publish(TPayload payload)
        {
            Subscription[] subscriptions;
            lock (m_subscriptions)
            {
                // Publishing works on a snapshot taken under the lock. Subscribers may subscribe
                // or unsubscribe while being called without affecting this round, and no lock is
                // held while they run.
                subscriptions = m_subscriptions.ToArray();
            }

            foreach (var subscription in subscriptions)
            {
                // The filter runs on the publisher's thread, even for background subscribers.
                if (subscription.Filter != null && !subscription.Filter(payload)) continue;
                if (subscription.ThreadOption == ThreadOption.BackgroundThread)
                {
                    var action = subscription.Action;
                    // Exceptions from background actions do not reach the publisher.
                    Task.Run(() => action(payload));
                }
                else
                {
                    // Any option other than BackgroundThread runs inline. An exception here stops
                    // the remaining subscribers.
                    subscription.Action(payload);
                }
            }
        }
    }
}
