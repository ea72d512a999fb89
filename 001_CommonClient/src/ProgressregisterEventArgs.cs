using System;

namespace Common.Client
{
    /// <summary>
    /// Carries a progress percentage to event handlers.
    /// </summary>
    public class ProgressRegisterEventArgs : EventArgs
    {
        private double percentage;

        /// <summary>
        ///     Percentage.
        /// </summary>
        public double Percentage
        {
            get { return percentage; }
            set { percentage = value; }
        }
    }
}
