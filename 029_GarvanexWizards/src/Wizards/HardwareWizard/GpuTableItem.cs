/*
 * Holds the data for one GPU row in the hardware wizard's table, with settable capability, status
 * and request flags plus read-only properties computed from them. The computed flags let the table
 * show whether a device is being tested and whether decoding, including H.265, is in effect. Each
 * computed flag reads its inputs afresh on every access, so it needs no upkeep when those inputs
 * change.
 */
namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    // Garvanex.Wizards.Infrastructure (044) would hide Garvanex.Infrastructure here.
    using Infrastructure = global::Garvanex.Infrastructure;

    public class GpuTableItem : Infrastructure.Bindings.CommandViewModel
    {
        public GpuTableItem()
        {
        }

        public string Id { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public string Name { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public GpuStatus Status { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool CanRender { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool CanDecode { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool CanDecodeH265 { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public GpuStatus TestStatus { get; set; }
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool CanTest => true;

        /// <summary>
        /// A device marked for rendering that cannot render is always tested; e.g.
        /// IsRenderingDevice true and CanRender false gives true here, whatever the user asked for.
        /// </summary>
        public bool IsForceTesting => IsRenderingDevice && !CanRender;

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsTestRequested { get; set; }

        /// <summary>
        /// True when the test is either forced or requested, so clearing IsTestRequested does not
        /// stop a forced test.
        /// </summary>
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsTesting => IsForceTesting || IsTestRequested;

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsDecodingRequested { get; set; }

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsDecodingH265Requested { get; set; }

        /// <summary>
        /// Decoding counts only when it is both requested and supported, so a request on a GPU
        /// without decode support yields false.
        /// </summary>
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsDecoding => IsDecodingRequested && CanDecode;
        /// <summary>
        /// Builds on IsDecoding; e.g. with IsDecodingH265Requested and CanDecodeH265 both true but
        /// CanDecode false, IsDecoding is false and so is this.
        /// </summary>
        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsDecodingH265 => IsDecoding && IsDecodingH265Requested && CanDecodeH265;

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public int TestProgress { get; set; }

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public string StatusText { get; set; }

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsRenderingDevice { get; set; }

        [Infrastructure.Bindings.NotifyPropertyChanged(false)]
        public bool IsNew { get; set; }

        public Codec[] SupportedCodecs { get; set; }
    }
}
