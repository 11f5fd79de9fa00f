/*
 * Response that carries string entries with a 64-bit timestamp; the entry list stays null until it
 * is set.
 */
using System;
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class LogResponse : Response
    {
        public const string ResponseTypeGuid = "2AE8D6EE-B8F5-45A4-A64F-DB56EC7F61D8";

        public override string ResponseType
        {
            get { return ResponseTypeGuid; }
        }


        public Int64 TimeStamp { get; set; }

        public List<string> Entries { get; set; }
    }
}
