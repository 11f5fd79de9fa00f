/*
 * Tests of ValidatableViewModel and of the password dialog's view model. Rules on a model and on
 * its registered sub-models decide validity, while warnings are reported but do not make the model
 * invalid. RangeViewModel combines two date-time sub-models with an ordering rule and two port
 * rules of different severity.
 */
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views.Passwords;
using Xunit;

namespace Tests.Net48.Garvanex
{
    public class ValidatableViewModelTests
    {
        private sealed class RangeViewModel : ValidatableViewModel
        {
            public RangeViewModel()
            {
                // Registering the sub-models makes their rules count for the parent's Validate and
                // Errors.
                RegisterSubModel(() => Start);
                RegisterSubModel(() => End);
                // The rule is attached to End.Time but compares the full Start and End values.
                End.AddValidationRule(() => End.Time, () => this, x => x.End.Value > x.Start.Value, x => "End before start");
                AddValidationRule(() => Port, () => this, x => ValidationHelpers.IsValidPort(x.Port), x => "Invalid port");
                // Same property, warning severity: 8080 is reported without making the model
                // invalid.
                AddValidationRule(() => Port, () => this, x => x.Port != 8080, x => "Port often taken", ValidationSeverity.Warning);
            }

            public DateTimeProperty Start { get; } = new DateTimeProperty();
            public DateTimeProperty End { get; } = new DateTimeProperty();
            public int Port { get; set; } = 80;
        }

        [Fact]
        public void ErrorRulesOfTheModelAndItsSubModelsDecideValidityWarningsDoNot()
        {
            var viewModel = new RangeViewModel();
            viewModel.Start.Value = new System.DateTime(2026, 1, 2, 10, 0, 0);
            viewModel.End.Value = new System.DateTime(2026, 1, 2, 12, 0, 0);
            Assert.True(viewModel.Validate());

            // Setting Time replaces only the time of day, so the 2000 date is ignored and End
            // becomes 09:00 on 2 January, before the 10:00 start.
            viewModel.End.Time = new System.DateTime(2000, 1, 1, 9, 0, 0);
            Assert.Equal(new System.DateTime(2026, 1, 2, 9, 0, 0), viewModel.End.Value);
            // IsValid is already false without calling Validate.
            Assert.False(viewModel.IsValid);

            // Moving End to 3 January, still at 09:00, puts it after the start again.
            viewModel.End.Date = new System.DateTime(2026, 1, 3);
            viewModel.Port = 8080;
            Assert.True(viewModel.Validate());
            // With only the 8080 warning left, Validate still returns true.
            Assert.Equal(ValidationSeverity.Warning, viewModel.Errors.Single().Severity);

            // 70000 fails IsValidPort, so an error is now present and Validate returns false.
            viewModel.Port = 70000;
            Assert.False(viewModel.Validate());
            Assert.Equal("Invalid port", viewModel.Errors.Single(x => x.Severity == ValidationSeverity.Error).Message);
        }

        [Fact]
        public void ThePasswordDialogOffersOkOnlyForTwoMatchingEntriesAndAHintThatFits()
        {
            var viewModel = new SetPasswordDialogViewModel();
            viewModel.Hint.MaxLength = 5;
            // An extra rule keeps the first entry from being empty.
            viewModel.Pass1.AddValidationRule(() => viewModel.Pass1.Value, () => viewModel.Pass1.ValueT, x => !string.IsNullOrEmpty(x), x => "empty");
            Assert.False(viewModel.OkCommand.CanExecute());

            viewModel.Pass1.Value = "s3cret";
            // The entries differ in the last letter, so OK stays disabled.
            viewModel.Pass2.Value = "s3cres";
            Assert.False(viewModel.OkCommand.CanExecute());
            viewModel.Pass2.Value = "s3cret";
            Assert.True(viewModel.OkCommand.CanExecute());
            // Eight characters exceed the hint's MaxLength of 5.
            viewModel.Hint.Value = "too long";
            Assert.False(viewModel.OkCommand.CanExecute());
        }
    }
}
