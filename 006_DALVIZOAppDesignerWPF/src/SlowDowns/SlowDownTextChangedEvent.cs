/*
 * Debounces text changes. Each input records the value and its time, and a repeating timer emits
 * the latest value on DefaultOutputPin once no input has arrived for longer than the configured
 * delay. Configure must run before the first input because it creates the timer.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Timers;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.SlowDowns
{
    public class SlowDownTextChangedEvent :
            IConfigure
    {
        public event Action<string> DefaultOutputPin;

        private double _DelayTime = 0.0;
        private DateTime _ModDat;
        private Timer _CheckTimer;
        private string _Value = null;

        public void Configure(object arg)
        {
            // _DelayTime sets the timer interval in milliseconds and is compared against
            // TotalMilliseconds when the timer fires.
            _DelayTime = AppDesignerConfig.Instance.GetValueAsDouble("DelayTextChangingsTime");
            _ModDat = DateTime.Now;
            _Value = null;
            _CheckTimer = new Timer(this._DelayTime);
            _CheckTimer.Elapsed += _CheckTimer_Elapsed;
        }

        private void _CheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var diff = DateTime.Now.Subtract(_ModDat);
            // Example with a 500 ms delay: inputs arrive at 0 and 300 ms. The tick at 500 sees 200
            // ms of quiet and waits. The tick at 1000 sees 700 ms, emits the value and stops the
            // timer.
            if (diff.TotalMilliseconds > _DelayTime && _Value != null)
            {
                _CheckTimer.Stop();
                try
                {
                    DefaultOutputPin(_Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    throw;
                }
            }
        }

        public void DefaultInputPin(string value)
        {
            _ModDat = DateTime.Now;
            _Value = value;
            if (!_CheckTimer.Enabled)
                this._CheckTimer.Start();
        }
    }
}
