using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Views.Wizards
{

    /// <summary>
    /// One page of a wizard: its view kind (an enum value whose View attribute names the page view) and the delegates
    /// that decide and do its navigation. A missing can-execute delegate means the command is disabled on the step.
    /// </summary>
    public class WizardStep
    {
        public Enum ViewKind { get; set; }

        /// <summary>What the step allows; None allows every command its delegates enable.</summary>
        public WizardViewModelBase.Commands Commands { get; set; }

        /// <summary>Any value the wizard keeps with the step.</summary>
        public object Tag { get; set; }

        /// <summary>Runs each time the step becomes the current one; it gets the index of the step the wizard comes from.</summary>
        public Action<int> EnterDelegate { get; set; }

        /// <summary>Runs when the wizard leaves the step.</summary>
        public Action OnExit { get; set; }

        /// <summary>Runs for Cancel instead of closing the wizard.</summary>
        public Action CancelDelegate { get; set; }

        public Func<bool> CanExecuteNextStepDelegate { get; set; }
        public Func<bool> CanExecutePreviousStepDelegate { get; set; }
        public Func<bool> CanExecuteCancelDelegate { get; set; }
        public Func<bool> CanExecuteExitDelegate { get; set; }

        /// <summary>Runs before Next leaves the step; false keeps the wizard on it.</summary>
        public Func<bool> OnForward { get; set; }

        /// <summary>Runs before Cancel closes the wizard; false keeps it open.</summary>
        public Func<bool> OnCancel { get; set; }

        /// <summary>Whether the step is counted in the wizard's numbered progress, and in which group.</summary>
        public bool IsIndexed { get; set; }
        public int IndexGroup { get; set; }
        public bool IsRequired { get; set; }

        /// <summary>Whether the step allows the command; a step may name it as the button (Next) or as the move (ExecuteNextStep).</summary>
        public bool Allows(WizardViewModelBase.Commands command)
        {
            return Commands == WizardViewModelBase.Commands.None || (Commands & (command | Button(command))) != 0;
        }

        /// <summary>Whether the step names its buttons (Previous, Next, Cancel, Exit).</summary>
        public bool NamesButtons => (Commands & (WizardViewModelBase.Commands.Previous | WizardViewModelBase.Commands.Next |
                                                 WizardViewModelBase.Commands.Cancel | WizardViewModelBase.Commands.Exit)) != 0;

        private static WizardViewModelBase.Commands Button(WizardViewModelBase.Commands command)
        {
            switch (command)
            {
                case WizardViewModelBase.Commands.ExecuteNextStep:
                case WizardViewModelBase.Commands.ExecuteFinish:
                    return WizardViewModelBase.Commands.Next;
                case WizardViewModelBase.Commands.ExecutePreviousStep:
                    return WizardViewModelBase.Commands.Previous;
                case WizardViewModelBase.Commands.ExecuteCancel:
                    return WizardViewModelBase.Commands.Cancel;
                default:
                    return command;
            }
        }
    }

    /// <summary>What the wizard does with a step: entering it, going forward from it, leaving it, cancelling it.</summary>
    [Flags]
    public enum Stage
    {
        None = 0,
        Enter = 1,
        Forward = 2,
        Leave = 4,
        Cancel = 8
    }

    public class StepErrorEventArgs : EventArgs
    {
        public StepErrorEventArgs(WizardStep step, Exception exception)
        {
            Step = step;
            Exception = exception;
        }

        public WizardStep Step { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>What the wizard was doing with the step when the error came.</summary>
        public Stage Stage { get; set; }

        /// <summary>Set by a handler that has dealt with the error.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// The wizard step machine: the steps in _steps are walked with Next and Previous, each entered through its
    /// EnterDelegate; Cancel, Exit and Help follow the current step's delegates. An exception from a step's delegate
    /// is reported through StepError.
    /// </summary>
    public abstract class WizardViewModelBase : DialogViewModel
    {
        /// <summary>
        /// Navigation commands a wizard creates (Previous, Next, Cancel, Exit, Help) and what a step allows
        /// (ExecuteNextStep, ExecutePreviousStep, ExecuteCancel, ExecuteFinish).
        /// </summary>
        [Flags]
        public enum Commands
        {
            None = 0,
            Previous = 1,
            Next = 2,
            Cancel = 4,
            Exit = 8,
            Help = 16,
            ExecuteNextStep = 32,
            ExecutePreviousStep = 64,
            ExecuteCancel = 128,
            ExecuteFinish = 256
        }

        protected readonly List<WizardStep> _steps = new List<WizardStep>();
        private int _currentStepIndex = -1;

        public IReadOnlyList<WizardStep> Steps => _steps;

        public int CurrentStepIndex => _currentStepIndex;

        public WizardStep CurrentStep => _currentStepIndex >= 0 && _currentStepIndex < _steps.Count ? _steps[_currentStepIndex] : null;

        /// <summary>The step the pages show in their header (the current one).</summary>
        public WizardStep DisplayStep => CurrentStep;

        /// <summary>The captions of the fields, by property name, that the pages name in their messages.</summary>
        public Dictionary<string, string> FieldNames { get; } = new Dictionary<string, string>();

        public ICommand NextCommand { get; private set; }
        public ICommand PreviousCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand ExitCommand { get; private set; }
        public ICommand HelpCommand { get; private set; }

        /// <summary>
        /// While set, the wizard goes on by itself: after each step is entered and after each UpdateState (a phase of
        /// its work completed) it goes Next as soon as the step allows, and on its last step it closes.
        /// </summary>
        public bool IsAutoForward { get; set; }

        private bool _autoForwardPosted;

        public event EventHandler<StepErrorEventArgs> StepError;

        /// <summary>Goes to the first step; a wizard that is on it already stays (its step is not entered again).</summary>
        public void Start()
        {
            if (_steps.Count == 0)
            {
                Stop();
                return;
            }
            if (_currentStepIndex == 0)
                return;
            GoToStep(0);
        }

        public void Stop()
        {
            _currentStepIndex = -1;
            OnPropertyChanged(nameof(CurrentStep));
            Update();
        }

        public void GoToStep(int index)
        {
            if (index < 0 || index >= _steps.Count)
                throw new ArgumentOutOfRangeException(nameof(index));
            var previous = _currentStepIndex;
            var left = CurrentStep;
            if (left?.OnExit != null)
                Run(left, left.OnExit, Stage.Leave);
            _currentStepIndex = index;
            var step = _steps[index];
            OnPropertyChanged(nameof(CurrentStep));
            Update();
            Run(step, () => step.EnterDelegate?.Invoke(previous), Stage.Enter);
            Update();
            if (IsAutoForward)
                AutoForward();
        }

        public void UpdateState()
        {
            Update();
            if (IsAutoForward)
                AutoForward();
        }

        public void ExecuteNextCommand()
        {
            var step = CurrentStep;
            if (step == null)
                return;
            var forward = false;
            Run(step, () => forward = step.OnForward == null || step.OnForward(), Stage.Forward);
            if (!forward)
            {
                Update();
                return;
            }
            if (_currentStepIndex + 1 < _steps.Count)
                GoToStep(_currentStepIndex + 1);
            else
                Close(true);
        }

        public void ExecutePreviousCommand()
        {
            if (_currentStepIndex > 0)
                GoToStep(_currentStepIndex - 1);
        }

        public void ExecuteCancelCommand()
        {
            var step = CurrentStep;
            if (step?.CancelDelegate != null)
            {
                Run(step, step.CancelDelegate, Stage.Cancel);
                return;
            }
            var cancel = step?.OnCancel == null;
            if (step?.OnCancel != null)
                Run(step, () => cancel = step.OnCancel(), Stage.Cancel);
            if (cancel)
                Close(false);
        }

        /// <summary>Closes the wizard; on its last step that finishes it.</summary>
        public void ExecuteExitCommand()
        {
            if (QueryClose())
                Close(_steps.Count > 0 && CurrentStepIndex == _steps.Count - 1);
        }

        /// <summary>
        /// Next for a wizard that goes on by itself once a step's work is done; on the last step, Exit. It runs from the
        /// UI thread's message loop, after the step shown now is drawn (at once where the thread has none).
        /// </summary>
        public void AutoForward()
        {
            var context = SynchronizationContext.Current;
            if (context == null)
            {
                GoOn();
                return;
            }
            if (_autoForwardPosted)
                return;
            _autoForwardPosted = true;
            context.Post(x =>
            {
                _autoForwardPosted = false;
                GoOn();
            }, null);
        }

        private void GoOn()
        {
            if (CanAutoForward())
                ExecuteNextCommand();
            else if (IsAutoForward && _currentStepIndex >= 0 && _currentStepIndex == _steps.Count - 1 && CanExecuteExitCommand())
                ExecuteExitCommand();
        }

        public bool CanExecuteNextCommand()
        {
            var step = CurrentStep;
            if (step == null)
                return false;
            var allowed = _currentStepIndex + 1 < _steps.Count ? step.Allows(Commands.ExecuteNextStep) : step.Allows(Commands.ExecuteFinish);
            return allowed && Ask(step.CanExecuteNextStepDelegate);
        }

        public bool CanExecutePreviousCommand()
        {
            var step = CurrentStep;
            return step != null && _currentStepIndex > 0 && step.Allows(Commands.ExecutePreviousStep) && Ask(step.CanExecutePreviousStepDelegate);
        }

        public bool CanExecuteCancelCommand()
        {
            var step = CurrentStep;
            return step != null && step.Allows(Commands.ExecuteCancel) && Ask(step.CanExecuteCancelDelegate);
        }

        /// <summary>
        /// The step's CanExecuteExitDelegate decides; a step that names its buttons allows Exit only when it names it.
        /// </summary>
        protected virtual bool CanExecuteExitCommand()
        {
            var step = CurrentStep;
            if (step == null)
                return true;
            if (step.CanExecuteExitDelegate != null)
                return step.Allows(Commands.Exit) && step.CanExecuteExitDelegate();
            return !step.NamesButtons || (step.Commands & Commands.Exit) != 0;
        }

        protected virtual bool CanAutoForward()
        {
            return CanExecuteNextCommand();
        }

        protected virtual bool CanExecuteHelpCommand()
        {
            return false;
        }

        protected virtual void ExecuteHelpCommand()
        {
        }

        /// <summary>Creates the navigation commands the flags ask for and registers them for Update().</summary>
        protected void CreateNavigationCommands(Commands commands)
        {
            if ((commands & (Commands.Next | Commands.ExecuteNextStep | Commands.ExecuteFinish)) != 0)
                RegisterCommand(NextCommand = new HardCommand(ExecuteNextCommand, CanExecuteNextCommand));
            if ((commands & (Commands.Previous | Commands.ExecutePreviousStep)) != 0)
                RegisterCommand(PreviousCommand = new HardCommand(ExecutePreviousCommand, CanExecutePreviousCommand));
            if ((commands & (Commands.Cancel | Commands.ExecuteCancel)) != 0)
                RegisterCommand(CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand));
            if ((commands & (Commands.Exit | Commands.ExecuteFinish | Commands.ExecuteCancel)) != 0)
                RegisterCommand(ExitCommand = new HardCommand(ExecuteExitCommand, CanExecuteExitCommand));
        }

        protected void CreateDefaultHelpCommand()
        {
            RegisterCommand(HelpCommand = new HardCommand(ExecuteHelpCommand, CanExecuteHelpCommand));
        }

        protected virtual void OnStepError(StepErrorEventArgs e)
        {
            var handler = StepError;
            if (handler == null)
                throw new TargetInvocationException(e.Exception);
            handler(this, e);
        }

        private static bool Ask(Func<bool> canExecute)
        {
            return canExecute != null && canExecute();
        }

        private void Run(WizardStep step, Action action, Stage stage)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                OnStepError(new StepErrorEventArgs(step, exception) { Stage = stage });
            }
        }
    }

    /// <summary>
    /// The wizard's dialog view: shows the page view that the current step's kind names (View attribute), bound to the
    /// wizard's view model. Pages marked Cache are kept and shown again.
    /// </summary>
    public class WizardDialogView : GarvanexXtraView, IDialogView
    {
        private readonly Dictionary<Type, GarvanexXtraView> _cache = new Dictionary<Type, GarvanexXtraView>();
        private WizardStep _shownStep;
        private GarvanexXtraView _page;

        public WizardDialogView()
        {
            // The size of a wizard page, which the dialog takes; a wizard's own view may set another.
            Size = new System.Drawing.Size(800, 560);
            ViewModelBinding += (s, e) =>
            {
                ((INotifyPropertyChanged)ViewModel).PropertyChanged += ViewModel_PropertyChanged;
                ShowCurrentStep();
            };
            ViewModelUnbinding += (s, e) =>
            {
                ((INotifyPropertyChanged)ViewModel).PropertyChanged -= ViewModel_PropertyChanged;
                ShowPage(null, null);
            };
        }

        public IDialogViewModel DialogViewModel => ViewModel as IDialogViewModel;

        public IButtonControl AcceptButton => null;

        public IButtonControl CancelButton => null;

        /// <summary>The page view shown now.</summary>
        public GarvanexXtraView CurrentPage => _page;

        protected WizardViewModelBase WizardViewModel => ViewModel as WizardViewModelBase;

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(WizardViewModelBase.CurrentStep))
                ShowCurrentStep();
        }

        private void ShowCurrentStep()
        {
            var step = WizardViewModel?.CurrentStep;
            if (ReferenceEquals(step, _shownStep) && (step == null || _page != null))
                return;
            _shownStep = step;
            var attribute = step?.ViewKind?.GetType().GetField(step.ViewKind.ToString())?.GetCustomAttribute<ViewAttribute>();
            ShowPage(attribute?.ViewType, attribute);
        }

        private void ShowPage(Type viewType, ViewAttribute attribute)
        {
            if (_page != null && _page.GetType() == viewType)
                return;
            SuspendLayout();
            if (_page != null)
            {
                Controls.Remove(_page);
                if (!_cache.ContainsValue(_page))
                {
                    _page.ViewModel = null;
                    _page.Dispose();
                }
            }
            _page = null;
            if (viewType != null)
            {
                if (!_cache.TryGetValue(viewType, out var page))
                {
                    page = (GarvanexXtraView)Activator.CreateInstance(viewType);
                    if (attribute != null && attribute.Cache)
                        _cache[viewType] = page;
                }
                // The wizard, and the dialog that hosts it, are at least as large as the pages it shows.
                MinimumSize = new System.Drawing.Size(Math.Max(MinimumSize.Width, page.Width), Math.Max(MinimumSize.Height, page.Height));
                var form = FindForm();
                if (form != null)
                    form.MinimumSize = MinimumSize + (form.Size - form.ClientSize);
                page.Dock = DockStyle.Fill;
                // A page is bound each time it is shown, so a cached page reads the view model's current lists.
                page.ViewModel = null;
                page.ViewModel = ViewModel;
                Controls.Add(page);
                _page = page;
            }
            ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var page in _cache.Values)
                {
                    page.ViewModel = null;
                    page.Dispose();
                }
                _cache.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
