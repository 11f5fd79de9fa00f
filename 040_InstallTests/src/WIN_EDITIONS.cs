/*
 * Identifies the running Windows edition. Identify fills an OsVersionInfoEx through the
 * GetVersionEx import, passes its major, minor and service pack numbers to GetProductInfo, and
 * looks the returned product type up in a static table. Each table row holds a numeric type, a
 * constant name and a readable description; Lookup returns the name and description joined by a
 * space, or an empty string when no row matches. The only state is that static table, which these
 * methods read but never write.
 */
using System;
using System.Runtime.InteropServices;

public static class WIN_EDITIONS
{
    /// <summary>
    /// Sequential layout keeps the fields in the native OSVERSIONINFOEX order so marshaling copies
    /// them by position. Each field must keep its width (32-bit version fields, 16-bit service pack
    /// and suite fields, single bytes at the end), or every later field shifts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct OsVersionInfoEx
    {
        /// <summary>
        /// Must hold the struct's marshaled size before GetVersionEx is called; Identify sets it
        /// with Marshal.SizeOf.
        /// </summary>
        public Int32 dwOSVersionInfoSize;
        public UInt32 dwMajorVersion;
        public UInt32 dwMinorVersion;
        public UInt32 dwBuildNumber;
        public UInt32 dwPlatformId;
        /// <summary>
        /// Marshaled as a fixed inline buffer of 128 characters. With the default ANSI character
        /// set, that is 128 bytes, and Marshal.SizeOf counts them in the size written to
        /// dwOSVersionInfoSize.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public String szCSDVersion;
        public UInt16 wServicePackMajor;
        public UInt16 wServicePackMinor;
        public UInt16 wSuiteMask;
        /// <summary>
        /// A single byte, as in the native structure; widening it would move wReserved and change
        /// the size reported to GetVersionEx.
        /// </summary>
        public Byte wProductType;
        public Byte wReserved;
    }

