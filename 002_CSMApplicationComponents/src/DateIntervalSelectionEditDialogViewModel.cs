/*
 * Dialog that edits a TimeIntervalSelectionViewModel either as an exact Since/Till range or as a
 * count of recent days. The constructor copies the current selection in, choosing the mode from
 * the target's Mode, and then registers validation for the day count. The setters keep the two
 * mode flags mutually exclusive, and each change of mode or day count re-runs all checks and
 * updates CanAccept. On accept, the range is passed to DateTimeUtils.CorrectInterval and the
 * result is written back to the target as Exact or LastDays.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using CSM.Common;
using CSM.Controls;
using CSM.Application.Components.Properties;

namespace CSM.Application.Components
{
    /// <summary>
    /// The date edit dialog interaction logic
    /// </summary>
    public class DateIntervalSelectionEditDialogViewModel : DialogViewModel, IDataErrorInfo
    {
        private readonly TimeIntervalSelectionViewModel _intervalSelectionViewModel;

        private bool _isExactMode;
        private DateTime _since;
        private DateTime _till;
        private bool _isRelativeMode;
        /// <summary>
        /// Starts at 1 and is overwritten in the constructor when the target is not in exact mode.
        /// </summary>
        private int _relativeModeDaysCount = 1;

        private readonly DataErrorInfoHandler _dataErrorInfoHandler = new DataErrorInfoHandler();

        /// <summary>
        /// Counts above this produce an error message.
        /// </summary>
        private const int MaxRelativeModeDaysCount = 2500;

        public DateIntervalSelectionEditDialogViewModel(TimeIntervalSelectionViewModel intervalSelectionViewModel)
        {
            Title = Resources.STR_DateIntervalSelectionEditDialogViewModel_Title;

            _intervalSelectionViewModel = intervalSelectionViewModel;

            _isExactMode = _intervalSelectionViewModel.Mode == TimeIntervalSelectionMode.Exact;
            if (_isExactMode)
            {
                _since = _intervalSelectionViewModel.ExactTimeInterval.FirstTime;
                _till = _intervalSelectionViewModel.ExactTimeInterval.LastTime;
            }

            _isRelativeMode = !_isExactMode;
            if (_isRelativeMode)
            {
                // In relative mode the exact fields still get values: with UtcNow at 10:00 on day
                // D, Till is D at 00:00 and Since is D-1 at 00:00.
                _till = DateTime.UtcNow.Date;
                _since = _till - TimeSpan.FromDays(1);
                // Assigned through the property, so its setter runs before the handler below has
                // been registered.
                RelativeModeDaysCount = _intervalSelectionViewModel.TimeUnitCount;
            }

            _dataErrorInfoHandler.RegisterHandler(nameof(RelativeModeDaysCount), RelativeModeDaysCountErrorHandler);
        }

        public bool IsExactMode
        {
            get => _isExactMode;
            set
            {
                if (!SetProperty(ref _isExactMode, value))
                {
                    return;
                }

                // Only setting true clears the other flag; setting false leaves IsRelativeMode
                // unchanged.
                if (_isExactMode)
                {
                    IsRelativeMode = false;
                }
            }
        }

        public DateTime Since
        {
            get => _since;
            set => SetProperty(ref _since, value);
        }

        public DateTime Till
        {
            get => _till;
            set => SetProperty(ref _till, value);
        }

        public bool IsRelativeMode
        {
            get => _isRelativeMode;
            set
            {
                if (!SetProperty(ref _isRelativeMode, value))
                {
                    return;
                }

                // Re-validates because the day-count check depends on the mode: for example, a
                // count of 3000 is an error in relative mode and ignored otherwise.
                _dataErrorInfoHandler.CheckAllErrors();
                CanAccept = _dataErrorInfoHandler.IsValid;

                if (_isRelativeMode)
                {
                    // Assigning false to IsExactMode does nothing further in its setter.
                    IsExactMode = false;
                }
            }
        }

        public int RelativeModeDaysCount
        {
            get => _relativeModeDaysCount;
            set
            {
                if (SetProperty(ref _relativeModeDaysCount, value))
                {
                    _dataErrorInfoHandler.CheckAllErrors();
                    CanAccept = _dataErrorInfoHandler.IsValid;
                }
            }
        }

        public string this[string columnName] => _dataErrorInfoHandler.CheckError(columnName);

        public string Error { get; } = null;

        protected override FrameworkElement CreateDefaultView()
        {
            return new DateIntervalSelectionEditDialogView();
        }

        protected override void OnAccept()
        {
            // Since and Till are passed through CorrectInterval before either mode writes back.
            DateTimeUtils.CorrectInterval(this, x => x.Since, x => x.Till, true);

            if (IsExactMode)
            {
                _intervalSelectionViewModel.Mode = TimeIntervalSelectionMode.Exact;
                _intervalSelectionViewModel.ExactTimeInterval = new TimeInterval(Since, Till);
            }
            else
            {
                // The relative choice is stored as LastDays with the day count as TimeUnitCount.
                _intervalSelectionViewModel.Mode = TimeIntervalSelectionMode.LastDays;
                _intervalSelectionViewModel.TimeUnitCount = RelativeModeDaysCount;
            }

            // Runs after the target has been updated.
            base.OnAccept();
        }

        private string RelativeModeDaysCountErrorHandler()
        {
            if (!IsRelativeMode)
            {
                return null;
            }

            // For example, 2501 is an error and 2500 passes; zero and negative counts fail the
            // next check.
            if (RelativeModeDaysCount > MaxRelativeModeDaysCount)
            {
                return string.Format(Resources.STR_DateIntervalSelectionEditDialogViewModel_TooBigDaysCount, MaxRelativeModeDaysCount);
            }

            if (RelativeModeDaysCount <= 0)
            {
                return string.Format(Resources.STR_DateIntervalSelectionEditDialogViewModel_WrongTimeUnitCount);
            }

            return null;
        }
    }
}
