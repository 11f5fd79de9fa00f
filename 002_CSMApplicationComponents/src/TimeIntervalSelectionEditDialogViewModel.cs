/*
 * A dialog view model for editing a TimeIntervalSelectionViewModel, either as an exact Since–Till
 * range or as a relative mode with a unit count. The constructor copies the source's current
 * values into local fields, and the user edits those copies. OnAccept writes them back to the
 * source, so a dialog that is never accepted leaves the source unchanged. Validation runs through
 * a DataErrorInfoHandler that backs the IDataErrorInfo indexer. It also drives CanAccept whenever
 * the unit count changes.
 */
using CSM.Application.Components.Properties;
using CSM.Common;
using CSM.Common.Extensions;
using CSM.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace CSM.Application.Components
{
    public class TimeIntervalSelectionEditDialogViewModel : DialogViewModel, IDataErrorInfo
    {
        public List<TimeIntervalSelectionMode> RelativeModes { get; } =  EnumHelper.GetValues<TimeIntervalSelectionMode>(TimeIntervalSelectionMode.Exact);

        public TimeIntervalSelectionEditDialogViewModel(TimeIntervalSelectionViewModel intervalSelectionViewModel)
        {
            this.Title = Resources.STR_TimeIntervalSelectionEditDialogViewModel_Title;

            _intervalSelectionViewModel = intervalSelectionViewModel;
            // The two mode flags start as opposites of each other, so exactly one of them is true
            // after construction.
            _isExactMode = _intervalSelectionViewModel.Mode == TimeIntervalSelectionMode.Exact;
            if (_isExactMode)
            {
                _since = _intervalSelectionViewModel.ExactTimeInterval.FirstTime;
                _till = _intervalSelectionViewModel.ExactTimeInterval.LastTime;
            }

            _isRelativeMode = !_isExactMode;
            if (_isRelativeMode)
            {
                // A relative source gives the exact fields a placeholder range: the 12 hours
                // ending now, in UTC. Switching to exact mode then starts from a usable range. An
                // exact source leaves the relative fields at their field defaults, LastDays and 1.
                _till = DateTime.UtcNow;
                _since = _till - TimeSpan.FromHours(12);
                this.RelativeMode = _intervalSelectionViewModel.Mode;
                this.RelativeModeTimeUnitCount = _intervalSelectionViewModel.TimeUnitCount;
            }

            // This links the count's validation message to the property name that WPF passes to
            // the indexer.
            _dataErrorInfoHandler.RegisterHandler("RelativeModeTimeUnitCount", this.RelativeModeTimeUnitCountErrorHandler);
        }

        protected override FrameworkElement CreateDefaultView()
        {
            return new TimeIntervalSelectionEditDialogView();
        }

        protected override void OnAccept()
        {
            // Since and Till go through CorrectInterval before they are copied, so the source
            // receives the corrected range.
            DateTimeUtils.CorrectInterval(this, x => x.Since, x => x.Till, true);

            // Any state where IsExactMode is false is written back as relative, including the
            // state where both flags are false.
            if (this.IsExactMode)
            {
                _intervalSelectionViewModel.Mode = TimeIntervalSelectionMode.Exact;
                _intervalSelectionViewModel.ExactTimeInterval = new TimeInterval(this.Since, this.Till);
            }
            else
            {
                _intervalSelectionViewModel.Mode = this.RelativeMode;
                _intervalSelectionViewModel.TimeUnitCount = this.RelativeModeTimeUnitCount;
            }

            // The base accept runs only after the source has been updated.
            base.OnAccept();
        }

        private string RelativeModeTimeUnitCountErrorHandler()
        {
            if (!this.IsRelativeMode)
            {
                return null;
            }

            // Counts of zero or less are rejected only while relative mode is selected. In exact
            // mode the handler ignores the count.
            if (this.RelativeModeTimeUnitCount <= 0)
            {
                return string.Format(Resources.STR_TimeIntervalSelectionEditDialogViewModel_WrongTimeUnitCount);
            }

            return null;
        }

        #region Exact editing

        public bool IsExactMode
        {
            get => _isExactMode;
            set
            {
                if (!SetProperty(ref _isExactMode, value))
                {
                    return;
                }

                // The early return when nothing changed keeps the two setters from calling each
                // other endlessly. Setting exact to true clears relative, and the relative setter
                // then stops because it acts only on true. Setting a flag to false does not set
                // the other flag.
                if (_isExactMode)
                {
                    this.IsRelativeMode = false;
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

        #endregion 

        #region Relative editing

        public bool IsRelativeMode
        {
            get => _isRelativeMode;
            set
            {
                if (!SetProperty(ref _isRelativeMode, value))
                {
                    return;
                }

                if (_isRelativeMode)
                {
                    this.IsExactMode = false;
                }
            }
        }

        public TimeIntervalSelectionMode RelativeMode
        {
            get => _relativeMode;
            set => SetProperty(ref _relativeMode, value);
        }

        public int RelativeModeTimeUnitCount
        {
            get => _relativeModeTimeUnitCount;
            set
            {
                // Only a real change re-runs every registered check and refreshes CanAccept. For
                // example, entering 0 in relative mode disables accepting until the count is
                // positive again.
                if (SetProperty(ref _relativeModeTimeUnitCount, value))
                {
                    _dataErrorInfoHandler.CheckAllErrors();
                    this.CanAccept = _dataErrorInfoHandler.IsValid;
                }
            }
        }

        #endregion

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                return _dataErrorInfoHandler.CheckError(columnName);
            }
        }

        /// <summary>
        /// This always returns null. Per-property messages come only from the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Members

        private readonly TimeIntervalSelectionViewModel _intervalSelectionViewModel;
        private readonly DataErrorInfoHandler _dataErrorInfoHandler = new DataErrorInfoHandler();

        private bool _isExactMode;
        private DateTime _since;
        private DateTime _till;
        private bool _isRelativeMode;
        private TimeIntervalSelectionMode _relativeMode = TimeIntervalSelectionMode.LastDays;
        private int _relativeModeTimeUnitCount = 1;

        #endregion
    }
}
