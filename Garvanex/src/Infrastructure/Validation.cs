using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Infrastructure.Validation
{
    public enum ValidationSeverity
    {
        Info,
        Warning,
        Error
    }

    /// <summary>A broken rule: the property it is about, its message and how serious it is.</summary>
    public class ValidationError
    {
        public ValidationError(string propertyName, string message, ValidationSeverity severity)
        {
            PropertyName = propertyName;
            Message = message;
            Severity = severity;
        }

        public string PropertyName { get; private set; }
        public string Message { get; private set; }
        public ValidationSeverity Severity { get; private set; }
    }

    /// <summary>Marks a property whose changes count as a change of the view model's state.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrackChangesAttribute : Attribute
    {
    }

    public static class ValidationHelpers
    {
        public static bool IsValidPort(int port)
        {
            return port > 0 && port <= 65535;
        }

        /// <summary>A \\server\share path, with an optional rest.</summary>
        public static bool IsValidUncPath(string path)
        {
            return !string.IsNullOrEmpty(path) && Regex.IsMatch(path, @"^\\\\[^\\/:*?""<>|]+\\[^\\/:*?""<>|]+(\\[^/:*?""<>|]*)*$");
        }

        /// <summary>A rooted local path without invalid characters.</summary>
        public static bool IsValidLocalPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            return Regex.IsMatch(path, @"^[A-Za-z]:\\") || path.StartsWith("/", StringComparison.Ordinal);
        }

        /// <summary>A relative path whose names hold no invalid characters and do not climb out with "..".</summary>
        public static bool IsValidRelativePath(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path))
                return false;
            return path.Split('\\', '/').All(x => x.Length > 0 && x != ".." && x.IndexOfAny(Path.GetInvalidFileNameChars()) < 0);
        }
    }
}

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view model with validation rules on its properties and registered sub-models: IsValid holds while no Error
    /// rule (of its own or of a sub-model) is broken; Validate() also keeps the broken rules in Validation.
    /// Update() raises Updating and StateChanged.
    /// </summary>
    /// <summary>When a view model checks its rules and how it shows their errors.</summary>
    [Flags]
    public enum ValidationType
    {
        None = 0,
        OnChange = 1,
        OnDataBinding = 2,
        Update = 4,
        SilentExt = 8,
        YellowExclamation = 16
    }

    public class ValidatableViewModel : ViewModel
    {
        private readonly List<Func<ValidationError>> _rules = new List<Func<ValidationError>>();
        private readonly List<Func<ValidatableViewModel>> _subModels = new List<Func<ValidatableViewModel>>();
        private IReadOnlyList<ValidationError> _validation = new ValidationError[0];

        public event EventHandler Updating;

        public event EventHandler StateChanged;

        [NotifyPropertyChanged(false)]
        public bool IsValid => Evaluate().All(x => x.Severity != ValidationSeverity.Error);

        /// <summary>The rules that were broken at the last Validate().</summary>
        public IReadOnlyList<ValidationError> Errors => _validation;

        /// <summary>When the rules are checked and how their errors show.</summary>
        [NotifyPropertyChanged(false)]
        public ValidationType Validation { get; set; }

        /// <summary>Checks the rules (keeping the broken ones in Errors) and updates.</summary>
        public virtual void UpdateState()
        {
            Validate();
            Update();
        }

        public void AddValidationRule<TProperty, TTarget>(Expression<Func<TProperty>> property, Func<TTarget> target, Func<TTarget, bool> isValid,
            Func<TTarget, string> message, ValidationSeverity severity = ValidationSeverity.Error)
        {
            var name = PropertyName(property);
            _rules.Add(() =>
            {
                var value = target();
                return isValid(value) ? null : new ValidationError(name, message(value), severity);
            });
        }

        /// <summary>Makes the sub-model's rules part of this view model's, and its changes an update of this one.</summary>
        public void RegisterSubModel<T>(Func<T> subModel) where T : ValidatableViewModel
        {
            _subModels.Add(subModel);
            var model = subModel();
            if (model != null)
                model.StateChanged += (s, e) => Update();
        }

        public bool Validate()
        {
            foreach (var subModel in _subModels.Select(x => x()).Where(x => x != null))
                subModel.Validate();
            _validation = Evaluate().ToArray();
            OnPropertyChanged(nameof(Errors));
            return _validation.All(x => x.Severity != ValidationSeverity.Error);
        }

        public IEnumerable<ValidationError> GetErrors(string propertyName)
        {
            return Evaluate().Where(x => x.PropertyName == propertyName);
        }

        /// <summary>Whether the model is this one or one of its sub-models, at any depth.</summary>
        public bool Covers(ValidatableViewModel model)
        {
            return ReferenceEquals(model, this) || _subModels.Select(x => x()).Any(x => x != null && x.Covers(model));
        }

        public override void Update()
        {
            Updating?.Invoke(this, EventArgs.Empty);
            base.Update();
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        private IEnumerable<ValidationError> Evaluate()
        {
            foreach (var rule in _rules)
            {
                var error = rule();
                if (error != null)
                    yield return error;
            }
            foreach (var subModel in _subModels.Select(x => x()).Where(x => x != null))
            {
                foreach (var error in subModel.Evaluate())
                    yield return error;
            }
        }

        private static string PropertyName(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return (body as MemberExpression)?.Member.Name;
        }
    }

    /// <summary>A date and time edited as a date part and a time part.</summary>
    public class DateTimeProperty : ValidatableViewModel
    {
        private DateTime _value;

        public DateTime Value
        {
            get { return _value; }
            set
            {
                if (SetProperty(ref _value, value))
                {
                    OnPropertyChanged(nameof(Date));
                    OnPropertyChanged(nameof(Time));
                    Update();
                }
            }
        }

        public DateTime Date
        {
            get { return _value.Date; }
            set { Value = value.Date + _value.TimeOfDay; }
        }

        public DateTime Time
        {
            get { return _value; }
            set { Value = _value.Date + value.TimeOfDay; }
        }
    }

    /// <summary>One input of a dialog: its value, whether it applies, its length limit and its description.</summary>
    public class DialogField<T> : ValidatableViewModel
    {
        private T _value;
        private bool _isApplicable = true;

        public T ValueT
        {
            get { return _value; }
            set
            {
                if (SetProperty(ref _value, value))
                {
                    OnPropertyChanged(nameof(Value));
                    Update();
                }
            }
        }

        public object Value
        {
            get { return _value; }
            set { ValueT = value is T typed ? typed : default(T); }
        }

        public bool IsApplicable
        {
            get { return _isApplicable; }
            set { SetProperty(ref _isApplicable, value); }
        }

        public int MaxLength { get; set; }

        public string Description { get; set; }
    }
}
