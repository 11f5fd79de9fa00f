/*
 * Decides whether the running Windows version is supported. OSHelpers queries the OS version
 * through GetVersionEx, and TdigitVersion compares major, minor and service-pack triples in that
 * order. The supportedOS subclasses each hold a fixed list of such triples. ClientOSTest picks the
 * server or client list from the edition name, and passes when the current triple is not older
 * than that list's first entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Install.Tests.Compatibility
{

    public class Test
    {
        public Action<Test> Action { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }

        public bool Passed { get; set; }

        /// <summary>
        /// Hands the instance to Action, which sets Passed and Message. Action must be assigned
        /// first, since invoking a null delegate throws.
        /// </summary>
        public void Run()
        {
            Action(this);
        }
    }
    public class OSHelpers
    {
        /// <summary>
        /// Throws when the version query fails, so callers get either all three numbers or an
        /// exception.
        /// </summary>
        public OSHelpers()
        {
            // Get Installed OS
            WIN_EDITIONS.OsVersionInfoEx dotNet4GetVersion = new WIN_EDITIONS.OsVersionInfoEx();
            // GetVersionEx requires the structure's size field to be filled in before the call.
            dotNet4GetVersion.dwOSVersionInfoSize = Marshal.SizeOf(dotNet4GetVersion);

            if (!WIN_EDITIONS.GetVersionEx(ref dotNet4GetVersion))
            {
                throw new Exception("Could not determine OS Version");
            }
            else
            {
                nMajorVersion = Convert.ToInt32(dotNet4GetVersion.dwMajorVersion);
                nMinorVersion = Convert.ToInt32(dotNet4GetVersion.dwMinorVersion);
                // The third number is the service pack major version, not a build number.
                nSPVersion = Convert.ToInt32(dotNet4GetVersion.wServicePackMajor);
            }
        }

        public int nMajorVersion { get; private set; }

        public int nMinorVersion { get; private set; }

        public int nSPVersion { get; private set; }

        public String GetWinVer()
        {
            String WinVersion = WIN_EDITIONS.Identify();
            return WinVersion;
        }
    }

    public class installerCompatOS : supportedOS
    {
        public installerCompatOS(): base()
        {
            Add( new List<TdigitVersion>()
            {
                new TdigitVersion(6, 1, 0), // Win7
                new TdigitVersion(6, 1, 1), // Win7
                new TdigitVersion(6, 2, 0), // Win2012
                new TdigitVersion(6, 2, 1), // Win8
                new TdigitVersion(6, 2, 2), // Win8
                new TdigitVersion(6, 3, 0), // Win2012 r2
                new TdigitVersion(6, 3, 1), // Win2012 r2
                new TdigitVersion(6, 3, 2), // Win2012 r2
                new TdigitVersion(10, 0, 0), // Win10
                new TdigitVersion(10, 0, 1), // Win10
                new TdigitVersion(10, 0, 2)  // Win10
            });
        }
    }

    public class clientCompatOS : supportedOS
    {
        public clientCompatOS(): base()
        {
            Add(new List<TdigitVersion>()
            {
                new TdigitVersion(6, 1, 0), // Win7
                new TdigitVersion(6, 1, 1), // Win7
                new TdigitVersion(6, 2, 0), // Win2012
                new TdigitVersion(6, 2, 1), // Win8
                new TdigitVersion(6, 2, 2), // Win8
                new TdigitVersion(6, 3, 0), // Win2012 r2
                new TdigitVersion(6, 3, 1), // Win2012 r2
                new TdigitVersion(6, 3, 2), // Win2012 r2
                new TdigitVersion(10, 0, 0), // Win10
                new TdigitVersion(10, 0, 1), // Win10
                new TdigitVersion(10, 0, 2)  // Win10
            });
        }
    }

    public class clientCompatServerOS : supportedOS
    {
        public clientCompatServerOS(): base()
        {
            Add(new List<TdigitVersion>()
            {
                new TdigitVersion(6, 2, 0), // Win2012       
                new TdigitVersion(6, 2, 1), // Win2012
                new TdigitVersion(6, 2, 2), // Win2012
                new TdigitVersion(6, 3, 0), // Win2012 r2       
                new TdigitVersion(6, 3, 1), // Win2012 r2
                new TdigitVersion(6, 3, 2), // Win2012 r2
                new TdigitVersion(10, 0, 0), // Win2016
                new TdigitVersion(10, 0, 1), // Win2016
                new TdigitVersion(10, 0, 2)  // Win2016
            });
        }
    }

    /// <summary>
    /// Keeps entries in insertion order; NotOlder treats the first entry as the minimum version.
    /// </summary>
    public class  supportedOS
    {
        private List<TdigitVersion> _supportedList;

        /// <summary>
        /// Needs an exact match on all three numbers with some entry.
        /// </summary>
        public Boolean Lookup( TdigitVersion version )
        {

            foreach ( TdigitVersion ver in _supportedList )
            {
                if ( ver.CompareTo(version) == 0 )
                {
                    return (true);
                }
            }
            return (false);
        }

        public Boolean NotOlder(TdigitVersion version)
        {

           // Compares only against the first entry and is true when the version equals or exceeds
           // it. Example: first entry 6.1.0 and version 10.0.0 give CompareTo -1, so true. An
           // empty list throws ArgumentOutOfRangeException here.
           if (_supportedList[0].CompareTo(version) == -1 || _supportedList[0].CompareTo(version) == 0)
            {
                return (true);
            }
            return (false);
        }

        public supportedOS()
        {
            _supportedList = new List<TdigitVersion>();
        }

        ~supportedOS() 
        {

        }

        /// <summary>
        /// A null argument is ignored; any argument that is not a TdigitVersion throws.
        /// </summary>
        public void Add(Object obj)
        {
            if (obj != null)
            {
                TdigitVersion obj_as = obj as TdigitVersion;
                if ( obj_as != null )
                {
                    _supportedList.Add( obj_as );
                    return;
                }
                throw new ArgumentException("argument is not TdigitVersion");
            }

        }
        /// <summary>
        /// A null list is ignored; otherwise the entries are appended after any already added.
        /// </summary>
        public void Add(List<TdigitVersion> obj)
        {
            if (obj != null)
            {
                _supportedList.AddRange(obj);
            }

        }
    }

    /// <summary>
    /// Version triple ordered by major, then minor, then the third number.
    /// </summary>
    public class TdigitVersion : IComparable<Object>
    {
        private Int32 _nMajor;
        private Int32 _nMinor;
        private Int32 _nBuild;

        public TdigitVersion(Int32 Major, Int32 Minor, Int32 Build)
        {
            _nMajor = Major;
            _nMinor = Minor;
            _nBuild = Build;
        }

        public List<Int32> GetAs()
        {
            return new List<Int32>() { _nMajor, _nMinor, _nBuild };
        }

        /// <summary>
        /// Returns at the first part that differs. For example, 6.2.0 against 6.1.2 returns 1
        /// because minor 2 is greater than 1. Any version compares greater than null (returns 1),
        /// and an argument of another type throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj != null)
            {
                TdigitVersion obj_as = obj as TdigitVersion;
                if ( obj_as != null )
                {
                    int[] SA = { _nMajor, _nMinor, _nBuild };
                    int[] SB = { obj_as._nMajor, obj_as._nMinor, obj_as._nBuild };
                    for (int i = 0; i < SA.Length; i++)
                    {
                        if (SA[i] != SB[i])
                        {
                            if (SA[i] > SB[i])
                            {
                                return 1;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                    }
                    return 0;
                }
                else
                {
                    throw new ArgumentException("Object is not a TdigitVersion");
                }
            }
            else
            {
                return 1;
            }
        }
    }
 
    class ClientOSTest : Test
    {
        /// <summary>
        /// Server editions are held to the server list, whose first entry is 6.2.0, and all others
        /// to the client list starting at 6.1.0. Example: a server reporting 6.1 with service pack
        /// 1 fails, since 6.2.0 is newer than 6.1.1.
        /// </summary>
        public bool PerformTest()    
        {

            // Get Installed OS
            String WinInstVer = WIN_EDITIONS.Identify();
            OSHelpers nOSVersion = new OSHelpers();

            TdigitVersion CurrentVers = new TdigitVersion(nOSVersion.nMajorVersion, nOSVersion.nMinorVersion, nOSVersion.nSPVersion); // Current OS Version

            // The edition counts as a server when its name contains "server" in any letter case.
            if (WinInstVer.IndexOf("server", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                clientCompatServerOS installerCompatServer = new clientCompatServerOS();
              
                if (installerCompatServer.NotOlder(CurrentVers))
                {
                    return true;
                }
            }
            else
            {
                clientCompatOS installerCompat = new clientCompatOS();
                if (installerCompat.NotOlder(CurrentVers))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
