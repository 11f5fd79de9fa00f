/*
 * Defines several TestList subclasses, each of whose GenerateTests returns a fixed list of Test
 * objects that pair a Title with an Action. The Action receives the Test and writes its outcome
 * into Message and Passed. Apart from DummyNegativeTests, each action builds a checker object and
 * calls its PerformTest, then sets Message to "OK" with Passed true on success, or to a
 * user-facing explanation with Passed false otherwise. Actions wrapped in try/catch report an
 * exception's text in Message but still leave Passed true, while the unwrapped ones let the
 * exception escape to whatever invokes the Action. Building a list runs no checks; all work
 * happens when an Action runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Setup;
using Install.Tests.Compatibility;
using InstallHelpers;

namespace Install.Tests
{
    /// <summary>
    /// Wraps the NDAAComplianceTest checker as a single test that needs the program data folder and
    /// the ignore-configuration flag.
    /// </summary>
    [UsedImplicitly]
    public class ModelsCompatibilityTests : TestList
    {
        /// <summary>
        /// Unlike the other lists in this file, this Action is a lambda, because the check needs
        /// two extra arguments that the one-parameter Action does not carry.
        /// </summary>
        public override IList<ITest> GenerateTests()
        {

            // Both values are copied into locals here and captured by the lambda, so the test uses
            // the values read when the list was built, not the ones current when the Action later
            // runs.
            var pdDir = Application.ProgramData;
            bool IgnoreConfiguration = Application.IgnoreExistingConfiguration;
            return new List<ITest>
                {
                    new Test
                        {
                            Title = "ModelsComptibilityTest",
                            Action = test => {ModelsComptibilityTest(test,pdDir,IgnoreConfiguration);}
                        }
                };
        }

        /// <summary>
        /// PDDIR and IgnoreConfiguration are passed unchanged to NDAAComplianceTest.PerformTest,
        /// and its boolean alone chooses between the "OK" pass and the device-compliance failure
        /// text.
        /// </summary>
        private void ModelsComptibilityTest(Test test, string PDDIR, bool IgnoreConfiguration)
        {

            try
            {
                var clientTest = new NDAAComplianceTest();     
                if (clientTest.PerformTest(PDDIR, IgnoreConfiguration))
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    // The text is fixed and names no particular device; it offers the user two
                    // ways forward: remove the devices by hand or continue with a full
                    // installation.
                    test.Message = "Your configuration already contains some devices that are not NDAA compliant. Please cancel the installation and delete them manually before proceeding, or continue with full installation.";

                    test.Passed = false;
                }
               

            }
            catch (Exception e)
            {
                // Only the exception's Message is shown, without its type or stack trace, and the
                // test is still marked passed, so a check that throws never counts as a failed
                // requirement.
                test.Message = string.Format("test test failed exception: {0}", e.Message);
                test.Passed = true; // don't stop installation ;;

            }
        }
    }

    /// <summary>
    /// Groups two independent checks, ClientTest and ClientOSTest, as separate entries so each
    /// reports its own Title, message and result.
    /// </summary>
    [UsedImplicitly]
    public class ClientCompatibilityTests : TestList
    {
        public override IList<ITest> GenerateTests()
        {

            return new List<ITest>
                {
                    new Test
                        {
                            Title = "ClientComptibilityTest",
                            Action = ClientComptibilityTest
                        },
                     new Test
                        {
                            Title = "OSComptibilityTest",
                            Action = OSComptibilityTest
                        }
                };
        }

        /// <summary>
        /// A false result gives a multi-line warning that uses \r\n breaks and indented requirement
        /// items. This code does not substitute bracketed tokens such as [InstallFeaturesCsmName];
        /// they stay in Message as written.
        /// </summary>
        private void ClientComptibilityTest(Test test)
        {

            try
            {
                var clientTest = new ClientTest();

                if (clientTest.PerformTest())
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    test.Message =
                        "Warning: [InstallFeaturesCsmName] minimal requirement test failed! [InstallFeaturesCsmName] cannot be installed on this system.\r\n\r\nPlease make sure the system is installed with:\r\n    - DirectX 11 support\r\n    - Graphics card with at least 256 MB of memory\r\n    - Latest driver version of the graphics card\r\n \r\nYou can install [InstallFeaturesCsmName] later after the above requirements have been met. To do this please go to Control Panel, then to \r\nthe Programs and Features section and select Change for the [ProductName] or run the same installation package.";

                    test.Passed = false;
                }

            }
            catch (Exception e)
            {
                // This prefix is shared with ServerComptibilityTest and CertificateValidationTest,
                // so the user can tell that the check could not run, as opposed to a requirement
                // that failed.
                test.Message = string.Format("Installation wizard was unable to perform pre-requirement test.Exception message: {0}", e.Message);
                test.Passed = true; // don't stop installation ;;

            }
        }

        /// <summary>
        /// Runs ClientOSTest and reports an incompatible Windows version; failure text refers the
        /// user to the manual rather than naming the detected version.
        /// </summary>
        private void OSComptibilityTest(Test test)
        {
            try
            {
                var clientOSTest = new ClientOSTest();
                if (clientOSTest.PerformTest())
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    // The format string has no placeholders or braces and no arguments are passed,
                    // so string.Format returns the text unchanged.
                    test.Message = string.Format("Detected Microsoft Windows version is not compatible with the [ProductName]. Please refer to [ProductName] User manual for supported Microsoft Windows versions.");
                    test.Passed = false;
                }
            }
            catch (Exception e)
            {
                // Unlike the neighbouring catch blocks, this one shows the raw exception message
                // with no explanatory prefix.
                test.Message = e.Message.ToString();
                test.Passed = true; // don't stop installation ;;
            }
        }
    }




    /// <summary>
    /// Checks the CPU with CPUCheck2; on failure the message says an extra package is needed to
    /// continue, rather than saying installation is impossible.
    /// </summary>
    [UsedImplicitly]
    public class FR2GoodFilesCompatibilityTests : TestList
    {


        public override IList<ITest> GenerateTests()
        {

            return new List<ITest>
                {
                    new Test
                        {
                            Title = "FR2GoodFilesCompatibilityTest",
                            Action = FR2GoodFilesCompatibilityTest
                        }
                };
        }

        public IList<ITest> Tests { get; private set; }

        /// <summary>
        /// There is no try/catch here, so an exception from CPUCheck2 leaves Message and Passed
        /// unset and propagates to the caller of the Action.
        /// </summary>
        private void FR2GoodFilesCompatibilityTest(Test test)
        {
            // Appends the directory that ReflectionHelpers.GetDirectoryName reports for the
            // executing assembly to the process PATH before CPUCheck2 is created, so any PATH
            // lookup during the check can reach it. The change lasts for the process, and each run
            // appends the entry again, so PATH grows by one entry per call.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + Garvanex.Infrastructure.Utililities.ReflectionHelpers.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly()));

            var cpuCheck = new CPUCheck2();

            if (cpuCheck.PerformTest())
            {
                test.Message = "OK";
                test.Passed = true;
            }
            else
            {
                test.Message = "Warning: Face Recognition minimum requirement test failed!\n\nReason: target CPU does not have support for AVX instructions.\n\nInstallation requires additional files to continue.\n\nYou will be now asked to locate the FRGenericCPUFiles4.1.1.msi package.\nBrowse for it, then let the installation proceed.\n\nIf you do not have the additional FRGenericCPUFiles4.1.1.msi package, please download it from the same place you got the main Face Recognition installation file.";
                test.Passed = false;
            }
        }
    }

    /// <summary>
    /// Runs CPUCheck, not CPUCheck2, with a short generic failure message and no exception
    /// handling.
    /// </summary>
    [UsedImplicitly]
    public class FR2PackageCompatibilityTests : TestList
    {


        public override IList<ITest> GenerateTests()
        {

            return new List<ITest>
                {
                    new Test
                        {
                            Title = "FR2PackageCompatibilityTest",
                            Action = FR2PackageCompatibilityTest
                        }
                };
        }

        /// <summary>
        /// A false result blocks with the generic CPU message; an exception from CPUCheck
        /// propagates uncaught.
        /// </summary>
        private void FR2PackageCompatibilityTest(Test test)
        {
            var cpuCheck = new CPUCheck();

            if (cpuCheck.PerformTest())
            {
                test.Message = "OK";
                test.Passed = true;
            }
            else
            {
                test.Message = "Sorry, it appears that system CPU does not match minimum system requirements, please refer to user manual for additional information.";
                test.Passed = false;
            }
        }
    }

    /// <summary>
    /// Same check and messages as FR2PackageCompatibilityTests; only the class name and Title
    /// differ.
    /// </summary>
    [UsedImplicitly]
    public class LPRPackageCompatibilityTests : TestList
    {


        public override IList<ITest> GenerateTests()
        {

            return new List<ITest>
                {
                    new Test
                        {
                            Title = "LPRPackageCompatibilityTest",
                            Action = LPRPackageCompatibilityTest
                        }
                };
        }

        private void LPRPackageCompatibilityTest(Test test)
        {
            var cpuCheck = new CPUCheck();

            if (cpuCheck.PerformTest())
            {
                test.Message = "OK";
                test.Passed = true;
            }
            else
            {
                test.Message = "Sorry, it appears that system CPU does not match minimum system requirements, please refer to user manual for additional information.";
                test.Passed = false;
            }
        }
    }


    /// <summary>
    /// Groups three separate entries: InstallerOSTest, WindowsServerDesktopEnabled and the
    /// certificate check. The first has no exception handling, while the other two turn exceptions
    /// into a passed test with an explanatory message.
    /// </summary>
    [UsedImplicitly]
    public class CmsPackageCompatibilityTests : TestList
    {


        public override IList<ITest> GenerateTests()
        {

            return new List<ITest>
                {
                    new Test
                        {
                            Title = "CmsPackageCompatibilityTest",
                            Action = CmsPackageCompatibilityTest
                        },
                        new Test
                        {
                            Title = "ServerComptibilityTest",
                            Action = ServerComptibilityTest
                        },
                        new Test{
                            Title = "CertificateValidationTest",
                            Action = CertificateValidationTest

                        }
                };
        }

        /// <summary>
        /// Uses InstallerOSTest rather than ClientOSTest, although its failure text matches the OS
        /// message in ClientCompatibilityTests.
        /// </summary>
        private void CmsPackageCompatibilityTest(Test test)
        {
            var clientTest = new InstallerOSTest();
            if (clientTest.PerformTest())
            {
                test.Message = "OK";
                test.Passed = true;
            }
            else
            {
                test.Message = "Detected Microsoft Windows version is not compatible with the [ProductName]. Please refer to [ProductName] User manual for supported Microsoft Windows versions.";
                test.Passed = false;
            }

        }

        /// <summary>
        /// Fails when WindowsServerDesktopEnabled.PerformTest returns false, and the message tells
        /// the user how to add the 'Desktop Experience' feature before running the installation
        /// again.
        /// </summary>
        private void ServerComptibilityTest(Test test)
        {
            try
            {
                var clientTest = new WindowsServerDesktopEnabled();
                if (clientTest.PerformTest())
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    test.Message =
                        "[ProductName] compatibility verification failed!\r\n\r\nPlease make sure 'Desktop Experience' feature is installed!\r\n     \r\nPlease go to Server Manager Dashboard, then press 'Add Roles and Features' and press Next until you will see Features selection.\r\nFind a 'Desktop Experience' feature under User Interfaces and Infrastructure . Install it and launch the [ProductName] installation again.";
                    test.Passed = false;
                }
            }
            catch (Exception e)
            {
                test.Message = string.Format("Installation wizard was unable to perform pre-requirement test.Exception message: {0}", e.Message);
                test.Passed = true; // don't stop installation ;;

            }
        }

        private void CertificateValidationTest(Test test)
        {
            try
            {
                // The full name is required because this method shares its name with the
                // Install.Tests.Compatibility.CertificateValidationTest class; inside the method,
                // an unqualified CertificateValidationTest would resolve to the method itself.
                var t = new Install.Tests.Compatibility.CertificateValidationTest();
                if (t.PerformTest())
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    test.Message =
                        "[ProductName] code signing certificate validation failed!\r\n\r\n" +  
                        "\nCould not verify digital signature of the installation package because the required root certificate is missing.\n\u200B\nThis may happen because the existing root CA has expired. Please install all the latest updates on this machine and try again.";
                    test.Passed = false;
                }
            }
            catch (Exception e)
            {
                test.Message = string.Format("Installation wizard was unable to perform pre-requirement test.Exception message: {0}", e.Message);
                test.Passed = true; // don't stop installation ;;
            }
        }

    }

    /// <summary>
    /// Returns two tests that both point to the same Test1 method, so they differ only by Title,
    /// and both always fail with the same warning.
    /// </summary>
    [UsedImplicitly]
    public class DummyNegativeTests : TestList
    {

        public override IList<ITest> GenerateTests()
        {

            return new List<ITest>
                {

                    new Test
                        {
                            Title = "Sample test 1",
                            Action = Test1
                        }
                        ,
                    new Test
                        {
                            Title = "Sample test 2",
                            Action = Test1
                        }

                };
        }

        /// <summary>
        /// No check runs: every call writes the fixed warning and sets Passed to false. The inner
        /// braces only form a nested block and change nothing.
        /// </summary>
        private void Test1(Test test)
        {

            {
                test.Message =
                    "Warning: [ProductNameMonitor] minimal requirement test failed! [ProductNameMonitor] cannot be installed on this system.\r\n\r\nPlease make sure the system is installed with:\r\n    - DirectX 10 support\r\n    - Graphics card with at least 256 MB of memory\r\n    - Latest driver version of the graphics card\r\n \r\nYou can install [ProductNameMonitor] later after the above requirements have been met. To do this please go to Control Panel, then to \r\nthe Programs and Features section and select Change for the [ProductName] or run the same installation package.";
                test.Passed = false;
            }
        }
    }
}
