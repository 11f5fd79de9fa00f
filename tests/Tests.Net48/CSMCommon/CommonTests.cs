/*
 * Unit tests for the CSM.Common helpers: command-line parsing, data URIs, closed time intervals
 * and their comparison operators, a collection kept in sorted order, a collection-change handler,
 * and two dispatcher helpers. A test thread has no message loop of its own, so the dispatcher
 * tests run the calling thread's WPF dispatcher by hand through RunDispatcher. Each test builds
 * its own objects, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Threading;
using CSM.Common;
using Xunit;

namespace Tests.Net48.CSMCommon
{
    public class CommandLineArgumentsTests
    {
        [Fact]
        public void Parse_GroupsValuesUnderLowerCaseKeys()
        {
            // Values before the first key go under the empty key, and keys are stored in lower
            // case: here "" holds file.txt, "mode" is opened twice and "quiet" has no values.
            var args = new CommandLineArguments(new[] { "file.txt", "/Mode", "a", "b", "", "/Quiet", "/mode", "c" });

            // Lookups ignore case, so QUIET finds the key stored as quiet.
            Assert.True(args.HasKey("QUIET"));
            Assert.Equal(new[] { "", "mode", "quiet" }, System.Linq.Enumerable.OrderBy(args.GetKeys(), k => k));
            // A repeated key starts again with the values after it.
            Assert.Equal(new[] { "c" }, args.GetValues("mode"));
            Assert.Equal("file.txt", args.GetLastValue(""));
            // A key with no values gives an empty string as its last value.
            Assert.Equal(string.Empty, args.GetLastValue("quiet"));
            // An unknown key yields an empty sequence rather than an exception.
            Assert.Empty(args.GetValues("missing"));
        }
    }

    public class DataUriTests
    {
        [Fact]
        public void Uri_RoundTripsKnownTypes()
        {
            // The type part is matched without regard to case, so image/JPG is read as the JPEG
            // base64 type.
            var uri = new DataUri("data:image/JPG;base64,AAEC");

            Assert.Equal(DataUriType.ImageJpegBase64, uri.Type);
            Assert.Equal("AAEC", uri.Data);
            // Writing the URI back, by cast or by GetUri, uses the type's lower-case form, not the
            // spelling that was parsed.
            Assert.Equal("data:image/jpg;base64,AAEC", (string)uri);
            Assert.Equal("data:identifier/garvanex_icon;text,Camera", new DataUri(DataUriType.IdentifierGarvanexIconText, "Camera").GetUri());
        }

        [Fact]
        public void Uri_UnknownTypeIsKeptAsUnknown_BadFormatIsRefused()
        {
            var uri = new DataUri();
            Assert.True(uri.TrySetUri("data:text/plain,hello"));
            Assert.Equal(DataUriType.Unknown, uri.Type);
            // TrySetUri accepts an unknown type, but such a type cannot be written back, so GetUri
            // gives an empty string.
            Assert.Equal(string.Empty, uri.GetUri());

            // These are refused: a URI with no data: prefix, one with an empty data part after the
            // comma, and one with no comma at all.
            Assert.False(uri.TrySetUri("image/png;base64,AAEC"));
            Assert.False(uri.TrySetUri("data:image/png;base64,"));
            Assert.False(uri.TrySetUri("data:image/png;base64"));
            // The constructor throws InvalidDataException where TrySetUri would return false; here
            // the type part is empty.
            Assert.Throws<InvalidDataException>(() => new DataUri("data:,AAEC"));
        }
    }

    public class TimeIntervalTests
    {
        /// <summary>
        /// A fixed start, so that every interval in these tests is built from known times.
        /// </summary>
        private static readonly DateTime T10 = new DateTime(2024, 1, 1, 10, 0, 0);

        [Fact]
        public void Interval_IsClosedAtBothEnds()
        {
            // This constructor takes a start and a length, giving 10:00 to 11:00.
            var first = new TimeInterval(T10, TimeSpan.FromHours(1));
            var touching = new TimeInterval(T10.AddHours(1), T10.AddHours(2));
            var later = new TimeInterval(T10.AddHours(1.5), T10.AddHours(2));

            Assert.True(first.Contains(T10) && first.Contains(T10.AddHours(1)));
            // One tick before the start falls outside, while both ends themselves are inside.
            Assert.False(first.Contains(T10.AddTicks(-1)));
            // Intervals that only share an end point still intersect, from either side; the
            // half-hour gap between 11:00 and 11:30 means no intersection.
            Assert.True(first.Intersects(touching) && touching.Intersects(first));
            Assert.False(first.Intersects(later) || later.Intersects(first));
        }

        [Fact]
        public void Operators_CompareTheWholeIntervalWithATime()
        {
            var interval = new TimeInterval(T10, T10.AddHours(1));

            // interval < t holds only when the whole interval, end included, lies before t, so the
            // end time 11:00 itself fails.
            Assert.True(interval < T10.AddHours(2));
            Assert.False(interval < T10.AddHours(1));
            // <= and >= also accept a time inside the interval: 10:30 and 10:01 pass them, while
            // the strict > with 10:01 fails.
            Assert.True(interval <= T10.AddMinutes(30));
            Assert.True(interval > T10.AddTicks(-1));
            Assert.True(T10.AddHours(2) > interval);
            Assert.True(T10.AddMinutes(1) >= interval);
            Assert.False(T10.AddMinutes(1) > interval);
            Assert.Equal(new TimeInterval(T10, T10.AddHours(1)), interval);
            // Equality compares both ends in order, so swapping start and end gives a different
            // interval.
            Assert.NotEqual(new TimeInterval(T10.AddHours(1), T10), interval);
        }
    }

    public class SortedBindingCollectionTests
    {
        [Fact]
        public void Items_StayInComparerOrder()
        {
            // The collection sorts with the comparer it is given, so the initializer's Add calls
            // already place 5, 1 and 3 in order.
            var items = new SortedBindingCollection<int>(System.Collections.Generic.Comparer<int>.Default) { 5, 1, 3 };

            items.AddRange(new[] { 4, 2, 6, 0 });
            items.Add(3);

            // AddRange and Add both insert in order, and the duplicate 3 is kept next to the first
            // one.
            Assert.Equal(new[] { 0, 1, 2, 3, 3, 4, 5, 6 }, items);
            // Insert at an index is refused, because it would let the caller break the order.
            Assert.Throws<NotSupportedException>(() => items.Insert(0, 9));
        }
    }

    public class CollectionChangedHandlerTests
    {
        [Fact]
        public void Dispose_OverAValueCollection_StopsTheEvents()
        {
            var numbers = new ObservableCollection<int> { 1, 2 };
            var handler = new CollectionChangedHandler();
            var added = new List<object>();
            // Init reports the items already in the collection through ItemAdded, which is how 1
            // and 2 get recorded.
            handler.ItemAdded += (s, e) => added.Add(e.Item);
            handler.Init(numbers);

            // After Dispose the handler no longer listens, so adding 3 raises nothing.
            handler.Dispose();
            numbers.Add(3);

            Assert.Equal(new object[] { 1, 2 }, added);
        }
    }

    public class DispatcherTests
    {
        // Runs this thread's dispatcher until the operations queued at normal priority are done.
        private static void RunDispatcher()
        {
            var frame = new DispatcherFrame();
            // Background is below Normal priority, so the frame ends only after the
            // normal-priority work queued before it has run, along with any such work that work
            // queues in turn.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            // PushFrame runs the dispatcher's loop on this thread until Continue is set to false.
            Dispatcher.PushFrame(frame);
        }

        [Fact]
        public void Queue_RunsAnActionThatTheLastActionQueued()
        {
            // Reading CurrentDispatcher creates a dispatcher for this thread if it has none, so
            // the helpers below have one to queue on.
            Assert.NotNull(Dispatcher.CurrentDispatcher);
            var queue = new DispatcherQueue();
            var runs = new List<string>();
            queue.QueueInvoke(() =>
            {
                runs.Add("first");
                // This is queued from inside a running action, and the test expects it to run
                // within the same RunDispatcher call, after the first.
                queue.QueueInvoke(() => runs.Add("second"));
            });

            RunDispatcher();

            Assert.Equal(new[] { "first", "second" }, runs);
        }

        [Fact]
        public void Invoker_RunsAgainWhenTheActionAsksForIt()
        {
            Assert.NotNull(Dispatcher.CurrentDispatcher);
            var runs = 0;
            DispatcherInvoker invoker = null;
            invoker = new DispatcherInvoker(() =>
            {
                // Only the first run asks for another, so the count stops at 2; even with
                // InvokeWhileInvoking false, the request made during the run still leads to one
                // more run.
                if (++runs == 1)
                    invoker.InvokeOnce();
            }) { InvokeWhileInvoking = false };

            invoker.InvokeOnce();
            RunDispatcher();

            Assert.Equal(2, runs);
        }
    }
}
