// Stand-in for Windows' WMI (System.Management) off Windows: it holds the instances put in
// through it in memory, for the life of the process, with only the members install_test_lib calls.
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// Kinds of Put; only UpdateOrCreate is used.
    /// </summary>
    public enum PutType
    {
        UpdateOrCreate = 3
    }

    /// <summary>
    /// Options for ManagementObject.Put.
    /// </summary>
    public class PutOptions
    {
        public PutType Type { get; set; }
    }

    /// <summary>
    /// A query for all instances of one class.
    /// </summary>
    public class SelectQuery
    {
        internal readonly string className;

        public SelectQuery(string className)
        {
            this.className = className;
        }
    }

    /// <summary>
    /// A WMI class, from which new instances are made.
    /// </summary>
    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObject CreateInstance()
        {
            return new ManagementObject(className);
        }
    }

    /// <summary>
    /// One instance: named properties, matched without regard to case as WMI matches them.
    /// </summary>
    public class ManagementObject
    {
        // Instances put in, by class name, and the key property of each class.
        private static readonly Dictionary<string, List<ManagementObject>> store =
            new Dictionary<string, List<ManagementObject>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, string> keys =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Win32_Printer", "DeviceID" },
                { "Win32_PrinterDriver", "Name" }
            };

        private readonly string className;
        private readonly Dictionary<string, object> properties =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string className)
        {
            this.className = className;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                properties.TryGetValue(propertyName, out value);
                return value;
            }
            set
            {
                properties[propertyName] = value;
            }
        }

        /// <summary>
        /// Stores a copy of this instance, in place of the one of the same class whose key is equal
        /// (UpdateOrCreate).
        /// </summary>
        public void Put(PutOptions options)
        {
            var copy = new ManagementObject(className);
            foreach (var pair in properties)
            {
                copy.properties.Add(pair.Key, pair.Value);
            }
            lock (store)
            {
                List<ManagementObject> instances;
                if (!store.TryGetValue(className, out instances))
                {
                    instances = new List<ManagementObject>();
                    store.Add(className, instances);
                }
                string key;
                int found = -1;
                if (keys.TryGetValue(className, out key))
                {
                    found = instances.FindIndex(o => Equals(o[key], this[key]));
                }
                if (found >= 0)
                {
                    instances[found] = copy;
                }
                else
                {
                    instances.Add(copy);
                }
            }
        }

        internal static List<ManagementObject> instancesOf(string className)
        {
            lock (store)
            {
                List<ManagementObject> instances;
                return store.TryGetValue(className, out instances)
                    ? new List<ManagementObject>(instances) : new List<ManagementObject>();
            }
        }
    }

    /// <summary>
    /// Runs a SelectQuery over the instances held.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private readonly SelectQuery query;

        public ManagementObjectSearcher(SelectQuery query)
        {
            this.query = query;
        }

        public List<ManagementObject> Get()
        {
            return ManagementObject.instancesOf(query.className);
        }
    }
}
