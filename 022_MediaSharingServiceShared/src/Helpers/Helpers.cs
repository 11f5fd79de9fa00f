/*
 * Declares a two-method logging interface and a thread-safe byte counter. Counters can be chained
 * through a parent: each addition is applied to the counter and then to every ancestor, so a
 * connection's counter and a shared total stay in step without extra calls.
 */
using System.Threading;

namespace MediaSharingServiceShared.Helpers
{
    public interface ILogger
    {
        void Info(string text);

        void Error(string text);
    }

    /// <summary>Counts the bytes sent and received on a connection, and adds them to a parent statistic if one is given.</summary>
    public class CommunicationStatistic
    {
        private readonly CommunicationStatistic _parent;
        private long _sentDataAmount;
        private long _receivedDataAmount;

        public CommunicationStatistic(CommunicationStatistic parent)
        {
            _parent = parent;
        }

        public ulong SentDataAmount => (ulong)Interlocked.Read(ref _sentDataAmount);

        public ulong ReceivedDataAmount => (ulong)Interlocked.Read(ref _receivedDataAmount);

        /// <summary>
        /// Interlocked keeps concurrent additions from being lost; the parent call then repeats the
        /// same amount up the chain.
        /// </summary>
        public void AddSentDataAmount(ulong amount)
        {
            Interlocked.Add(ref _sentDataAmount, (long)amount);
            _parent?.AddSentDataAmount(amount);
        }

        public void AddReceivedDataAmount(ulong amount)
        {
            Interlocked.Add(ref _receivedDataAmount, (long)amount);
            _parent?.AddReceivedDataAmount(amount);
        }
    }
}
