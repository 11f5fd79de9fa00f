/*
 * Keeps controls and view models in step without WinForms data binding. Each binding reads and
 * writes through a property chain taken from a lambda (PropertyPath) and hooks events with local
 * handlers. Every subscription is paired with an undo action in one list, so Clear() or Dispose()
 * detaches them all at once in the order they were made. Link builds the value bindings: it pushes
 * from the view model to the control on creation and on PropertyChanged, and pushes back on the
 * control's changed event, with a shared flag stopping one push from starting the other.
 * AddCommand builds command bindings and re-reads the command on each refresh, so a replaced
 * command is followed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// The bindings of one view: a control property kept in step with a view-model property (both ways or one way)
    /// and controls that run a command and follow its enabled state. The view model's PropertyChanged for the
    /// property (or for all, as Update() raises it) refreshes the control; the control's "{Property}Changed" event
    /// (or PropertyChanged, for a source that has it) writes back.
    /// </summary>
    public class ControlBindings : IDisposable
    {
        /// <summary>
        /// Holds one undo action per subscription or registered helper, not one per binding. A
        /// two-way Link adds two, or one if the target has no matching event, so Count counts these
        /// actions.
        /// </summary>
        private readonly List<Action> _unbind = new List<Action>();
        /// <summary>
        /// Lists only bindings whose target is a Control; Link's undo action removes its entry
        /// again.
        /// </summary>
        private readonly List<Tuple<Control, object, PropertyPath>> _links = new List<Tuple<Control, object, PropertyPath>>();

        public int Count => _unbind.Count;

        /// <summary>Each bound control with the object and the property its value comes from (for x => x.A.B: A and "B").</summary>
        public IEnumerable<Tuple<Control, object, string>> BoundProperties =>
            _links.Select(x => Tuple.Create(x.Item1, x.Item3.GetOwner(x.Item2), x.Item3.LastName)).Where(x => x.Item2 != null).ToList();

        /// <summary>
        /// With the default OnValidation and a Control target, the value is written back on the
        /// control's Validated event rather than its "{Property}Changed" event. Without converters,
        /// values go through ConvertTo, so an int 5 bound to Text arrives as "5".
        /// </summary>
        public void AddBinding<TControl, TControlValue, TViewModel, TValue>(TControl control, Expression<Func<TControl, TControlValue>> controlProperty,
            TViewModel viewModel, Expression<Func<TViewModel, TValue>> viewModelProperty,
            Func<TValue, TControlValue> toControl = null, Func<TControlValue, TValue> toViewModel = null,
            DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnValidation, bool formattingEnabled = false)
            where TControl : class where TViewModel : class
        {
            Link(control, new PropertyPath(controlProperty), viewModel, new PropertyPath(viewModelProperty),
                ConvertWith(toControl), ConvertWith(toViewModel), dataSourceUpdateMode);
        }

        /// <summary>
        /// Here the first object is Link's target, and it is written back from through its own
        /// PropertyChanged. controlUpdateMode Never drops toSource and turns off pushes to it, so
        /// it never receives the view model's value, not even at first. viewModelUpdateMode Never
        /// maps to DataSourceUpdateMode.Never, so nothing is written back.
        /// </summary>
        public void AddNotifyPropertyChangedBinding<TSource, TSourceValue, TViewModel, TValue>(TSource source, Expression<Func<TSource, TSourceValue>> sourceProperty,
            TViewModel viewModel, Expression<Func<TViewModel, TValue>> viewModelProperty,
            Func<TValue, TSourceValue> toSource = null, Func<TSourceValue, TValue> toViewModel = null,
            ControlUpdateMode controlUpdateMode = ControlUpdateMode.OnPropertyChanged, ControlUpdateMode viewModelUpdateMode = ControlUpdateMode.OnPropertyChanged)
            where TSource : class, INotifyPropertyChanged where TViewModel : class
        {
            Link(source, new PropertyPath(sourceProperty), viewModel, new PropertyPath(viewModelProperty),
                controlUpdateMode == ControlUpdateMode.Never ? null : ConvertWith(toSource), ConvertWith(toViewModel),
                viewModelUpdateMode == ControlUpdateMode.Never ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnPropertyChanged,
                controlUpdateMode != ControlUpdateMode.Never);
        }

        /// <summary>
        /// Same binding without converters, so values only go through ConvertTo.
        /// </summary>
        public void AddNotifyPropertyChangedBinding<TSource, TSourceValue, TViewModel, TValue>(TSource source, Expression<Func<TSource, TSourceValue>> sourceProperty,
            TViewModel viewModel, Expression<Func<TViewModel, TValue>> viewModelProperty, ControlUpdateMode sourceUpdateMode, ControlUpdateMode viewModelUpdateMode)
            where TSource : class, INotifyPropertyChanged where TViewModel : class
        {
            AddNotifyPropertyChangedBinding(source, sourceProperty, viewModel, viewModelProperty, null, null, sourceUpdateMode, viewModelUpdateMode);
        }

        /// <summary>Runs the action now and each time the view model's property changes.</summary>
        public void AddActionBinding<TView, TViewModel, TValue>(TView view, TViewModel viewModel, Expression<Func<TViewModel, TValue>> property, Action<TView, TViewModel> action)
            where TViewModel : class
        {
            var path = new PropertyPath(property);
            void Changed(object sender, PropertyChangedEventArgs e)
            {
                // Only the first property of the chain is matched: for x => x.A.B the action runs
                // when "A" changes, not when B changes inside A. A null or empty name, meaning all
                // properties, also runs it.
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == path.RootName)
                    action(view, viewModel);
            }
            // A view model without PropertyChanged gets the single run below and no undo action.
            if (viewModel is INotifyPropertyChanged notify)
            {
                notify.PropertyChanged += Changed;
                _unbind.Add(() => notify.PropertyChanged -= Changed);
            }
            // Runs once now, so the view shows the current state before any change is raised.
            action(view, viewModel);
        }

        public void AddOneWayBinding<TControl, TControlValue, TViewModel, TValue>(TControl control, Expression<Func<TControl, TControlValue>> controlProperty,
            TViewModel viewModel, Expression<Func<TViewModel, TValue>> viewModelProperty, Func<TValue, TControlValue> toControl = null)
            where TControl : class where TViewModel : class
        {
            // DataSourceUpdateMode.Never keeps Link from hooking any control event, so the
            // control's value never flows back.
            Link(control, new PropertyPath(controlProperty), viewModel, new PropertyPath(viewModelProperty),
                ConvertWith(toControl), null, DataSourceUpdateMode.Never);
        }

        public void AddOneWayNotifyPropertyChangedBinding<TControl, TControlValue, TViewModel, TValue>(TControl control, Expression<Func<TControl, TControlValue>> controlProperty,
            TViewModel viewModel, Expression<Func<TViewModel, TValue>> viewModelProperty, Func<TValue, TControlValue> toControl)
            where TControl : class where TViewModel : class
        {
            // Same as AddOneWayBinding, except that here the converter has no default.
            AddOneWayBinding(control, controlProperty, viewModel, viewModelProperty, toControl);
        }

        /// <summary>Clicking the control runs the command; the control is enabled while the command can execute.</summary>
        public void AddCommandBinding(Control control, ICommand command, Bind bind)
        {
            // Binds Enabled only, and the command instance is fixed, so no view-model
            // notifications are watched.
            AddCommand(control, () => command, BindingOptions.Enabled, BindingOptions.None, null);
        }

        /// <summary>As above; a Toggle option (second) also shows the control only while the command can execute.</summary>
        public void AddCommandBinding(Control control, ICommand command, BindingOptions options = BindingOptions.Enabled, BindingOptions? visible = null)
        {
            // A null visible means None, so only Enabled follows the command.
            AddCommand(control, () => command, options, visible ?? BindingOptions.None, null);
        }

        /// <summary>
        /// Binds the command the view model holds in a property: clicking runs it and the control is enabled while it can
        /// execute; with Toggle as the second option the control is also shown only then. A null command disables (or
        /// hides) the control.
        /// </summary>
        public void AddCommandBinding<TViewModel>(Control control, TViewModel viewModel, Expression<Func<TViewModel, ICommand>> command,
            BindingOptions options = BindingOptions.Enabled, BindingOptions visible = BindingOptions.None) where TViewModel : class
        {
            // Compiled once. The getter is called again on each refresh and click, so assigning a
            // new command to the property rebinds the control at the view model's next
            // PropertyChanged.
            var getter = command.Compile();
            AddCommand(control, () => getter(viewModel), options, visible, viewModel as INotifyPropertyChanged);
        }

        /// <summary>Adds an action that Clear() runs, to undo a binding made by hand.</summary>
        public void Register(Action unbind)
        {
            _unbind.Add(unbind);
        }

        /// <summary>Keeps a helper (such as an error manager) until Clear() disposes it.</summary>
        public void Register(IDisposable helper)
        {
            // The helper's Dispose runs in turn with the other undo actions.
            _unbind.Add(helper.Dispose);
        }

        /// <summary>Binds the command as AddCommandBinding does and hands each command it shows to the action (to show its text).</summary>
        public void AddCommandBinding<TViewModel, TCommand>(Control control, TViewModel viewModel, Expression<Func<TViewModel, TCommand>> command,
            Action<TCommand> shown) where TViewModel : class where TCommand : class, ICommand
        {
            var getter = command.Compile();
            var notify = viewModel as INotifyPropertyChanged;
            // Binds Enabled only, with no visibility toggle.
            AddCommand(control, () => getter(viewModel), BindingOptions.Enabled, BindingOptions.None, notify);
            // Runs for every PropertyChanged of the view model, whatever property it names, and
            // skips a null command.
            void Show(object sender, PropertyChangedEventArgs e)
            {
                var current = getter(viewModel);
                if (current != null)
                    shown(current);
            }
            // Runs once at once, so the control shows the current command before any change.
            Show(null, null);
            if (notify != null)
            {
                notify.PropertyChanged += Show;
                _unbind.Add(() => notify.PropertyChanged -= Show);
            }
        }

        public void Clear()
        {
            // The list is copied and emptied before the actions run, so an undo action that
            // registers or clears again works on the new list, not on the one being walked. The
            // object can take new bindings afterwards.
            var unbind = _unbind.ToArray();
            _unbind.Clear();
            foreach (var action in unbind)
                action();
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// owner is null for the fixed-command overloads; then only the command's CanExecuteChanged
        /// refreshes the control.
        /// </summary>
        private void AddCommand(Control control, Func<ICommand> getCommand, BindingOptions options, BindingOptions visible, INotifyPropertyChanged owner)
        {
            // The command whose CanExecuteChanged this binding is hooked to; it changes when
            // getCommand returns another instance.
            ICommand current = null;
            void Refresh(object sender, EventArgs e)
            {
                var command = getCommand();
                // Suppose the view model sets its command property to a new object and raises
                // PropertyChanged: Refresh unhooks the old command and hooks the new one, so the
                // old one's events no longer reach this control.
                if (!ReferenceEquals(command, current))
                {
                    if (current != null)
                        current.CanExecuteChanged -= Refresh;
                    current = command;
                    if (current != null)
                        current.CanExecuteChanged += Refresh;
                }
                // A null command counts as not executable, so the control is disabled, and hidden
                // under Toggle or HideShowControl.
                var canExecute = command != null && command.CanExecute();
                control.Enabled = canExecute;
                if (visible == BindingOptions.Toggle || visible == BindingOptions.HideShowControl)
                    control.Visible = canExecute;
            }
            void Click(object sender, EventArgs e)
            {
                var command = getCommand();
                // CanExecute is asked again at click time, since the state may have changed after
                // the last refresh.
                if (command != null && command.CanExecute())
                    command.Execute();
            }
            // Adapts the PropertyChanged signature to Refresh; any property name triggers a
            // refresh.
            void OwnerChanged(object sender, PropertyChangedEventArgs e) => Refresh(sender, e);

            control.Click += Click;
            if (owner != null)
                owner.PropertyChanged += OwnerChanged;
            // Sets the initial Enabled and Visible state and hooks the first command.
            Refresh(null, EventArgs.Empty);
            _unbind.Add(() =>
            {
                control.Click -= Click;
                if (owner != null)
                    owner.PropertyChanged -= OwnerChanged;
                // Unhooks whichever command is current when Clear runs, not the one seen at
                // binding time.
                if (current != null)
                    current.CanExecuteChanged -= Refresh;
            });
        }

        private static Func<object, object> ConvertWith<TFrom, TTo>(Func<TFrom, TTo> convert)
        {
            if (convert == null)
                return null;
            // Lets a typed converter take boxed values. A value not of TFrom, null included, is
            // passed as default(TFrom), so a Func<int, string> given null receives 0.
            return x => convert(x is TFrom from ? from : default(TFrom));
        }

        private void Link(object target, PropertyPath targetPath, object source, PropertyPath sourcePath,
            Func<object, object> toTarget, Func<object, object> toSource, DataSourceUpdateMode updateMode, bool updateTarget = true)
        {
            // Shared by both directions: while one push runs, the other returns at once. Setting
            // the target's property can raise the event that triggers PushToSource, which would
            // write the same value straight back; the flag stops that echo.
            var updating = false;

            void PushToTarget()
            {
                // updateTarget is false only when AddNotifyPropertyChangedBinding was given
                // ControlUpdateMode.Never.
                if (updating || !updateTarget)
                    return;
                updating = true;
                try
                {
                    // A null anywhere in the view-model chain gives null, which SetValue turns
                    // into the target type's default when no converter is used.
                    var value = sourcePath.GetValue(source);
                    targetPath.SetValue(target, toTarget != null ? toTarget(value) : value);
                }
                finally
                {
                    updating = false;
                }
            }

            void PushToSource()
            {
                // Without a public setter on the last view-model property, the binding stays
                // one-way.
                if (updating || !sourcePath.CanWrite)
                    return;
                updating = true;
                try
                {
                    var value = targetPath.GetValue(target);
                    sourcePath.SetValue(source, toSource != null ? toSource(value) : value);
                }
                finally
                {
                    updating = false;
                }
            }

            void SourceChanged(object sender, PropertyChangedEventArgs e)
            {
                // Matches the first property name, as AddActionBinding does.
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == sourcePath.RootName)
                    PushToTarget();
            }

            var notifySource = source as INotifyPropertyChanged;
            if (notifySource != null)
                notifySource.PropertyChanged += SourceChanged;
            // link is null for a non-control target; List.Remove(null) then just returns false.
            var link = target is Control control ? Tuple.Create(control, source, sourcePath) : null;
            if (link != null)
                _links.Add(link);
            _unbind.Add(() =>
            {
                if (notifySource != null)
                    notifySource.PropertyChanged -= SourceChanged;
                _links.Remove(link);
            });

            // Never means no write-back, so no target event is hooked.
            if (updateMode != DataSourceUpdateMode.Never)
            {
                if (target is INotifyPropertyChanged notifyTarget)
                {
                    void TargetChanged(object sender, PropertyChangedEventArgs e)
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == targetPath.RootName)
                            PushToSource();
                    }
                    notifyTarget.PropertyChanged += TargetChanged;
                    _unbind.Add(() => notifyTarget.PropertyChanged -= TargetChanged);
                }
                else
                {
                    // Picks the event by name. With OnValidation on a Control it is "Validated";
                    // otherwise it is the first property's name plus "Changed", so Text gives
                    // TextChanged and Checked gives CheckedChanged. A type with no such public
                    // event gets no write-back, and no error is raised.
                    var eventName = updateMode == DataSourceUpdateMode.OnValidation && target is Control ? "Validated" : targetPath.RootName + "Changed";
                    var eventInfo = target.GetType().GetEvent(eventName);
                    if (eventInfo != null)
                    {
                        EventHandler handler = (s, e) => PushToSource();
                        // Builds a delegate of the event's own type from the closure's method. The
                        // event's handler type must accept (object, EventArgs-compatible)
                        // arguments, or CreateDelegate throws.
                        var typed = Delegate.CreateDelegate(eventInfo.EventHandlerType, handler.Target, handler.Method);
                        eventInfo.AddEventHandler(target, typed);
                        _unbind.Add(() => eventInfo.RemoveEventHandler(target, typed));
                    }
                }
            }

            // Pushes once at creation, so the target shows the view model's current value as soon
            // as the binding exists.
            PushToTarget();
        }

        /// <summary>A chain of properties read from an expression such as x => x.A.B.</summary>
        private sealed class PropertyPath
        {
            private readonly PropertyInfo[] _properties;

            /// <summary>
            /// Strips one UnaryExpression, such as the boxing conversion in x =&gt;
            /// (object)x.Count. It then walks the member accesses from the last back to the
            /// parameter, inserting each at the front, so the array runs root first.
            /// </summary>
            public PropertyPath(LambdaExpression expression)
            {
                var properties = new List<PropertyInfo>();
                var body = expression.Body;
                if (body is UnaryExpression unary)
                    body = unary.Operand;
                while (body is MemberExpression member)
                {
                    // Only properties are allowed: a field in the chain makes this cast throw
                    // InvalidCastException.
                    properties.Insert(0, (PropertyInfo)member.Member);
                    body = member.Expression;
                }
                // x => x, or a method call, leaves no property and is rejected here.
                if (properties.Count == 0)
                    throw new ArgumentException("The expression must name a property: " + expression, nameof(expression));
                _properties = properties.ToArray();
            }

            /// <summary>
            /// The name that PropertyChanged events are matched against.
            /// </summary>
            public string RootName => _properties[0].Name;

            public string LastName => _properties[_properties.Length - 1].Name;

            public bool CanWrite
            {
                get
                {
                    var last = _properties[_properties.Length - 1];
                    // A private or missing setter makes the path read-only, matching SetValue's
                    // check.
                    return last.CanWrite && last.GetSetMethod(false) != null;
                }
            }

            public object GetValue(object root)
            {
                var value = root;
                foreach (var property in _properties)
                {
                    // A null step in the chain ends the walk with null instead of throwing.
                    if (value == null)
                        return null;
                    value = property.GetValue(value, null);
                }
                return value;
            }

            /// <summary>The object that holds the last property, or null.</summary>
            public object GetOwner(object root)
            {
                var owner = root;
                // Walks all but the last property, so for a one-property path the owner is the
                // root itself.
                for (var i = 0; i < _properties.Length - 1 && owner != null; i++)
                    owner = _properties[i].GetValue(owner, null);
                return owner;
            }

            public void SetValue(object root, object value)
            {
                var owner = root;
                for (var i = 0; i < _properties.Length - 1 && owner != null; i++)
                    owner = _properties[i].GetValue(owner, null);
                var last = _properties[_properties.Length - 1];
                // A null intermediate object, or no public setter, makes the write a silent no-op.
                if (owner == null || last.GetSetMethod(false) == null)
                    return;
                last.SetValue(owner, ConvertTo(value, last.PropertyType), null);
            }

            private static object ConvertTo(object value, Type type)
            {
                if (value == null)
                    return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
                if (type.IsInstanceOfType(value))
                    return value;
                var underlying = Nullable.GetUnderlyingType(type) ?? type;
                if (underlying.IsEnum)
                    return value is string text ? Enum.Parse(underlying, text) : Enum.ToObject(underlying, value);
                if (underlying == typeof(string))
                    return Convert.ToString(value);
                // Anything else goes through Convert.ChangeType to the underlying type: "42" for
                // an int? property becomes 42, and a string that does not parse throws.
                return Convert.ChangeType(value, underlying);
            }
        }
    }
}
