using System;
using System.Threading;

namespace Melvitia.CommService.Common
{
    /// <summary>
    /// Keeps a device's clock running between readings: once a second it reports the device time
    /// of the last reading advanced by the PC time elapsed since.
    /// </summary>
    public class DeviceDateTimeTimer : IDisposable
    {
        #region Variables

        private readonly object locker = new object();

        private DateTime lastDeviceTime;

        private DateTime lastPCTime;

        private Timer timer;

        #endregion Variables

        #region Events

        /// <summary>
        /// Raised once a second (on a pool thread) with the current device time.
        /// </summary>
        public event EventHandler<NewTimeEventArgs> NewTimeEvent;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Creates the timer from a reading of the device time.
        /// </summary>
        /// <param name="deviceTime">Device time read.</param>
        /// <param name="pcTime">PC time when it was read.</param>
        public DeviceDateTimeTimer(DateTime deviceTime, DateTime pcTime)
        {
            ActualizeLastTimeReaded(deviceTime, pcTime);
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Starts reporting the time, at once and then every second.
        /// </summary>
        public void Start()
        {
            timer = new Timer(Tick, null, 0, 1000);
        }

        /// <summary>
        /// Takes a new reading of the device time.
        /// </summary>
        /// <param name="deviceTime">Device time read.</param>
        /// <param name="pcTime">PC time when it was read.</param>
        public void ActualizeLastTimeReaded(DateTime deviceTime, DateTime pcTime)
        {
            lock (locker)
            {
                lastDeviceTime = deviceTime;
                lastPCTime = pcTime;
            }
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
        }

        #endregion Public methods

        #region Private methods

        private void Tick(object state)
        {
            DateTime time;
            lock (locker)
            {
                time = lastDeviceTime + (DateTime.Now - lastPCTime);
            }

            EventHandler<NewTimeEventArgs> handler = NewTimeEvent;
            if (handler != null)
            {
                handler(this, new NewTimeEventArgs(time));
            }
        }

        #endregion Private methods
    }

    /// <summary>
    /// Current device time of a <see cref="DeviceDateTimeTimer"/>.
    /// </summary>
    public class NewTimeEventArgs : EventArgs
    {
        #region Variables

        private readonly DateTime time;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        /// <param name="time">Current device time.</param>
        public NewTimeEventArgs(DateTime time)
        {
            this.time = time;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the current device time.</summary>
        public DateTime Time
        {
            get { return time; }
        }

        #endregion Properties
    }
}
