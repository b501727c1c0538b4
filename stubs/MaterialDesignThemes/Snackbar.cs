// Stand-in for MaterialDesignThemes' Snackbar: a small working replacement written from its callers here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Shows the messages of its MessageQueue one at a time, each for a few seconds, with an action
    /// button when the message has one. It is collapsed while there is nothing to show.
    /// </summary>
    public class Snackbar : ContentControl
    {
        public static readonly DependencyProperty MessageQueueProperty = DependencyProperty.Register(
            nameof(MessageQueue), typeof(SnackbarMessageQueue), typeof(Snackbar), new PropertyMetadata(null, OnMessageQueueChanged));

        /// <summary>
        /// Every message stays a fixed five seconds, and the timer keeps running while the pointer
        /// is over the bar; in the library the queue sets the duration and pauses it under the
        /// mouse.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
        private bool isShowing;

        public Snackbar()
        {
            Visibility = Visibility.Collapsed;
            timer.Tick += (s, e) => ShowNext();
        }

        public SnackbarMessageQueue MessageQueue
        {
            get { return (SnackbarMessageQueue)GetValue(MessageQueueProperty); }
            set { SetValue(MessageQueueProperty, value); }
        }

        private static void OnMessageQueueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var snackbar = (Snackbar)d;
            if (e.OldValue is SnackbarMessageQueue oldQueue)
            {
                oldQueue.MessageQueued -= snackbar.OnMessageQueued;
            }
            if (e.NewValue is SnackbarMessageQueue newQueue)
            {
                newQueue.MessageQueued += snackbar.OnMessageQueued;
            }

            snackbar.OnMessageQueued(null, EventArgs.Empty);
        }

        private void OnMessageQueued(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!isShowing)
                {
                    ShowNext();
                }
            }));
        }

        private void ShowNext()
        {
            timer.Stop();
            SnackbarMessage message = MessageQueue?.TryDequeue();
            isShowing = message != null;
            if (message == null)
            {
                Content = null;
                Visibility = Visibility.Collapsed;
                return;
            }

            var panel = new DockPanel();
            if (message.ActionContent != null)
            {
                var button = new Button { Content = message.ActionContent, Margin = new Thickness(16, 0, 0, 0), Padding = new Thickness(8, 2, 8, 2) };
                button.Click += (s, e) =>
                {
                    ShowNext();
                    message.ActionHandler?.Invoke();
                };
                DockPanel.SetDock(button, Dock.Right);
                panel.Children.Add(button);
            }
            panel.Children.Add(new TextBlock
            {
                Text = message.Content?.ToString(),
                Foreground = Brushes.White,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center
            });

            // The look is a fixed dark box built in code, where the library's Snackbar uses a
            // themed template; it also replaces whatever Content held.
            Content = new Border
            {
                Background = new SolidColorBrush(Color.FromRgb(0x32, 0x32, 0x32)),
                CornerRadius = new CornerRadius(4),
                Padding = new Thickness(16, 8, 8, 8),
                MinWidth = 288,
                MaxWidth = 568,
                Child = panel
            };
            Visibility = Visibility.Visible;
            timer.Start();
        }
    }
}
