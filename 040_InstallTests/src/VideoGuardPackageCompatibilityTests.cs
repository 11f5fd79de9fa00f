/*
 * Gives the installer a single test that passes only when EvoPresentCheck finds the required
 * product installed for this package.
 */
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Setup;
using Install.Tests.Compatibility;
using System;
using System.Collections.Generic;

namespace Install.Tests
{
    [UsedImplicitly]
    public class VideoGuardPackageCompatibilityTests : TestList
    {
        public IList<ITest> Tests { get; private set; }

        public override IList<ITest> GenerateTests()
        {
            // Package info is read once when the tests are generated, and the test's delegate
            // captures it.
            var packageInfo = Application.PackageInfo;
            return new List<ITest>
                       {
                           new Test  {Title = "VideoGuardPackageCompatibilityTest", Action = x => VideoGuardPackageCompatibilityTest(x, packageInfo)}
                       };
        }

        /// <summary>
        /// Records the check's result and a message on the test; the message is written on both
        /// outcomes.
        /// </summary>
        private void VideoGuardPackageCompatibilityTest(Test test, PackageInfo packageInfo)
        {
            EvoPresentCheck check = new EvoPresentCheck();
            test.Passed = check.PerformTest(packageInfo);
            test.Message = $" Unable to detect installed [ProductNameEvo] {packageInfo.Platform} product on this computer. Please install [ProductNameEvo] {packageInfo.Edition} product before installing this package.";
        }
    }
}
