/*
 * Gives derived view models ReactiveUI property-change notification through ReactiveObject.
 */
using ReactiveUI;
using System.Reactive;
using System.Reactive.Concurrency;

namespace ControlPanel.Common.ViewModels
{
    public abstract class ViewModelBase : ReactiveObject
    {
        protected ViewModelBase()
        {
        }
    }
}
