// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): a registration token, and messages delivered by the start or a test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Messaging
{
    /// <summary>
    /// A push message.
    /// </summary>
    public class FirebaseMessage
    {
        internal FirebaseMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>
    /// Hands over the app's registration token.
    /// </summary>
    public class TokenReceivedEventArgs : EventArgs
    {
        internal TokenReceivedEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    /// <summary>
    /// Hands over a message that has arrived.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        internal MessageReceivedEventArgs(FirebaseMessage message)
        {
            Message = message;
        }

        public FirebaseMessage Message { get; }
    }

    /// <summary>
    /// Push messaging: the token goes to each handler as it is added; messages arrive only
    /// through <see cref="Deliver"/>.
    /// </summary>
    public static class FirebaseMessaging
    {
        private static readonly string token = Guid.NewGuid().ToString();

        /// <summary>
        /// Each handler gets the registration token (made once) as it is added, and nothing later:
        /// the token never changes.
        /// </summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                if (value != null)
                {
                    value(null, new TokenReceivedEventArgs(token));
                }
            }
            remove { }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// For the start and the tests only, not SDK API: a push message with this data arrives
        /// and MessageReceived is raised.
        /// </summary>
        public static void Deliver(IDictionary<string, string> data)
        {
            Console.WriteLine("[messaging] message: " + string.Join(", ", data.Select(item => item.Key + "=" + item.Value)));
            if (MessageReceived != null)
            {
                MessageReceived(null, new MessageReceivedEventArgs(new FirebaseMessage(data)));
            }
        }
    }
}
