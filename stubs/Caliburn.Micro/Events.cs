// Stand-in for Caliburn.Micro 1.x (not served here): the event aggregator and the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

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
    /// Runs work on the UI thread once the application's dispatcher is known; until then, as
    /// where there is no application, on the calling thread.
    /// </summary>
    public static class Execute
    {
        static Action<Action> s_onUIThread = action => action();

        /// <summary>Takes the calling thread's dispatcher, the application's, as the UI thread.</summary>
        public static void InitializeWithDispatcher()
        {
            var dispatcher = Dispatcher.CurrentDispatcher;
            s_onUIThread = action =>
            {
                if (dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    dispatcher.Invoke(action);
                }
            };
        }

        public static void OnUIThread(Action action)
        {
            s_onUIThread(action);
        }
    }

    /// <summary>
    /// Delivers each published message, on the UI thread, to every subscriber that handles the
    /// message's type. Subscribing an instance again changes nothing.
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
            Execute.OnUIThread(() => Deliver(message));
        }

        void Deliver(object message)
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
