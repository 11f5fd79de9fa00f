/*
 * Defines the protobuf-net messages exchanged during activation: a client request, the server's
 * reply, a confirmation carrying a licence hash, and a registration form nested inside requests.
 * ActivationRequest.Reply seeds a reply that echoes the request's Version and RequestType and
 * starts out as an internal error, so a handler only overwrites what differs. ActivationReply
 * turns its Error code into user-facing text, preferring any ErrorText it carries. The ProtoMember
 * tags and enum numbers are what goes on the wire, so changing them changes the encoded messages.
 */
using System;
using ProtoBuf;

namespace activation
{
    public enum RequestType
    {
        Activation = 1,
        Free = 2,
        Deactivation = 3,
        Trial = 4
    }

    public enum RequestError
    {
        None = 0,
        Internal = 1,
        /// <summary>
        /// Members from Input onward take implicit values counting up from Internal (Input is 2,
        /// TrialAlreadyIssued is 10), so inserting or reordering an entry shifts the number of
        /// every later code as serialized.
        /// </summary>
        Input,
        Hardware,
        PurchaseId,
        Activated,
        Retry,
        Incompatible,
        VirtualMachine,
        SupportExpired,
        TrialAlreadyIssued,
    }

    [ProtoContract]
    public class ActivationRequest
    {
        /// <summary>
        /// Field tags, not property names, identify values in the encoded message, so renaming a
        /// property is harmless but renumbering a tag is not.
        /// </summary>
        [ProtoMember(1)]
        public byte Version { get; set; }
        [ProtoMember(2)]
        public byte[] Data { get; set; }
        [ProtoMember(3)]
        public Guid PuId { get; set; }
        [ProtoMember(4)]
        public RequestType RequestType { get; set; }
        [ProtoMember(5)]
        public FreeFullHdRequestForm FreeFullHdRequestForm { get; set; }
        [ProtoMember(6)]
        public char InstallType { get; set; }
        [ProtoMember(7)]
        public string SoftwareVersion { get; set; }
        [ProtoMember(8)]
        public string Language { get; set; }

        /// <summary>
        /// Error starts as Internal and LicenseBytes as null, so a handler reporting success must
        /// set Error to None and supply the licence bytes itself; one that returns the seed
        /// unchanged reports an internal error.
        /// </summary>
        public ActivationReply Reply()
        {
            return new ActivationReply
            {
                Version = Version,
                RequestType = RequestType,
                Error = RequestError.Internal,
                LicenseBytes = null
            };
        }
    }

    [ProtoContract]
    public class ActivationReply
    {
        [ProtoMember(1)]
        public byte Version { get; set; }
        [ProtoMember(2)]
        public byte[] LicenseBytes { get; set; }
        [ProtoMember(3)]
        public RequestType RequestType { get; set; }
        [ProtoMember(4)]
        public RequestError Error { get; set; }
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        public string GetErrorText()
        {
            // Whitespace-only ErrorText counts as absent and falls back to the text mapped from
            // Error.
            if (!string.IsNullOrWhiteSpace(ErrorText))
                return ErrorText;

            return GetErrorText(Error);
        }

        public static string GetErrorText(RequestError re)
        {
            switch (re)
            {
                // None yields an empty string rather than null, so callers can show the result
                // without a null check.
                case RequestError.None:
                    return "";
                case RequestError.Input:
                    return "There was an error processing request";
                case RequestError.Hardware:
                    return "Incompatible system configuration, please contact support";
                case RequestError.PurchaseId:
                    return "Supplied license key does not appear to be valid, sorry";
                case RequestError.Activated:
                    return "Re-activation is not possible";
                case RequestError.Retry:
                    return "Retry in 5 minutes";
                case RequestError.Incompatible:
                    return "Distribution is not compatible with supplied license key";
                case RequestError.VirtualMachine:
                    return "[ProductNameServer] does not support running in a Virtual Environment";
                case RequestError.SupportExpired:
                    return "Activation is not possible because the installed software version is newer than allowed by your subscription.\nPlease acquire a subscription upgrade for your license and try again.";
                case RequestError.TrialAlreadyIssued:
                    return "Trial already issued";
                // Internal and any number outside the enum, such as a code received as 11, end up
                // with this generic message.
                default:
                    return "There was an internal error processing request";
            }
        }
    }

    [ProtoContract]
    public class ActivationConfirmation
    {
        [ProtoMember(1)]
        public byte Version { get; set; }
        [ProtoMember(2)]
        public string LicenseHash { get; set; }
    }

    [ProtoContract]
    public class FreeFullHdRequestForm
    {
        [ProtoMember(1)]
        public string FirstName { get; set; }
        [ProtoMember(2)]
        public string LastName { get; set; }
        [ProtoMember(3)]
        public string Email { get; set; }
        [ProtoMember(4)]
        public string Phone { get; set; }
        [ProtoMember(5)]
        public int Country { get; set; }
        [ProtoMember(6)]
        public string City { get; set; }
        [ProtoMember(7)]
        public int FieldOfApplication { get; set; }
        [ProtoMember(8)]
        public string Name { get; set; }
        [ProtoMember(9)]
        public bool SubscribeToNewsletter { get; set; }
    }
}
