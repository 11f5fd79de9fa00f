/*
 * Keeps the chosen locale as an LCID in the registry and applies it to the current thread and to
 * WPF. UpdateCulture first records the culture in effect as SystemCultureInfo. It then gives the
 * thread the stored culture with the system's date and time format, and sets the default WPF
 * Language from SystemCultureInfo.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using CSM.Common.Registry;
using Clt.Localization;

namespace CSM.Common
{
    public static class CultureInfoConfiguration
    {
        private static readonly string LocaleKey = @"Software\CYTETIX\RalsaVel\Locale\";
        private static readonly string LocaleValue = "Default";
        private static readonly string AvailableLocalesValue = "Availability";
        private static readonly int DefaultLocale = 9;

        private static CultureInfo _systemCultureInfo;
        /// <summary>
        /// Captured from CultureInfo.CurrentCulture on first read unless already set; UpdateCulture
        /// overwrites it.
        /// </summary>
        public static CultureInfo SystemCultureInfo
        {
            get
            {
                if (_systemCultureInfo == null)
                    _systemCultureInfo = CultureInfo.CurrentCulture;

                return _systemCultureInfo;
            }
            set => _systemCultureInfo = value;
        }

        public static CultureInfo CreateCulture(int locale)
        {
            var result = new CultureInfo(locale, true);
            // Climbs to the highest ancestor that still has the same LCID, stopping below the
            // invariant culture. The constructor honors user overrides and throws for an LCID it
            // doesn't know.
            while (!result.Parent.Equals(CultureInfo.InvariantCulture) && result.Parent.LCID == result.LCID)
            {
                result = result.Parent;
            }

            return result;
        }

        public static CultureInfo CreateDefaultCulture()
        {
            return CreateCulture(DefaultLocale);
        }

        public static int GetCurrentLocale()
        {
            var registry = new RegistryValues(string.Empty);
            // DefaultLocale is passed as the fallback for when no value is stored.
            return registry.ReadInteger(LocaleKey, LocaleValue, DefaultLocale);
        }

        public static CultureInfo GetCultureInfo()
        {
            return CreateCulture(GetCurrentLocale());
        }

        public static void SetCultureInfo(CultureInfo culture)
        {
            var registry = new RegistryValues(string.Empty);
            // The value is only stored; it takes effect at the next UpdateCulture.
            registry.WriteInteger(LocaleKey, LocaleValue, culture.LCID);
        }

        public static List<CultureInfo> GetAvailableCultureInfos()
        {
            var result = new List<CultureInfo>();
            var registry = new RegistryValues(string.Empty);
            // Availability holds a comma-separated LCID list. Entries that don't parse are
            // skipped, so a missing value yields an empty list.
            foreach (var key in registry.ReadString(LocaleKey, AvailableLocalesValue, "").Split(','))
            {
                if (int.TryParse(key, out var locale))
                {
                    var culture = CreateCulture(locale);
                    result.Add(culture);
                }
            }

            return result;
        }

        public static void UpdateCulture()
        {
            // Must run before the thread culture changes; a second call would capture the culture
            // applied by the first.
            SystemCultureInfo = CultureInfo.CurrentCulture;

            UpdateThreadCultureInfo();
            UpdateXamlCultureInfo();
        }

        private static void UpdateThreadCultureInfo()
        {
            try
            {
                var culture = GetCultureInfo();
                Ralsavel.Diagnostics.Trace.Write(@"culture {0}", culture.Name);
                // The chosen language is combined with the system's date and time formats. Any
                // failure in this block is swallowed, which can leave the thread culture
                // unchanged.
                culture.DateTimeFormat = SystemCultureInfo.DateTimeFormat;

                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;

                NativeLocaleHelper.UpdateLocale();
            }
            catch
            {
                // It is problem with managed culture in some systems
            }
        }

        private static void UpdateXamlCultureInfo()
        {
            var xmlLang = XmlLanguage.GetLanguage(SystemCultureInfo.IetfLanguageTag);

            try
            {
                // Points the language's equivalent culture at the SystemCultureInfo object itself
                // through its private field; failures are ignored.
                ReflectionHelpers.SetPrivateField(xmlLang, "_equivalentCulture", SystemCultureInfo);
            }
            catch
            {
                // It is problem with managed culture in some systems
            }            

            // OverrideMetadata can run only once per type, so a second UpdateCulture call throws
            // here.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(xmlLang));
        }
    }
}
