/*
 * Pairs a version number with the client-side data schema.
 */
using System;

namespace IxriVex.Serialization
{
    public class ClientConfig
    {
        public int Version { get; set; }
        public DataSchema DataSchema { get; set; }
    }
}
