// Stand-in for MaterialDesignThemes' SnackbarMessageQueue: a small working replacement written from its callers here.
using System;
using System.Collections.Generic;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// The messages waiting for a Snackbar, which shows them one at a time. Enqueue may be called
    /// from any thread.
    /// </summary>
    public class SnackbarMessageQueue
    {
        private readonly LinkedList<SnackbarMessage> messages = new LinkedList<SnackbarMessage>();

        internal event EventHandler MessageQueued;

        public void Enqueue(object content)
        {
            Enqueue(content, null, null);
        }

        /// <summary>
        /// promote puts the message ahead of those already waiting.
        /// </summary>
        public void Enqueue(object content, object actionContent, Action actionHandler, bool promote = false)
        {
            var message = new SnackbarMessage(content, actionContent, actionHandler);
            lock (messages)
            {
                if (promote)
                {
                    messages.AddFirst(message);
                }
                else
                {
                    messages.AddLast(message);
                }
            }

            MessageQueued?.Invoke(this, EventArgs.Empty);
        }

        internal SnackbarMessage TryDequeue()
        {
            lock (messages)
            {
                if (messages.Count == 0)
                {
                    return null;
                }

                SnackbarMessage message = messages.First.Value;
                messages.RemoveFirst();
                return message;
            }
        }
    }

    internal class SnackbarMessage
    {
        public SnackbarMessage(object content, object actionContent, Action actionHandler)
        {
            Content = content;
            ActionContent = actionContent;
            ActionHandler = actionHandler;
        }

        public object Content { get; }

        public object ActionContent { get; }

        public Action ActionHandler { get; }
    }
}
