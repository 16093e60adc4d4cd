// Stand-in for Caliburn.Micro 1.x (not served here): the event aggregator.
using System.Collections.Generic;
using System.Linq;

namespace Caliburn.Micro
{
    /// <summary>Marks a subscriber.</summary>
    public interface IHandle
    {
    }

    /// <summary>Handles messages of type TMessage.</summary>
    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        void Subscribe(object instance);

        void Publish(object message);
    }

    /// <summary>
    /// Delivers each published message, on the publishing thread, to every subscriber that
    /// handles the message's type. Subscribing an instance again changes nothing.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        readonly List<object> m_subscribers = new List<object>();

        public void Subscribe(object instance)
        {
            lock (m_subscribers)
            {
                if (!m_subscribers.Contains(instance))
                {
                    m_subscribers.Add(instance);
                }
            }
        }

        public void Publish(object message)
        {
            object[] subscribers;
            lock (m_subscribers)
            {
                subscribers = m_subscribers.ToArray();
            }
            var messageType = message.GetType();
            foreach (var subscriber in subscribers)
            {
                var handlers = subscriber.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>)
                        && i.GetGenericArguments()[0].IsAssignableFrom(messageType));
                foreach (var handler in handlers)
                {
                    handler.GetMethod("Handle").Invoke(subscriber, new[] { message });
                }
            }
        }
    }
}
