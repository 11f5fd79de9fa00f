/*
 * Holds one service instance's settings: an enabled flag that defaults to true, a JSON string, a
 * name, an id, a name-to-number channel map and a target list.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using ActiveGuard.Serialization;
using NLog;

namespace ActiveGuard.Service
{
    public class ActiveGuardServiceConfig
    {
        public bool IsEnabled { get; set; } = true;

        public string Json { get; set; }

        public string Name { get; set; }

        public int Id { get; set; }

        public Dictionary<string, int> Channels { get; set; }

        public List<int> Targets { get; set; }
    }
}
