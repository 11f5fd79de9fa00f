// Stand-in for WPF's System.Windows.ThemeInfoAttribute and ResourceDictionaryLocation (PresentationFramework),
// for the net48 tests under Mono, which has no WPF: where an assembly keeps its theme and generic resources.
namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None,
        SourceAssembly,
        ExternalAssembly
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
            ThemeDictionaryLocation = themeDictionaryLocation;
            GenericDictionaryLocation = genericDictionaryLocation;
        }

        public ResourceDictionaryLocation ThemeDictionaryLocation { get; }
        public ResourceDictionaryLocation GenericDictionaryLocation { get; }
    }
}
