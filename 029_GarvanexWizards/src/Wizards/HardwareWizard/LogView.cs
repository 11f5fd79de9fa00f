/*
 * Read-only log pane that mirrors a LogViewModel in a rich edit control. On binding it clears the
 * document, replays the model's stored lines and subscribes to LineAdded and Cleared, and
 * unbinding detaches them. Each line becomes a paragraph coloured by severity, and an Autoscroll
 * toggle decides whether the caret follows the last line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Menu;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
  public class LogView : GarvanexXtraView, IDialogView
  {
    private IContainer components;
    private GarvanexRichEditViewerControl _richEdit;

    /// <summary>
    /// Starts on, so new lines scroll into view until the user unticks Autoscroll.
    /// </summary>
    bool _autoscroll = true;

    public LogView()
    {
      InitializeComponent();

      // Any new or loaded document gets Courier New as its default font via
      // ApplyDefaultDocumentFormat.
      _richEdit.DocumentLoaded += _richEdit_DocumentLoaded;
      _richEdit.EmptyDocumentCreated += _richEdit_EmptyDocumentCreated;

      // File, clipboard, drop and zoom actions are off, so content only changes through the bound
      // view model.
      _richEdit.Options.Behavior.Open = DocumentCapability.Disabled;
      _richEdit.Options.Behavior.CreateNew = DocumentCapability.Disabled;
      _richEdit.Options.Behavior.Save = DocumentCapability.Disabled;
      _richEdit.Options.Behavior.SaveAs = DocumentCapability.Disabled;
      _richEdit.Options.Behavior.Drop = DocumentCapability.Disabled;
      _richEdit.Options.Behavior.Paste = DocumentCapability.Disabled;
      _richEdit.Options.Behavior.Zooming = DocumentCapability.Disabled;

      _richEdit.ReadOnly = true;

      _richEdit.CreateNewDocument(false);

      _richEdit.PopupMenuShowing += _richEdit_PopupMenuShowing;

      // Model event handlers are attached and removed per binding, so a replaced view model stops
      // feeding this view.
      ViewModelBinding += LogView_ViewModelBinding;
      ViewModelUnbinding += LogView_ViewModelUnbinding;
    }

    public IDialogViewModel DialogViewModel
    {
      get
      {
        return ViewModel as IDialogViewModel;
      }
    }

    public IButtonControl AcceptButton
    {
      get { return null; }
    }

    public IButtonControl CancelButton
    {
      get { return null; }
    }

    #region Document Loading

    private void _richEdit_DocumentLoaded(object sender, EventArgs e)
    {
      ApplyDefaultDocumentFormat();
    }

    private void _richEdit_EmptyDocumentCreated(object sender, EventArgs e)
    {
      ApplyDefaultDocumentFormat();
    }

    #endregion

    #region Document Popup

    private void _richEdit_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      // Replaces the standard menu with one holding only an Autoscroll item; re-enabling it jumps
      // to the last line at once.
      e.Menu = new RichEditPopupMenu();
      e.Menu.Items.Add(
        new DXMenuCheckItem(
          "Autoscroll",
          _autoscroll,
          null,
          (s, ea) =>
            {
              _autoscroll = !_autoscroll;
              UpdateCaretPosition();
            }));
    }

    #endregion

    private void AppendParagraph(LogLineEventArgs e)
    {
      Document document = _richEdit.Document;
      string prefix = Environment.NewLine;

      document.BeginUpdate();

      // An empty document's first paragraph holds only its mark, so the leading newline is
      // dropped: the first line goes in as "text", each later one as newline plus text.
      if (document.Paragraphs[0].Range.Length <= 1)
      {
        prefix = prefix.TrimStart();
      }
      try
      {
        // The returned range covers prefix and text, and the colour is applied to that range only.
        DocumentRange range = document.AppendText(prefix + e.Text);
        Color? foreColor = GetForeColor(e.Severity);

        if (foreColor != null)
        {
          CharacterProperties cp = document.BeginUpdateCharacters(range);

          try
          {
            cp.ForeColor = foreColor;
          }
          finally
          {
            document.EndUpdateCharacters(cp);
          }
        }
      }
      finally
      {
        document.EndUpdate();
      }
    }

    /// <summary>
    /// Default, and any value not listed, yields null, leaving the document's default colour.
    /// </summary>
    private Color? GetForeColor(EventSeverity severity)
    {
      switch (severity)
      {
        case EventSeverity.Trace:
          return Color.DarkGray;

        case EventSeverity.Info:
          return Color.DarkBlue;

        case EventSeverity.Warning:
          return Color.DarkOrange;

        case EventSeverity.Error:
          return Color.Red;
      }

      return null;
    }

    private void ApplyDefaultDocumentFormat()
    {
      _richEdit.Document.DefaultCharacterProperties.FontName = "Courier New";
    }

    #region View Model Binding

    /// <summary>
    /// The delete and replay run inside one update batch; AppendParagraph's own batches nest within
    /// it.
    /// </summary>
    private void LogView_ViewModelBinding(object sender, EventArgs e)
    {
      LogViewModel vm = ViewModel as LogViewModel;

      if (vm == null)
        return;

      Document document = _richEdit.Document;
      document.BeginUpdate();
      document.Delete(document.Range);
      foreach (LogLineEventArgs le in vm.Events)
        AppendParagraph(le);

      UpdateCaretPosition();

      document.EndUpdate();

      vm.LineAdded += VmLineAdded;
      vm.Cleared += vm_Cleared;
    }

    private void LogView_ViewModelUnbinding(object sender, EventArgs e)
    {
      LogViewModel vm = ViewModel as LogViewModel;
      if (vm != null)
      {
        vm.LineAdded -= VmLineAdded;
        vm.Cleared -= vm_Cleared;
      }

      ControlBindings.Clear();
    }

    /// <summary>
    /// Moves the caret to the start of the paragraph holding the document end, the last line, then
    /// scrolls there; skipped while Autoscroll is off.
    /// </summary>
    private void UpdateCaretPosition()
    {
      if (!_autoscroll)
        return;

      var document = _richEdit.Document;
      document.CaretPosition = document.Paragraphs.Get(document.Range.End).Range.Start;
      _richEdit.ScrollToCaret();
    }

    /// <summary>
    /// Only empties the document; the model has already cleared its Events list before raising
    /// Cleared.
    /// </summary>
    private void vm_Cleared(object sender, EventArgs e)
    {
      Document document = _richEdit.Document;
      document.Delete(document.Range);
    }

    #endregion

    /// <summary>
    /// Appends before moving the caret so the scroll target is the new line.
    /// </summary>
    private void VmLineAdded(object sender, LogLineEventArgs e)
    {
      AppendParagraph(e);
      UpdateCaretPosition();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      _richEdit = new GarvanexRichEditViewerControl();
      SuspendLayout();
      //
      // _richEdit
      //
      _richEdit.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
      _richEdit.Dock = DockStyle.Fill;
      _richEdit.EnableToolTips = true;
      _richEdit.Location = new Point(0, 0);
      _richEdit.Name = "_richEdit";
      _richEdit.Size = new Size(909, 475);
      _richEdit.TabIndex = 0;
      _richEdit.Views.SimpleView.BackColor = Color.WhiteSmoke;
      _richEdit.Views.SimpleView.Padding = new Padding(5);
      //
      // LogView
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(_richEdit);
      Name = "LogView";
      Size = new Size(909, 475);
      ResumeLayout(false);
    }
  }
}
