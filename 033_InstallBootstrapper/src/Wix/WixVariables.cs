/*
 * Collects bundle variable names as constants and records in TypeMap which of them hold strings
 * and which hold integers stored as long. Only some names are mapped: WixBundleManufacturer,
 * OLDPRODUCTNAME, WixBundleVersion, WixBundleInstalled, WixBundleLog, FR2InstallAdditionalPackage,
 * WixBundleOriginalSource, ProductVersion, ProductShortVersion and FullProductName have constants
 * but no type entry.
 */
using System;
using System.Collections.Generic;

namespace Install.Bootstrapper.Wix
{
	public static class WixVariables
	{
		public const String LaunchTarget = "LaunchTarget";
		public const String INSTALLMODE = "INSTALLMODE";
		public const String STARTSERVICES = "STARTSERVICES";
		public const String KEEPLICENSE = "KEEPLICENSE";
		public const String KEEPCONFIGURATION = "KEEPCONFIGURATION";
		public const String PLATFORM = "PLATFORM";
		public const String TARGETFOLDER = "TARGETFOLDER";
		public const String INSTALLFOLDER = "INSTALLFOLDER";
		public const String PROGRAMDATAFOLDER = "PROGRAMDATAFOLDER";
		public const String INSTALLLOCALE = "INSTALLLOCALE";
		public const String LOCALE = "LOCALE";
		public const String WixBundleManufacturer = "WixBundleManufacturer";
		public const String PRODUCTNAME = "PRODUCTNAME";
		public const String OLDPRODUCTNAME = "OLDPRODUCTNAME";
		public const String PACKAGETYPE = "PACKAGETYPE";
		public const String WixBundleVersion = "WixBundleVersion";
		public const String HASLICENSE = "HASLICENSE";
		public const String WixBundleInstalled = "WixBundleInstalled";
		public const String IGNORELICENSE = "IGNORELICENSE";
		public const String IGNORECONFIGURATION = "IGNORECONFIGURATION";
		public const String FULLPRODUCTNAME = "FULLPRODUCTNAME";
		public const String WixBundleLog = "WixBundleLog";
		public const String FR2InstallAdditionalPackage = "FR2InstallAdditionalPackage";
		public const String SKIPTESTS = "SKIPTESTS";
		public const String WixBundleOriginalSource = "WixBundleOriginalSource";
		public const String ProductVersion = "ProductVersion";
		public const String ProductShortVersion = "ProductShortVersion";
		public const String FullProductName = "FullProductName";

		/// <summary>
		/// Keys use the default case-sensitive comparer, so FULLPRODUCTNAME is mapped while the
		/// separate constant FullProductName is not. Looking up an unmapped name with the indexer
		/// throws KeyNotFoundException, while TryGetValue returns false. Readonly fixes only the
		/// reference, so entries can still be added or changed at run time.
		/// </summary>
		public static readonly Dictionary<String, Type> TypeMap = new Dictionary<String, Type>
		{
			{LaunchTarget, typeof (String)},
			{INSTALLMODE, typeof (long)},
			{STARTSERVICES, typeof (long)},
			{KEEPLICENSE, typeof (long)},
			{KEEPCONFIGURATION, typeof (long)},
			{PLATFORM, typeof (String)},
			{TARGETFOLDER, typeof (String)},
			{INSTALLFOLDER, typeof (String)},
			{PROGRAMDATAFOLDER, typeof (String)},
			{INSTALLLOCALE, typeof (long)},
			{LOCALE, typeof (long)},
			{PRODUCTNAME, typeof (String)},
			{PACKAGETYPE, typeof (String)},
			{HASLICENSE, typeof(long)},
			{IGNORELICENSE, typeof(long)},
			{IGNORECONFIGURATION, typeof(long)},
			{FULLPRODUCTNAME, typeof (String)},
			{SKIPTESTS, typeof(long)}
		};
	}
}
