/*
 * Routes messages by recipient reference and exact message type. Register stores a handler, Send
 * calls the handlers stored for that pair, and Unregister drops every handler of a recipient.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CamoryUI
{
    /// <summary>
    /// Delivers a message sent for a recipient to the handlers registered for that recipient and
    /// message type; a view model talks to its view this way without holding it.
    /// </summary>
    public class Messenger
    {
        #region 字段
        /// <summary>
        /// Duplicates are kept, so a handler registered twice runs twice on each send.
        /// </summary>
        private readonly List<(object Recipient, Type MessageType, Delegate Handler)> _registrations = new List<(object, Type, Delegate)>();
        #endregion

        #region 属性
        public static Messenger Default { get; } = new Messenger();
        #endregion

        #region 方法
        public void Register<TRecipient, TMessage>(TRecipient recipient, Action<TRecipient, TMessage> handler)
        {
            lock (_registrations)
            {
                _registrations.Add((recipient, typeof(TMessage), handler));
            }
        }

        public void Unregister(object recipient)
        {
            lock (_registrations)
            {
                _registrations.RemoveAll(p => ReferenceEquals(p.Recipient, recipient));
            }
        }

        public void Send<TRecipient, TMessage>(TRecipient recipient, TMessage message)
        {
            List<Delegate> handlers;
            lock (_registrations)
            {
                // The matching handlers are copied under the lock and called outside it. A handler
                // can therefore register or unregister during a send without disturbing the loop.
                handlers = _registrations
                    .Where(p => ReferenceEquals(p.Recipient, recipient) && p.MessageType == typeof(TMessage))
                    .Select(p => p.Handler)
                    .ToList();
            }

            // A handler registered with a narrower recipient type than Send uses, such as
            // Register<MyVm, M> followed by Send<object, M>, fails this cast and is skipped.
            foreach (var handler in handlers.OfType<Action<TRecipient, TMessage>>())
            {
                handler(recipient, message);
            }
        }
        #endregion
    }
}
