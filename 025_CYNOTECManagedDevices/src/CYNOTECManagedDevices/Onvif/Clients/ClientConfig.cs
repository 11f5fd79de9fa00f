/*
 * Holds the per-device authentication flags and the clock offset between this server and the
 * device, guarded by one lock so several threads can read and change them. Time conversion adds or
 * subtracts the offset, and Clone copies both values in one locked step.
 */
using System;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    using System.Diagnostics;

    [DebuggerDisplay("TimeDifference = {TimeOffset}, AuthenticationType = {AuthenticationOptions}")]
    internal class ClientConfig
    {
        #region Fields

        /// <summary>
        /// One monitor for both fields, so Clone sees a consistent pair.
        /// </summary>
        private readonly object _lock = new object();

        private AuthentificationOptions _authenticationOptions;

        /// <summary>
        /// Device time minus server time; positive when the device clock runs ahead.
        /// </summary>
        private TimeSpan _timeOffset;

        #endregion // Fields

        #region Constructors and Destructors

        public ClientConfig(AuthentificationOptions authenticationOptions, TimeSpan timeOffset)
        {
            _authenticationOptions = authenticationOptions;
            _timeOffset = timeOffset;
        }

        #endregion // Constructors and Destructors

        #region Public Properties

        public AuthentificationOptions AuthenticationOptions
        {
            get
            {
                lock (_lock)
                {
                    return _authenticationOptions;
                }
            }

            set
            {
                lock (_lock)
                {
                    _authenticationOptions = value;
                }
            }
        }

        public TimeSpan TimeOffset
        {
            get
            {
                lock (_lock)
                {
                    return _timeOffset;
                }
            }

            set
            {
                lock (_lock)
                {
                    _timeOffset = value;
                }
            }
        }

        #endregion // Public Properties

        #region Public Methods and Operators

        public ClientConfig Clone()
        {
            lock (_lock)
            {
                // The property getters take the same lock again; monitors are re-entrant, so this
                // does not deadlock.
                return new ClientConfig(AuthenticationOptions, TimeOffset);
            }
        }

        /// <summary>
        /// Example: with an offset of +5 seconds, server time 10:00:00 becomes device time
        /// 10:00:05; ToServerTime reverses it.
        /// </summary>
        public DateTime ToDeviceTime(DateTime serverTime)
        {
            return serverTime.Add(TimeOffset);
        }

        public DateTime ToServerTime(DateTime deviceTime)
        {
            // Reads the offset once under the lock, so a concurrent change applies either fully or
            // not at all.
            return deviceTime.Subtract(TimeOffset);
        }

        /// <summary>
        /// Update AuthenticateOptions Flags with given AuthenticationOptions
        /// </summary>
        /// <param name="authentication"> AuthenticationOption which needs to be updated </param>
        /// <param name="value"> true will result in setting the flag, false in clearing </param>
        public void UpdateAuthenticationOptionsFlags(AuthentificationOptions authentication, bool value)
        {
            lock (_lock)
            {
                if (value)
                {
                    // Or-ing adds the bits of the given flag while keeping any others already set.
                    _authenticationOptions |= authentication;
                }
                else
                {
                    // And-ing with the complement clears only the given bits; clearing an unset
                    // flag leaves the value unchanged.
                    _authenticationOptions &= ~authentication;
                }
            }
        }

        #endregion // Public Methods and Operators
    }
}
