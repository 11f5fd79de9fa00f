/*
 * Checks that activation messages survive a protobuf-net round trip, and how an activation reply
 * picks its error text. RoundTrip writes a value to a memory stream, rewinds it and reads a new
 * object back. The first test round-trips a full request and compares its fields. It then builds a
 * reply from the round-tripped request and round-trips that too, so the reply's own fields are
 * covered as well. The second test sets reply fields directly and checks GetErrorText.
 */
using System;
using System.IO;
using activation;
using ProtoBuf;
using Xunit;

namespace Tests.Activation
{
    public class ActivationTests
    {
        private static T RoundTrip<T>(T value)
        {
            using (var ms = new MemoryStream())
            {
                Serializer.Serialize(ms, value);
                // Rewinding is required: without it Deserialize would start at the end of the
                // written data and find nothing to read.
                ms.Position = 0;
                return Serializer.Deserialize<T>(ms);
            }
        }

        [Fact]
        public void ActivationRequestRoundTripsAndItsReplyStartsFailed()
        {
            var request = new ActivationRequest
            {
                Version = 2,
                Data = new byte[] { 1, 2, 3 },
                PuId = Guid.NewGuid(),
                RequestType = RequestType.Free,
                FreeFullHdRequestForm = new FreeFullHdRequestForm { FirstName = "Ann", Email = "a@b.c", Country = 49, SubscribeToNewsletter = true },
                InstallType = 'S',
                SoftwareVersion = "6.8.1",
                Language = "de",
            };

            var back = RoundTrip(request);
            Assert.Equal(request.PuId, back.PuId);
            Assert.Equal(new byte[] { 1, 2, 3 }, back.Data);
            Assert.Equal(RequestType.Free, back.RequestType);
            Assert.Equal('S', back.InstallType);
            Assert.Equal(("6.8.1", "de"), (back.SoftwareVersion, back.Language));
            Assert.Equal(("Ann", 49, true), (back.FreeFullHdRequestForm.FirstName, back.FreeFullHdRequestForm.Country, back.FreeFullHdRequestForm.SubscribeToNewsletter));

            // The reply is built from the deserialized request, so it can only carry over fields
            // that survived serialization. It is expected to keep Version 2 and RequestType Free,
            // to hold Error Internal and to have no license bytes yet.
            var reply = RoundTrip(back.Reply());
            Assert.Equal((2, RequestType.Free, RequestError.Internal), (reply.Version, reply.RequestType, reply.Error));
            Assert.Null(reply.LicenseBytes);
            Assert.Equal("There was an internal error processing request", reply.GetErrorText());
        }

        [Fact]
        public void ErrorTextPrefersTheServersText()
        {
            // Whitespace-only ErrorText counts as absent, so the text for the error code is used.
            // Non-blank server text wins over the code's text, and None with no text gives an
            // empty string.
            Assert.Equal("Trial already issued", new ActivationReply { Error = RequestError.TrialAlreadyIssued, ErrorText = " " }.GetErrorText());
            Assert.Equal("from server", new ActivationReply { Error = RequestError.Retry, ErrorText = "from server" }.GetErrorText());
            Assert.Equal("", new ActivationReply { Error = RequestError.None }.GetErrorText());
        }
    }
}
