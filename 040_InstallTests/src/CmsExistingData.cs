/*
 * Makes ExistingData.Detect build CmsExistingConfiguration and CmsExistingLicense in place of the
 * base types.
 */
namespace Install.Tests
{
    public class CmsExistingData : ExistingData
    {
        protected override ExistingConfiguration CreateConfiguration()
        {
            return new CmsExistingConfiguration();
        }

        protected override ExistingLicense CreateLicense()
        {
            return new CmsExistingLicense();
        }
    }
}
