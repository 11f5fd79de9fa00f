/*
 * Holds an interval selection: either an exact TimeInterval, or a relative mode (LastHours or
 * LastDays) with a count of units. GetInterval turns the selection into a concrete interval at
 * call time. GetPersistentData and SetPersistentData convert it to and from a data contract.
 * EditCommand opens the edit dialog, which writes accepted values back into this instance's
 * properties.
 */
using CSM.Application.Components.DataContracts;
using CSM.Common;
using CSM.Common.Extensions;
using CSM.Controls.Behaviors;
using CSM.Controls.MVVM;
using System;
using System.Collections.Generic;

namespace CSM.Application.Components
{
    public class TimeIntervalSelectionViewModel : ViewModel
    {
        public TimeIntervalSelectionViewModel()
        {
            // The command runs OnEdit, passing the command's sender on as the owner argument for
            // the dialog.
            this.EditCommand = new WindowRelayCommand(this.OnEdit);
        }

        public TimeIntervalSelectionMode Mode
        {
            get => _mode;
            set => SetProperty(ref _mode, value);
        }

        public TimeInterval ExactTimeInterval
        {
            get => _exactTimeInterval;
            set => SetProperty(ref _exactTimeInterval, value);
        }

        public int TimeUnitCount
        {
            get => _timeUnitCount;
            set => SetProperty(ref _timeUnitCount, value);
        }

        public WindowRelayCommand EditCommand { get; }

        public virtual TimeInterval GetInterval()
        {
            switch (this.Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    return this.ExactTimeInterval;

                case TimeIntervalSelectionMode.LastHours:
                case TimeIntervalSelectionMode.LastDays:
                    // A relative interval is computed fresh on each call. It ends at the current
                    // UTC time and starts one unit length, multiplied through Multiply by
                    // TimeUnitCount, earlier. Two calls therefore return different intervals.
                    var till = DateTime.UtcNow;
                    return new TimeInterval(till - GetTimeUnitLength().Multiply(TimeUnitCount), till);

                default:
                    throw new NotImplementedException();
            }
        }

        public TimeIntervalSelectionDataContract GetPersistentData()
        {
            var contract = new TimeIntervalSelectionDataContract()
            {
                Mode = (int)this.Mode
            };

            // Only the fields for the current mode are filled in. Any other mode throws, and no
            // contract is returned.
            switch (this.Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    contract.FirstTime = _exactTimeInterval.FirstTime;
                    contract.LastTime = _exactTimeInterval.LastTime;
                    break;

                case TimeIntervalSelectionMode.LastHours:
                case TimeIntervalSelectionMode.LastDays:
                    contract.TimeUnitCount = _timeUnitCount;
                    break;

                default:
                    throw new NotImplementedException();
            }

            return contract;
        }

        public bool SetPersistentData(TimeIntervalSelectionDataContract contract)
        {
            TimeIntervalSelectionMode mode;
            // If Mode cannot be converted, the selection falls back to LastDays with 7 units. The
            // method then returns false so the caller knows the stored data was not used.
            if (!contract.Mode.TryCast(out mode, TimeIntervalSelectionMode.Exact))
            {
                this.Mode = TimeIntervalSelectionMode.LastDays;
                this.TimeUnitCount = 7;
                return false;
            }

            this.Mode = mode;

            // A converted mode other than these three changes only Mode and leaves the interval
            // and count as they were.
            switch (this.Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    this.ExactTimeInterval = new TimeInterval(contract.FirstTime, contract.LastTime);
                    break;

                case TimeIntervalSelectionMode.LastHours:
                    this.TimeUnitCount = contract.TimeUnitCount;
                    break;

                case TimeIntervalSelectionMode.LastDays:
                    // LastDays clamps non-positive counts, so a stored 0 or -3 becomes 1.
                    // LastHours takes the stored count unchanged.
                    this.TimeUnitCount = contract.TimeUnitCount <= 0 ? 1 : contract.TimeUnitCount;
                    break;
            }

            return true;
        }

        protected TimeSpan GetTimeUnitLength()
        {
            // The lookup maps LastHours to 1 hour and LastDays to 1 day. Exact and any other mode
            // throw InvalidOperationException.
            if (!TimeUnitLengths.TryGetValue(this.Mode, out var length))
            {
                throw new InvalidOperationException();
            }

            return length;
        }

        private static readonly Dictionary<TimeIntervalSelectionMode, TimeSpan> TimeUnitLengths = new Dictionary<TimeIntervalSelectionMode, TimeSpan>()
            {
                { TimeIntervalSelectionMode.LastHours, TimeSpan.FromHours(1) },
                { TimeIntervalSelectionMode.LastDays, TimeSpan.FromDays(1) },
            };

        protected virtual void OnEdit(object sender, object args)
        {
            // The dialog edits copies of this instance's values and writes them back to it when
            // accepted.
            var viewModel = new TimeIntervalSelectionEditDialogViewModel(this);
            viewModel.ShowDialog(sender);
        }

        #region Members

        private TimeInterval _exactTimeInterval;

        /// <summary>
        /// A new instance starts as the last 1 day.
        /// </summary>
        private TimeIntervalSelectionMode _mode = TimeIntervalSelectionMode.LastDays;

        private int _timeUnitCount = 1;

        #endregion
    }
}
