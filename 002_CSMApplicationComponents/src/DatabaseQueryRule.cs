/*
 * Base view model for one query rule. It holds the column definition, the user's Input text and
 * whether that input is shown. Validation is reported through IDataErrorInfo by handing each
 * property lookup to a DataErrorInfoHandler, on which subclasses register their handlers. When the
 * handler's validity changes, IsValid is raised again so bindings and the group tree see the new
 * state.
 */
using System.ComponentModel;
using CSM.Common;
using CSM.Controls.MVVM;

namespace CSM.Application.Components
{
    /// <summary>
    /// Represents database query rule
    /// Where TColumnDefinition is an ColumnDefinition of DataBase.
    /// </summary>
    public class DatabaseQueryRule<TColumnDefinition> : ViewModel, IDatabaseQueryRule, IDataErrorInfo where TColumnDefinition : DatabaseQueryColumnDefinition
    {
        public DataErrorInfoHandler DataErrorInfoHandler { get; } = new DataErrorInfoHandler();
        private string _input = string.Empty;
        private bool _isInputAvailable = true;

        public DatabaseQueryRule(TColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition;
            // Subscribed in the constructor, so IsValid notifications work from the first
            // validation onward.
            DataErrorInfoHandler.IsValidChanged += OnIsValidChanged;
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public TColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Input from user
        /// </summary>
        public string Input
        {
            get => _input;
            set => SetProperty(ref _input, value);
        }

        /// <summary>
        /// Input's visibility
        /// </summary>
        public bool IsInputAvailable
        {
            get => _isInputAvailable;
            set => SetProperty(ref _isInputAvailable, value);
        }

        /// <inheritdoc />
        DatabaseQueryColumnDefinition IDatabaseQueryRule.ColumnDefinition => ColumnDefinition;

        /// <inheritdoc />
        public bool IsValid => DataErrorInfoHandler.IsValid;

        /// <summary>
        /// Initialization
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Error is always null; messages for each property come only from the indexer.
        /// </summary>
        public string Error { get; } = null;

        /// <summary>
        /// Bindings ask with a property name such as "Input", and the handler runs whatever was
        /// registered for that name.
        /// </summary>
        public string this[string columnName] => DataErrorInfoHandler.CheckError(columnName);

        private void OnIsValidChanged(object sender, System.EventArgs e)
        {
            RaisePropertyChanged(nameof(IsValid));
        }
    }
}
