/*
 * Checks two things in the ActiveGuard serialization types: that AlarmType members carry display
 * names through DisplayAttribute, and that JSON for the base Request and Response types comes back
 * as the matching concrete type.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using ActiveGuard.Serialization;
using Newtonsoft.Json;
using Xunit;

namespace Tests.ActiveGuardSerialization
{
    public class ActiveGuardSerializationTests
    {
        [Fact]
        public void AlarmTypeDisplayNamesComeFromTheResources()
        {
            // GetName returns the attribute's Name, resolved through its resource type when one is
            // set. A field without the attribute would make GetCustomAttribute return null and
            // fail the call.
            string Name(string field) => typeof(AlarmType).GetField(field).GetCustomAttribute<DisplayAttribute>().GetName();

            Assert.Equal("Registered face detection", Name(nameof(AlarmType.RegisteredFaceDetection)));
            Assert.Equal("Licence plate detection", Name(nameof(AlarmType.LicensePlateDetection)));
            Assert.Equal("Maximum usage of image storage drive reached", Name(nameof(AlarmType.MaxUsageOfImageStorageDriveReached)));
        }

        [Fact]
        public void RequestsAndResponsesAreReadBackByTheirTypeGuid()
        {
            // A concrete LogRequest is written and then read through the base type, so the
            // concrete type must be chosen from the JSON alone.
            Request request = JsonConvert.DeserializeObject<Request>(JsonConvert.SerializeObject(new LogRequest { TimeStamp = 42 }));
            Assert.Equal(42, Assert.IsType<LogRequest>(request).TimeStamp);

            // This JSON holds nothing but the type guid, so that guid alone decides the concrete
            // type that is built.
            request = JsonConvert.DeserializeObject<Request>("{\"RequestType\":\"" + ServiceDescriptionRequest.RequestTypeGuid + "\"}");
            Assert.IsType<ServiceDescriptionRequest>(request);

            Response response = JsonConvert.DeserializeObject<Response>(JsonConvert.SerializeObject(
                new ServiceDescriptionResponse { Channels = new[] { 3, 5 } }));
            Assert.Equal(new[] { 3, 5 }, Assert.IsType<ServiceDescriptionResponse>(response).Channels);
        }
    }
}