    // The product information object array.
    // http://msdn.microsoft.com/library/windows/desktop/ms724358%28v=vs.85%29.aspx
    static object[][] _array =
		{
			new object[] { 0x00000006, "PRODUCT_BUSINESS", "Business" },
			new object[] { 0x00000010, "PRODUCT_BUSINESS_N", "Business N" },
			new object[] { 0x00000012, "PRODUCT_CLUSTER_SERVER", "HPC Edition" },
			new object[] { 0x00000040, "PRODUCT_CLUSTER_SERVER_V", "Server Hyper Core V" },
			new object[] { 0x00000065, "PRODUCT_CORE", "Windows 8" },
			new object[] { 0x00000062, "PRODUCT_CORE_N", "Windows 8 N" },
			new object[] { 0x00000063, "PRODUCT_CORE_COUNTRYSPECIFIC", "Windows 8 China" },
			new object[] { 0x00000064, "PRODUCT_CORE_SINGLELANGUAGE", "Windows 8 Single Language" },
			new object[] { 0x00000050, "PRODUCT_DATACENTER_EVALUATION_SERVER", "Server Datacenter (evaluation installation)" },
			new object[] { 0x00000008, "PRODUCT_DATACENTER_SERVER", "Server Datacenter (full installation)" },
			new object[] { 0x0000000C, "PRODUCT_DATACENTER_SERVER_CORE", "Server Datacenter (core installation)" },
			new object[] { 0x00000027, "PRODUCT_DATACENTER_SERVER_CORE_V", "Server Datacenter without Hyper-V (core installation)" },
			new object[] { 0x00000025, "PRODUCT_DATACENTER_SERVER_V", "Server Datacenter without Hyper-V (full installation)" },
			new object[] { 0x00000004, "PRODUCT_ENTERPRISE", "Enterprise" },
			new object[] { 0x00000046, "PRODUCT_ENTERPRISE_E", "Not supported" },
			new object[] { 0x00000054, "PRODUCT_ENTERPRISE_N_EVALUATION", "Enterprise N (evaluation installation)" },
			new object[] { 0x0000001B, "PRODUCT_ENTERPRISE_N", "Enterprise N" },
			new object[] { 0x00000048, "PRODUCT_ENTERPRISE_EVALUATION", "Server Enterprise (evaluation installation)" },
			new object[] { 0x0000000A, "PRODUCT_ENTERPRISE_SERVER", "Server Enterprise (full installation)" },
			new object[] { 0x0000000E, "PRODUCT_ENTERPRISE_SERVER_CORE", "Server Enterprise (core installation)" },
			new object[] { 0x00000029, "PRODUCT_ENTERPRISE_SERVER_CORE_V", "Server Enterprise without Hyper-V (core installation)" },
			new object[] { 0x0000000F, "PRODUCT_ENTERPRISE_SERVER_IA64", "Server Enterprise for Itanium-based Systems" },
			new object[] { 0x00000026, "PRODUCT_ENTERPRISE_SERVER_V", "Server Enterprise without Hyper-V (full installation)" },
			new object[] { 0x0000003B, "PRODUCT_ESSENTIALBUSINESS_SERVER_MGMT", "Windows Essential Server Solution Management" },
			new object[] { 0x0000003C, "PRODUCT_ESSENTIALBUSINESS_SERVER_ADDL", "Windows Essential Server Solution Additional" },
			new object[] { 0x0000003D, "PRODUCT_ESSENTIALBUSINESS_SERVER_MGMTSVC", "Windows Essential Server Solution Management SVC" },
			new object[] { 0x0000003E, "PRODUCT_ESSENTIALBUSINESS_SERVER_ADDLSVC", "Windows Essential Server Solution Additional SVC" },
			new object[] { 0x00000002, "PRODUCT_HOME_BASIC", "Home Basic" },
			new object[] { 0x00000043, "PRODUCT_HOME_BASIC_E", "Not supported" },
			new object[] { 0x00000005, "PRODUCT_HOME_BASIC_N", "Home Basic N" },
			new object[] { 0x00000003, "PRODUCT_HOME_PREMIUM", "Home Premium" },
			new object[] { 0x00000044, "PRODUCT_HOME_PREMIUM_E", "Not supported" },
			new object[] { 0x0000001A, "PRODUCT_HOME_PREMIUM_N", "Home Premium N" },
			new object[] { 0x00000022, "PRODUCT_HOME_PREMIUM_SERVER", "Windows Home Server 2011" },
			new object[] { 0x00000013, "PRODUCT_HOME_SERVER", "Windows Storage Server 2008 R2 Essentials" },
			new object[] { 0x0000002A, "PRODUCT_HYPERV", "Microsoft Hyper-V Server" },
			new object[] { 0x0000001E, "PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT", "Windows Essential Business Server Management Server" },
			new object[] { 0x00000020, "PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING", "Windows Essential Business Server Messaging Server" },
			new object[] { 0x0000001F, "PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY", "Windows Essential Business Server Security Server" },
			new object[] { 0x0000004C, "PRODUCT_MULTIPOINT_STANDARD_SERVER", "Windows MultiPoint Server Standard (full installation)" },
			new object[] { 0x0000004D, "PRODUCT_MULTIPOINT_PREMIUM_SERVER", "Windows MultiPoint Server Premium (full installation)" },
			new object[] { 0x00000030, "PRODUCT_PROFESSIONAL", "Professional" },
			new object[] { 0x00000045, "PRODUCT_PROFESSIONAL_E", "Not supported" },
			new object[] { 0x00000031, "PRODUCT_PROFESSIONAL_N", "Professional N" },
			new object[] { 0x00000067, "PRODUCT_PROFESSIONAL_WMC", "Professional with Media Center" },
			new object[] { 0x00000036, "PRODUCT_SB_SOLUTION_SERVER_EM", "Server For SB Solutions EM" },
			new object[] { 0x00000033, "PRODUCT_SERVER_FOR_SB_SOLUTIONS", "Server For SB Solutions" },
			new object[] { 0x00000037, "PRODUCT_SERVER_FOR_SB_SOLUTIONS_EM", "Server For SB Solutions EM" },
			new object[] { 0x00000018, "PRODUCT_SERVER_FOR_SMALLBUSINESS", "Windows Server 2008 for Windows Essential Server Solutions" },
			new object[] { 0x00000023, "PRODUCT_SERVER_FOR_SMALLBUSINESS_V", "Windows Server 2008 without Hyper-V for Windows Essential Server Solutions" },
			new object[] { 0x00000021, "PRODUCT_SERVER_FOUNDATION", "Server Foundation" },
			new object[] { 0x00000032, "PRODUCT_SB_SOLUTION_SERVER", "Windows Small Business Server 2011 Essentials" },
			new object[] { 0x00000009, "PRODUCT_SMALLBUSINESS_SERVER", "Windows Small Business Server" },
			new object[] { 0x00000019, "PRODUCT_SMALLBUSINESS_SERVER_PREMIUM", "Small Business Server Premium" },
			new object[] { 0x0000003F, "PRODUCT_SMALLBUSINESS_SERVER_PREMIUM_CORE", "Small Business Server Premium (core installation)" },
			new object[] { 0x00000038, "PRODUCT_SOLUTION_EMBEDDEDSERVER", "Windows MultiPoint Server" },
			new object[] { 0x0000004F, "PRODUCT_STANDARD_EVALUATION_SERVER", "Server Standard (evaluation installation)" },
			new object[] { 0x00000007, "PRODUCT_STANDARD_SERVER", "Server Standard" },
			new object[] { 0x0000000D, "PRODUCT_STANDARD_SERVER_CORE", "Server Standard (core installation)" },
			new object[] { 0x00000024, "PRODUCT_STANDARD_SERVER_V", "Server Standard without Hyper-V" },
			new object[] { 0x00000028, "PRODUCT_STANDARD_SERVER_CORE_V", "Server Standard without Hyper-V (core installation)" },
			new object[] { 0x00000034, "PRODUCT_STANDARD_SERVER_SOLUTIONS", "Server Solutions Premium" },
			new object[] { 0x00000035, "PRODUCT_STANDARD_SERVER_SOLUTIONS_CORE", "Server Solutions Premium (core installation)" },
			new object[] { 0x0000000B, "PRODUCT_STARTER", "Starter" },
			new object[] { 0x00000042, "PRODUCT_STARTER_E", "Not supported" },
			new object[] { 0x0000002F, "PRODUCT_STARTER_N", "Starter N" },
			new object[] { 0x00000017, "PRODUCT_STORAGE_ENTERPRISE_SERVER", "Storage Server Enterprise" },
			new object[] { 0x0000002E, "PRODUCT_STORAGE_ENTERPRISE_SERVER_CORE", "Storage Server Enterprise (core installation)" },
			new object[] { 0x00000014, "PRODUCT_STORAGE_EXPRESS_SERVER", "Storage Server Express" },
			new object[] { 0x0000002B, "PRODUCT_STORAGE_EXPRESS_SERVER_CORE", "Storage Server Express (core installation)" },
			new object[] { 0x00000060, "PRODUCT_STORAGE_STANDARD_EVALUATION_SERVER", "Storage Server Standard (evaluation installation)" },
			new object[] { 0x00000015, "PRODUCT_STORAGE_STANDARD_SERVER", "Storage Server Standard" },
			new object[] { 0x0000002C, "PRODUCT_STORAGE_STANDARD_SERVER_CORE", "Storage Server Standard (core installation)" },
			new object[] { 0x0000005F, "PRODUCT_STORAGE_WORKGROUP_EVALUATION_SERVER", "Storage Server Workgroup (evaluation installation)" },
			new object[] { 0x00000016, "PRODUCT_STORAGE_WORKGROUP_SERVER", "Storage Server Workgroup" },
			new object[] { 0x0000002D, "PRODUCT_STORAGE_WORKGROUP_SERVER_CORE", "Storage Server Workgroup (core installation)" },
			new object[] { 0x00000000, "PRODUCT_UNDEFINED", "An unknown product" },
			new object[] { 0x00000001, "PRODUCT_ULTIMATE", "Ultimate" },
			new object[] { 0x00000047, "PRODUCT_ULTIMATE_E", "Not supported" },
			new object[] { 0x0000001C, "PRODUCT_ULTIMATE_N", "Ultimate N" },
			new object[] { 0x00000011, "PRODUCT_WEB_SERVER", "Web Server (full installation)" }
		};

