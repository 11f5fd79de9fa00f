/*
 * Sets up the Windows Forms process and opens the hardware wizard. Main attaches every exception
 * hook and the exit hook first, then loads user settings, then builds the localized string table
 * and other UI globals, and finally runs the wizard dialog as the main form. Settings are saved
 * when the application exits. Unhandled UI-thread exceptions are traced and shown in a dialog, and
 * choosing Abort, or failing to show that dialog, ends the application.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Wizards.Properties;
using Garvanex.Wizards.Wizards.HardwareWizard;
using Ralsavel.Diagnostics;

namespace Garvanex.Wizards;

internal static class Program
{
    /// <summary>
    /// Must run before any form is created, because SetCompatibleTextRenderingDefault throws once a
    /// window exists and the UI culture has to be set before resource strings are read below.
    /// </summary>
    public static void ConfigureUi()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        var cultureInfo = CultureInfoConfiguration.GetPreferredCultureInfo();

        Trace.Write("Setting locale {0} ({1})", cultureInfo.LCID, cultureInfo.Name);

        Thread.CurrentThread.CurrentUICulture = cultureInfo;

        Clt.Localization.NativeLocaleHelper.UpdateLocale();

        // Keys pass through UiGlobals.Tag and are compared ignoring case, so two source keys whose
        // tagged forms differ only in case make ToDictionary throw.
        var windowsFormsUiResources = Clt.Localization.Helpers.GetTable()
            .ToDictionary(
                x => UiGlobals.Tag(x.Key),
                x => x.Value,
                StringComparer.OrdinalIgnoreCase);

        // Only the key list comes from the invariant resource set, and non-string entries are
        // dropped; each value is looked up again with GetString, which uses the UI culture set
        // above, so the table holds localized text.
        var uiResources = Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
            .ToDictionary()
            .Where(x => x.Value is string)
            .ToDictionary(x => UiGlobals.Tag(x.Key),
                x => Oem.ResourceManager.GetString(x.Key),
                StringComparer.OrdinalIgnoreCase);

        ((IDictionary<string, string>)windowsFormsUiResources).AddFrom(uiResources);

        // Expansion runs on the merged table before it is published through UiGlobals.Strings.
        UiGlobals.ExpandStrings(windowsFormsUiResources);

        UiGlobals.Strings = windowsFormsUiResources;

        UiGlobals.DefaultDialogIcon = Properties.Resources.hardware_wizard_256x256;

        UiGlobals.FormaterCollection = new FormatterCollection();

        Trace.Write("Application has configured ui");
    }

    private static void Application_ApplicationExit(object sender, EventArgs e)
    {
        Settings.Default.Save();
    }

    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        Trace.Write(e.Exception);

        var dialogResult = DialogResult.Cancel;

        // If the exception dialog itself throws, a plain message box is tried and the application
        // exits whatever happens there; the button pressed in that box is ignored.
        try
        {
            dialogResult = DialogUtils.ShowExceptionDialog(e.Exception, null);
        }
        catch
        {
            try
            {
                MessageBox.Show(@"Fatal Windows Forms Error", @"Fatal Windows Forms Error",
                    MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
            }
            finally
            {
                Application.Exit();
            }
        }

        // Only an Abort returned by the exception dialog ends the application here; any other
        // result lets the message loop continue.
        if (dialogResult == DialogResult.Abort) Application.Exit();
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Trace.Write("CurrentDomain_UnhandledException");
        Trace.Write((Exception)e.ExceptionObject);
    }

    private static void FirstChanceHandler(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
    {
        Trace.Write(e.Exception);
    }

    private static void InitializeSettings()
    {
        try
        {
            // Upgrade is called only when no per-user settings file exists yet; any exception
            // while checking or upgrading falls back to default values through Reset.
            if (!System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).HasFile)
                Settings.Default.Upgrade();
        }
        catch (Exception)
        {
            Settings.Default.Reset();
        }

        Trace.Write("Application has initialized settings");
    }

    [STAThread]
    private static void Main()
    {
        // Handlers are attached before settings and UI setup so that exceptions thrown there are
        // traced too; SetUnhandledExceptionMode has to be called before any window is created.
        AppDomain.CurrentDomain.FirstChanceException += FirstChanceHandler;
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

        Application.ThreadException += Application_ThreadException;
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

        Application.ApplicationExit += Application_ApplicationExit;

        Trace.Write("Application is about to start");

        InitializeSettings();

        ConfigureUi();

        RunWizard();
    }

    private static void RunWizard()
    {
        try
        {
            // An exception from the version query or the warning dialog is swallowed and the
            // wizard starts anyway; a major version below 10 returns without starting a message
            // loop.
            if (Misc.GetWindowsVersion().Major < 10)
            {
                DialogUtils.ShowWarning(
                    Properties.Resources.Program_RunWizard_Unsupported_OS_version_text,
                    Properties.Resources.Program_RunWizard_Unsupported_OS_version_description,
                    Garvanex.Properties.Resources.DialogUtils_Warning);

                return;
            }
        }
        catch
        {
            // ignored
        }

        // Application.Run blocks until the dialog form closes.
        var viewModel = new HardwareWizardViewModel();

        Application.Run(
            DialogUtils.CreateDialog(
                new HardwareWizardDialogView { ViewModel = viewModel },
                new DialogOptions(true, FormStartPosition.CenterScreen)));
    }
}
