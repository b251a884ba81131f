/*
 * Passes progress messages on in batches instead of one call per addition. In first sends null and
 * then a snapshot of the existing messages, and after that listens for additions. Added messages
 * go into a buffer. A one-shot 100 ms timer, started by the first buffered message, hands the
 * whole buffer to Out.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Timers;

namespace DALVIZO.AppDesigner.WPF.SlowDowns
{
    public class SlowDownProgressMessages
    {
        public event Action<List<AppProgressMessage>> Out;

        private List<AppProgressMessage> _Messages;
        private Timer _SlowDownTimer;

        public SlowDownProgressMessages()
        {
            // With AutoReset false, each Start raises Elapsed once, so the timer runs only while
            // messages are waiting.
            _SlowDownTimer = new Timer(100) { AutoReset = false };
            _SlowDownTimer.Stop();
            _SlowDownTimer.Elapsed += _SlowDownTimer_Elapsed;
        }

        public void In(ObservableCollection<AppProgressMessage> messages)
        {
            Out(null);
            Out(new List<AppProgressMessage>(messages));
            _Messages = new List<AppProgressMessage>();
            messages.CollectionChanged += messages_CollectionChanged;
        }

        /// <summary>
        /// Handles additions only: e.NewItems is null for Reset or Remove events, and those
        /// events are ignored.
        /// </summary>
        private void messages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
                return;
            lock (_Messages)
            {
                foreach (var newItem in e.NewItems)
                    _Messages.Add((AppProgressMessage)newItem);
                if (_SlowDownTimer.Enabled == false)
                    _SlowDownTimer.Start();
            }
        }

        private void _SlowDownTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            List<AppProgressMessage> toSend;
            lock (_Messages)
            {
                // The buffer is swapped under the lock and sent outside it, so additions during
                // Out are not blocked. They land in the fresh buffer and are sent on a later tick.
                _SlowDownTimer.Stop();
                toSend = new List<AppProgressMessage>(_Messages);
                _Messages = new List<AppProgressMessage>();
            }
            Out(toSend);
            lock (_Messages)
            {
                if (_Messages.Count != 0)
                    _SlowDownTimer.Start();
            }
        }
    }
}
