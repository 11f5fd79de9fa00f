/*
 * Maps domain events to internal notification messages. Only motion start and end are supported,
 * and both become the ONVIF motion-alarm topic in the ConcreteSet dialect with a single State
 * value.
 */
using System;

namespace OnvifServer
{
    internal static class OnvifNotificationMapper
    {
        private const string MotionTopic = "tns1:VideoSource/MotionAlarm";
        private const string ConcreteSetDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

        private const string Source_Source = "Source";
        private const string Data_State = "State";

        public static InternalNotificationMessage FromDomainEvent(DomainEvent e)
        {
            if (e == null) throw new ArgumentNullException("e");

            switch (e.EventType)
            {
                case EventType.MotionStarted: return CreateMotion(e, true);
                case EventType.MotionEnded: return CreateMotion(e, false);
                // Any other event type throws ArgumentException rather than producing a message
                // with no topic.
                default: throw new ArgumentException(string.Format("Unsupported domain event: {0}", e.EventType), "e");
            }
        }

        private static InternalNotificationMessage CreateMotion(DomainEvent e, bool isMotion)
        {
            // Это соответствует обычному motion-индикатору, но внутренний объект
            // остаётся transport-agnostic.
            var m = new InternalNotificationMessage
            {
                Topic = MotionTopic,
                Dialect = ConcreteSetDialect,
                UtcTime = e.TimeUtc,
                PropertyOperation = "Changed"
            };

            // The video source token becomes the Source item named "Source", with null turned into
            // an empty value. State is "true" for MotionStarted and "false" for MotionEnded.
            m.AddSource(Source_Source, e.VideoSourceToken ?? string.Empty);
            m.AddData(Data_State, isMotion ? "true" : "false");

            return m;
        }
    }
}
