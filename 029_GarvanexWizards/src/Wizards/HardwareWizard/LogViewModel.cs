/*
 * Keeps an in-memory history of log lines and notifies listeners. AddLine stores each line in
 * Events and then raises LineAdded, while Clear empties Events and raises Cleared, so a view bound
 * later can replay Events before following new lines.
 */
using System;
using System.Collections.Generic;

using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
  public class LogViewModel : DialogViewModel
  {
    public LogViewModel()
    {
      Caption = Caption = UiGlobals.ToUi("[ProductNameMonitor] GPU Configuration Wizard - Log");

      Events = new List<LogLineEventArgs>();
    }

    public List<LogLineEventArgs> Events { get; private set; }

    public void AddLine(string text, EventSeverity eventSeverity)
    {
      OnLogLine(new LogLineEventArgs(text, eventSeverity));
    }


    public void Clear()
    {
      Events.Clear();

      EventHandler cleared = Cleared;

      if (cleared != null)
        cleared(this, EventArgs.Empty);
    }


    public event EventHandler Cleared;

    public event EventHandler<LogLineEventArgs> LineAdded;


    private void OnLogLine(LogLineEventArgs e)
    {
      Events.Add(e);

      // Copies the delegate first so an unsubscribe between the null check and the call cannot
      // leave it null.
      EventHandler<LogLineEventArgs> ll = LineAdded;

      if (ll != null)
        ll(this, e);
    }
  }
}
