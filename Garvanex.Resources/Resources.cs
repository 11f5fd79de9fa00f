//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx, in the form the resource designer writes it.
// Add a property here for each string added to Resources.resx.
//------------------------------------------------------------------------------

namespace Garvanex.Resources
{
    using System.Globalization;
    using System.Resources;

    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Garvanex.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Tooltip of a control panel item whose source no longer exists.</summary>
        public static string STR_InvalidItemTooltip => ResourceManager.GetString("STR_InvalidItemTooltip", resourceCulture);

        public static string NotificationUpdateTimeTextBlock_UpdatedJustNow => ResourceManager.GetString("NotificationUpdateTimeTextBlock_UpdatedJustNow", resourceCulture);

        /// <summary>{0} is the number of whole minutes.</summary>
        public static string NotificationUpdateTimeTextBlock_UpdatedMinutesAgo => ResourceManager.GetString("NotificationUpdateTimeTextBlock_UpdatedMinutesAgo", resourceCulture);

        /// <summary>{0} is the number of whole hours.</summary>
        public static string NotificationUpdateTimeTextBlock_UpdatedHoursAgo => ResourceManager.GetString("NotificationUpdateTimeTextBlock_UpdatedHoursAgo", resourceCulture);

        /// <summary>{0} is the number of whole days.</summary>
        public static string NotificationUpdateTimeTextBlock_UpdatedDaysAgo => ResourceManager.GetString("NotificationUpdateTimeTextBlock_UpdatedDaysAgo", resourceCulture);
    }
}
