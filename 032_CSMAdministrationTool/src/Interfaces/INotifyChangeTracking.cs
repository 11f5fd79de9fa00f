using System;
using System.ComponentModel;

namespace CSM.AdministrationTool.Interfaces
{
    /// <summary>A settings page that tells when the user changed one of its settings.</summary>
    public interface INotifyChangeTracking : IChangeTracking
    {
        event EventHandler SettingsChanged;
    }
}
