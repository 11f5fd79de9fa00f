namespace Install.Tests
{
    public static class InstallationDefines
    {
       /// <summary>
       /// Only an installed "ObdaLor View Pro" may be upgraded by the "Ralsavel" package. Every
       /// other pair returns false, including a package matched with itself. The comparison is
       /// exact and case-sensitive, and null never matches.
       /// </summary>
       public static bool CrossOEMUpgradeAllowed(string InstalledPackage, string Package)
        {

            if(Package == "Ralsavel")
            {
                if(InstalledPackage == "ObdaLor View Pro")
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }

            else
            {
                return false;
            }

        }

    }
}
