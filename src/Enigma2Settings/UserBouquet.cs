using System;
using System.Collections.Generic;
using System.Linq;

namespace Enigma2Settings
{
    /// <summary>
    /// One userbouquet.*.tv or userbouquet.*.radio file: its services in bouquet order, keyed as
    /// lamedb writes them, and the lamedb lines of those services and of their transponders.
    /// </summary>
    class UserBouquet
    {
        string filePath;
        string fileName;
        string groupName;
        bool isTv;

        /// <summary>
        /// Each service listed, in bouquet order, as its lamedb service key without the service
        /// number, and its transponder key.
        /// </summary>
        private List<KeyValuePair<string, string>> serviceKeys = new List<KeyValuePair<string, string>>();
        private Dictionary<string, string[]> services = new Dictionary<string, string[]>();
        private Dictionary<string, string> transponders = new Dictionary<string, string>();

        public UserBouquet(string filePathIN, string fileNameIN, string groupNameIN, bool isTvIN)
        {
            this.filePath = filePathIN;
            this.fileName = fileNameIN;
            this.groupName = groupNameIN;
            this.isTv = isTvIN;
        }

        /// <summary>
        /// Turns "#SERVICE 1:0:1:6DCA:44D:1:C00000:0:0:0:" into the service key
        /// "6dca:00c00000:044d:0001:1:" and the transponder key "00c00000:044d:0001".
        /// </summary>
        public void AddServiceAndTransponderKeys(string line)
        {
            string[] fields = line.Substring(line.IndexOf(' ') + 1).Split(':');
            string transponderKey = string.Format("{0:x8}:{1:x4}:{2:x4}", Hex(fields[6]), Hex(fields[4]), Hex(fields[5]));
            string serviceKey = string.Format("{0:x4}:{1}:{2}:", Hex(fields[3]), transponderKey, Hex(fields[2]));
            serviceKeys.Add(new KeyValuePair<string, string>(serviceKey, transponderKey));
            services[serviceKey] = null;
            transponders[transponderKey] = null;
        }

        private static uint Hex(string field)
        {
            return Convert.ToUInt32(field, 16);
        }

        /// <summary>
        /// The first five fields of a lamedb service line, "sid:namespace:tsid:onid:type:".
        /// </summary>
        private static string ServiceKey(string lamedbLine)
        {
            return string.Join(":", lamedbLine.Split(':').Take(5)) + ":";
        }

        public bool ContainsTransponder(string line)
        {
            return transponders.ContainsKey(line);
        }

        public bool ContainsServiceLamedbID(string line)
        {
            return services.ContainsKey(ServiceKey(line));
        }

        public void AddTransponderData(string key, string line)
        {
            transponders[key] = line;
        }

        public void AddServiceData(string key, string[] lines)
        {
            services[ServiceKey(key)] = lines;
        }

        /// <summary>
        /// The services that lamedb holds with their transponders, in bouquet order, each as its
        /// key line, name line, provider line and transponder data line.
        /// </summary>
        public List<string[]> GetServices()
        {
            List<string[]> found = new List<string[]>();
            foreach (KeyValuePair<string, string> keys in serviceKeys)
            {
                if (services[keys.Key] != null && transponders[keys.Value] != null)
                {
                    found.Add(services[keys.Key].Concat(new string[] { transponders[keys.Value] }).ToArray());
                }
            }
            return found;
        }

        public string GetGroupName()
        {
            return groupName;
        }

        public int ServicesCount()
        {
            return serviceKeys.Count;
        }

        public int TranspondersCount()
        {
            return transponders.Count;
        }
    }
}
