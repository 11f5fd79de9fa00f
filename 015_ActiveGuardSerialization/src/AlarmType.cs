/*
 * Lists the alarm kinds as the numbers 1 to 12. Each of the first twelve names carries a
 * DisplayAttribute whose Name is a property of Properties.Resources, so its display text is looked
 * up through Resources.ResourceManager under Resources.Culture. A second set of names follows, and
 * each equals one of the first, so a stored number reads back as the same member whichever name
 * wrote it.
 */
using System.ComponentModel.DataAnnotations;

namespace ActiveGuard.Serialization
{
    /// <summary>
    /// No member is 0, so default(AlarmType), such as an AlarmType property that was never set, has
    /// no name and no display text.
    /// </summary>
    public enum AlarmType
    {
        /// <summary>
        /// Name holds the resource key, not the text. Because ResourceType is set,
        /// DisplayAttribute.GetName() reads the static property of that name, here
        /// AlarmType_RegisteredFaceDetection.
        /// </summary>
        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_RegisteredFaceDetection),
            ResourceType = typeof(Properties.Resources))] RegisteredFaceDetection = 1,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_RegisteredPeopleDetection),
            ResourceType = typeof(Properties.Resources))] RegisteredPeopleDetection = 2,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_RegisteredVehicleDetection),
            ResourceType = typeof(Properties.Resources))] RegisteredVehicleDetection = 3,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_SystemError),
            ResourceType = typeof(Properties.Resources))] SystemError = 4,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_ReceivingDataLimitExceeded),
            ResourceType = typeof(Properties.Resources))] ReceivingDataLimitExceeded = 5,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_MaxUsageOfImageStorageDriveReached),
            ResourceType = typeof(Properties.Resources))] MaxUsageOfImageStorageDriveReached = 6,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_RegisteredLprDetection),
            ResourceType = typeof(Properties.Resources))] RegisteredLprDetection = 7,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_LicensePlateDetection),
            ResourceType = typeof(Properties.Resources))] LicensePlateDetection = 8,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_RegisteredCodeDetection),
            ResourceType = typeof(Properties.Resources))] RegisteredCodeDetection = 9,
        
        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_RegisteredContainerDetection),
            ResourceType = typeof(Properties.Resources))] RegisteredContainerDetection = 10,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_CodeDetection),
            ResourceType = typeof(Properties.Resources))] CodeDetection = 11,

        [DisplayAttribute(Name = nameof(Properties.Resources.AlarmType_ContainerDetection),
            ResourceType = typeof(Properties.Resources))] ContainerDetection = 12,

        /// <summary>
        /// The names the service uses for the same kinds; same numbers, so stored settings and
        /// messages read the same under either name.
        /// </summary>
        Face = RegisteredFaceDetection,
        /// <summary>
        /// The aliases carry no DisplayAttribute. Each one shares its number with a member above,
        /// so Enum.ToString or Enum.GetName on a value like 1 may give either Face or
        /// RegisteredFaceDetection.
        /// </summary>
        People = RegisteredPeopleDetection,
        Vehicle = RegisteredVehicleDetection,
        I_PROServerSystemError = SystemError,
        AIServerExceedReceivingDataLimit = ReceivingDataLimitExceeded,
        AIServerReachMaxDiskSpace = MaxUsageOfImageStorageDriveReached,
        AdvancedLpr = RegisteredLprDetection,
        Lpr = LicensePlateDetection,
        Ocr = RegisteredCodeDetection,
        Container = RegisteredContainerDetection,
        UnregisteredOcr = CodeDetection,
        UnregisteredContainer = ContainerDetection,
    }
}