    /// <summary>
    /// Returns the number of table rows; Lookup reads it again on each loop pass, which only reads
    /// the array's Length.
    /// </summary>
    public static int Length()
    {
        return _array.Length;
    }

    /// <summary>
    /// A linear scan that returns on the first row whose first column equals id. For example, id
    /// 0x30 matches the PRODUCT_PROFESSIONAL row and returns "PRODUCT_PROFESSIONAL Professional",
    /// while an id with no row, such as 0x100, falls through to string.Empty without throwing.
    /// </summary>
    public static string Lookup(int id)
    {
        for (int i = 0; i < Length(); i++)
        {
            // The cast unboxes the stored value and succeeds because each first column is an int
            // literal; a row whose id was stored as a uint or long would make it throw
            // InvalidCastException.
            if ((int)_array[i][0] == id)
            {
                // Column 1 holds the constant name and column 2 the description; a row with fewer
                // than three entries would throw here.
                string first = (string)(((object[])_array[i])[1]);
                string second = (string)(((object[])_array[i])[2]);
                // Joins both columns with a single space, so a match on the PRODUCT_ULTIMATE row
                // yields "PRODUCT_ULTIMATE Ultimate".
                return string.Format("{0} {1}", first, second);
            }
        }

        // An unknown id gives an empty string, not null, so callers can use the result without a
        // null check.
        return string.Empty;
    }

