/*
 * Covers three shared helpers: a JSON serializer that leaves out null properties, text compression
 * to and from Base64, and an NLog target that keeps log lines per resource id. The target test
 * builds its own LogFactory and configuration, leaving global logging untouched, and disposes the
 * factory at the end.
 */
using System;
using System.Collections.Generic;
using Managed.Common.Logging;
using Managed.Common.Serialization;
using NLog;
using NLog.Config;
using Xunit;

namespace Tests.ManagedCommon
{
    public class ManagedCommonTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public string Note { get; set; }
            public int[] Values { get; set; }
        }

        [Fact]
        public void SerializerRoundTripsAndLeavesOutNulls()
        {
            string json = Serializer.Serialize(new Sample { Name = "a", Values = new[] { 1, 2 } });
            // Note is null and so absent from the output; the properties come in declaration
            // order.
            Assert.Equal("{\"Name\":\"a\",\"Values\":[1,2]}", json);

            Assert.True(Serializer.TryDeserialize(json, out Sample back));
            Assert.Equal("a", back.Name);
            Assert.Null(back.Note);
            Assert.Equal(new[] { 1, 2 }, back.Values);

            // Truncated JSON makes TryDeserialize return false and leave the output null.
            Assert.False(Serializer.TryDeserialize("{\"Name\":", out Sample bad));
            Assert.Null(bad);
        }

        [Fact]
        public void CompressDecompressRoundTripsTextThroughBase64()
        {
            // 2000 repeated characters compress well, and the non-ASCII characters check that the
            // text encoding survives the round trip.
            string text = new string('x', 2000) + " äöü €";
            string packed = Helpers.Compress(text);
            Assert.True(packed.Length < 200);
            Assert.Equal(text, Helpers.Decompress(packed));

            Assert.Null(Helpers.Compress((string)null));
            Assert.Null(Helpers.Decompress((byte[])null));
            // Input that is not Base64 throws FormatException rather than returning null.
            Assert.Throws<FormatException>(() => Helpers.Decompress("not base64!"));
        }

        [Fact]
        public void ResourceTargetKeepsEntriesPerStartedResource()
        {
            // The layout keeps only the message, so stored entries are bare texts;
            // IncludeScopeProperties lets the target read the id pushed into the scope.
            var target = new ResourceTarget("res") { Layout = "${message}", IncludeScopeProperties = true };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            var factory = new LogFactory { Configuration = config };
            Logger logger = factory.GetLogger("t");

            target.StartLog(7);
            using (ScopeContext.PushProperty(ResourceTarget.IdPropertyName, 7))
                logger.Info("first");
            using (ScopeContext.PushProperty(ResourceTarget.IdPropertyName, 8))
                logger.Info("other resource");
            factory.Flush();

            // The returned stamp marks how far this read got.
            Assert.True(target.TryGetLog(7, 0, out List<string> entries, out long stamp));
            Assert.Equal(new[] { "first" }, entries);
            Assert.False(target.TryGetLog(8, 0, out _, out _));

            using (ScopeContext.PushProperty(ResourceTarget.IdPropertyName, 7))
                logger.Info("second");
            // Passing the earlier stamp returns only the entry written after it.
            Assert.True(target.TryGetLog(7, stamp, out entries, out _));
            Assert.Equal(new[] { "second" }, entries);

            target.RemoveLog(7);
            Assert.True(target.TryGetLog(7, 0, out entries, out _));
            // After RemoveLog, id 7 still answers true, but with no entries.
            Assert.Empty(entries);
            factory.Dispose();
        }
    }
}
