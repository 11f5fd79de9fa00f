/*
 * Tests of WizardViewModelBase through a three-step wizard whose step delegates are driven by the
 * test's flags. The steps are walked with the Next, Previous and Cancel commands. Each entry into
 * a step is recorded in Entered, and the close result is captured from Closed. The wizard calls
 * Start only after adding its steps and hooking Closed, so the first entry and the final close are
 * both seen.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Wizards;
using Xunit;

namespace Tests.Net48.Garvanex
{
    public class WizardViewModelBaseTests
    {
        private enum Page
        {
            First,
            Second,
            Third
        }

        private sealed class ThreeStepWizard : WizardViewModelBase
        {
            public ThreeStepWizard()
            {
                // Only the commands named in the flags are created here.
                CreateNavigationCommands(Commands.Previous | Commands.Next | Commands.Cancel | Commands.Exit);
                // The first step allows Next only while Accepted is set and is the only step that
                // allows Cancel; it sets no Previous delegate.
                _steps.Add(new WizardStep { ViewKind = Page.First, CanExecuteNextStepDelegate = () => Accepted, CanExecuteCancelDelegate = () => true, EnterDelegate = x => Entered.Add(Page.First) });
                // The second step allows both directions, and OnForward returning false keeps the
                // wizard on it.
                _steps.Add(new WizardStep { ViewKind = Page.Second, CanExecuteNextStepDelegate = () => true, CanExecutePreviousStepDelegate = () => true, OnForward = () => MayLeaveSecond, EnterDelegate = x => Entered.Add(Page.Second) });
                _steps.Add(new WizardStep { ViewKind = Page.Third, CanExecuteNextStepDelegate = () => true, EnterDelegate = x => Entered.Add(Page.Third) });
                Closed += (s, e) => ClosedWith = e;
                // Start enters the first step, which puts First in Entered before any command
                // runs.
                Start();
            }

            public bool Accepted { get; set; }
            public bool MayLeaveSecond { get; set; } = true;
            public List<Page> Entered { get; } = new List<Page>();
            public ClosedEventArgs ClosedWith { get; private set; }
        }

        [Fact]
        public void NextAndPreviousWalkTheStepsEnteringEachAndTheLastNextFinishes()
        {
            var wizard = new ThreeStepWizard { Accepted = true };

            wizard.NextCommand.Execute();
            Assert.Equal(Page.Second, wizard.CurrentStep.ViewKind);
            wizard.PreviousCommand.Execute();
            Assert.Equal(Page.First, wizard.CurrentStep.ViewKind);
            wizard.NextCommand.Execute();
            wizard.NextCommand.Execute();
            Assert.Equal(Page.Third, wizard.CurrentStep.ViewKind);
            // The third step sets no Previous delegate, so going back is not allowed.
            Assert.False(wizard.PreviousCommand.CanExecute());

            // Next on the last step closes the wizard with success instead of moving on.
            wizard.NextCommand.Execute();

            // Each entry is recorded, including the second entry into First after Previous: First,
            // Second, First, Second, Third.
            Assert.Equal(new List<Page> { Page.First, Page.Second, Page.First, Page.Second, Page.Third }, wizard.Entered);
            Assert.True(wizard.ClosedWith.IsSuccess);
        }

        [Fact]
        public void NextStaysDisabledWhileTheStepConditionIsUnmetAndOnForwardCanHoldTheStep()
        {
            var wizard = new ThreeStepWizard();
            var changes = 0;
            wizard.NextCommand.CanExecuteChanged += (s, e) => changes++;

            // Accepted is false, so Next is disabled and Execute leaves the wizard on the first
            // step.
            Assert.False(wizard.NextCommand.CanExecute());
            wizard.NextCommand.Execute();
            Assert.Equal(Page.First, wizard.CurrentStep.ViewKind);

            wizard.Accepted = true;
            // Update reads the delegates again and raises CanExecuteChanged, which the counter
            // records.
            wizard.Update();
            Assert.True(changes > 0);
            Assert.True(wizard.NextCommand.CanExecute());

            wizard.NextCommand.Execute();
            wizard.MayLeaveSecond = false;
            // OnForward now returns false, so the wizard stays on Second.
            wizard.NextCommand.Execute();
            Assert.Equal(Page.Second, wizard.CurrentStep.ViewKind);
        }

        [Fact]
        public void CancelClosesUnsuccessfullyOnlyWhereTheStepAllowsIt()
        {
            var wizard = new ThreeStepWizard { Accepted = true };
            wizard.NextCommand.Execute();
            // Only the first step gives a Cancel delegate.
            Assert.False(wizard.CancelCommand.CanExecute());

            wizard.PreviousCommand.Execute();
            Assert.True(wizard.CancelCommand.CanExecute());
            wizard.CancelCommand.Execute();

            // Cancel closes the wizard without success.
            Assert.False(wizard.ClosedWith.IsSuccess);
        }

        [Fact]
        public void StepErrorReportsAnExceptionOfAStepDelegate()
        {
            var wizard = new ThreeStepWizard { Accepted = true };
            StepErrorEventArgs error = null;
            wizard.StepError += (s, e) => error = e;
            // Steps is indexed in the order the steps were added, so index 1 is Second.
            wizard.Steps[1].OnForward = () => throw new System.InvalidOperationException("refused");
            wizard.NextCommand.Execute();

            // The throwing OnForward does not escape Execute; the exception reaches StepError
            // instead.
            wizard.NextCommand.Execute();

            Assert.Equal("refused", error.Exception.Message);
            Assert.Equal(Page.Second, error.Step.ViewKind);
            Assert.Equal(Page.Second, wizard.CurrentStep.ViewKind);
        }
    }
}