    /// <summary>
    /// The import sets no CharSet, so the default ANSI setting applies and the runtime binds the
    /// ANSI export, which matches the struct's ANSI layout. Passing the struct by ref lets the
    /// native call fill it in place.
    /// </summary>
    [DllImport("kernel32")]
    public static extern bool GetVersionEx(ref OsVersionInfoEx osVersionInfoEx);

    /// <summary>
    /// The product type comes back through the out parameter, and Identify passes that value to
    /// Lookup to match the table's first column.
    /// </summary>
    [DllImport("kernel32.dll")]
    public static extern bool GetProductInfo(
       int dwOSMajorVersion,
       int dwOSMinorVersion,
       int dwSpMajorVersion,
       int dwSpMinorVersion,
       out int pdwReturnedProductType);


    /// <summary>
    /// Throws a plain Exception when GetVersionEx returns false; otherwise returns Lookup's string,
    /// which is empty when the product type has no table row.
    /// </summary>
    public static string Identify()
    {
        OsVersionInfoEx osVersionInfoEx = new OsVersionInfoEx();
        // GetVersionEx reads this size to tell which structure it was given; without it the call
        // fails and Identify reaches the throw below.
        osVersionInfoEx.dwOSVersionInfoSize = Marshal.SizeOf(osVersionInfoEx);
        if (!GetVersionEx(ref osVersionInfoEx))
        {
            throw new Exception("Could not determine OS Version");
        }
        int productId = 0;
        // The uint major and minor versions are cast to int, and the UInt16 service pack fields
        // widen to int implicitly to match the import's signature.
        GetProductInfo(
           (int)osVersionInfoEx.dwMajorVersion,
           (int)osVersionInfoEx.dwMinorVersion,
           osVersionInfoEx.wServicePackMajor,
           osVersionInfoEx.wServicePackMinor,
           out productId);
        return WIN_EDITIONS.Lookup(productId);
    }
}
