/*
 * WinForms tests of ControlBindings: two-way and one-way property bindings between controls and a
 * view model, and a command binding that drives a button. PersonViewModel supplies a Name that
 * raises change notices, a Length that does not raise them on its own, and a save command enabled
 * only while Name is not empty. The tests join the WinForms collection, so they do not run in
 * parallel with other UI tests.
 */
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Xunit;

namespace Tests.Net48.Garvanex
{
    [Collection("WinForms")]
    public class ControlBindingsTests
    {
        private sealed class PersonViewModel : CommandViewModel
        {
            private string _name;

            public PersonViewModel()
            {
                // The command counts saves in Saved and can execute only while Name has text.
                SetCommand(this, x => x.SaveCommand, new HardCommand(() => Saved++, () => !string.IsNullOrEmpty(Name)));
            }

            public string Name
            {
                get { return _name; }
                set { SetProperty(ref _name, value); }
            }

            /// <summary>
            /// Length raises no change notice of its own, so bindings to it refresh only when
            /// Update is called.
            /// </summary>
            [NotifyPropertyChanged(false)]
            public int Length => _name?.Length ?? 0;

            public ICommand SaveCommand { get; private set; }

            public int Saved { get; private set; }
        }

        [Fact]
        public void ATwoWayBindingCarriesValuesBothWaysAndAOneWayBindingFollowsUpdate()
        {
            var viewModel = new PersonViewModel { Name = "Ann" };
            var bindings = new ControlBindings();
            using (var text = new TextBox())
            using (var length = new Label())
            {
                // OnPropertyChanged writes each text change into Name at once.
                bindings.AddBinding(text, x => x.Text, viewModel, x => x.Name, dataSourceUpdateMode: DataSourceUpdateMode.OnPropertyChanged);
                bindings.AddOneWayBinding(length, x => x.Text, viewModel, x => x.Length, x => x + " letters");
                Assert.Equal("Ann", text.Text);
                Assert.Equal("3 letters", length.Text);

                text.Text = "Bea Lee";
                Assert.Equal("Bea Lee", viewModel.Name);
                // Name changed but Length sent no notice, so the label still shows the old 3 until
                // Update runs.
                Assert.Equal("3 letters", length.Text);
                viewModel.Update();
                Assert.Equal("7 letters", length.Text);

                viewModel.Name = "Cy";
                Assert.Equal("Cy", text.Text);

                // Clear detaches every binding, so later changes to Name no longer reach the text
                // box.
                bindings.Clear();
                viewModel.Name = "Dee";
                Assert.Equal("Cy", text.Text);
            }
        }

        [Fact]
        public void ACommandBindingRunsTheCommandAndFollowsItsEnabledState()
        {
            var viewModel = new PersonViewModel();
            var bindings = new ControlBindings();
            using (var form = new Form())
            using (var button = new Button())
            {
                form.Controls.Add(button);
                bindings.AddCommandBinding(button, viewModel.SaveCommand);
                // The button starts disabled because Name is empty.
                Assert.False(button.Enabled);

                viewModel.Name = "Ann";
                // Update makes the binding read the command's enabled state again.
                viewModel.Update();
                Assert.True(button.Enabled);

                // The form is shown first because PerformClick does nothing for a button that
                // cannot be selected, and a button on a hidden form cannot be.
                form.Show();
                button.PerformClick();
                Assert.Equal(1, viewModel.Saved);
                form.Close();
            }
        }
    }
}
