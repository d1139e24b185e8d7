// Stand-in for the public types of the framework's System.Management (WMI) that the code uses:
// ManagementObjectSearcher, ObjectQuery, ManagementObjectCollection, ManagementBaseObject,
// ManagementObject (object path + InvokeMethod) and ManagementException. Mono's own
// System.Management throws NotImplementedException; this assembly of the same name is loaded
// instead when it lies beside the exe. Queries are answered by Wql.cs from this machine
// (processes, computer, processor) and from the USB-key folders described in UsbKeyFolders.cs
// (USBKEY_ROOT, default /tmp/usbkeys: one sub-folder per plugged key, identity file ".usbkey").
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException() { }
        public ManagementException(string message) : base(message) { }
        public ManagementException(string message, Exception inner) : base(message, inner) { }
    }

    public class ObjectQuery
    {
        public ObjectQuery() { }
        public ObjectQuery(string query) { QueryString = query; }
        public virtual string QueryString { get; set; }
        public virtual string QueryLanguage { get { return "WQL"; } set { } }
        public override string ToString() { return QueryString; }
    }

    public class ManagementObjectSearcher : Component
    {
        public ManagementObjectSearcher() : this(@"root\cimv2", (string)null) { }
        public ManagementObjectSearcher(string queryString) : this(@"root\cimv2", queryString) { }
        public ManagementObjectSearcher(ObjectQuery query) : this(@"root\cimv2", query) { }
        public ManagementObjectSearcher(string scope, string queryString) : this(scope, new ObjectQuery(queryString)) { }
        public ManagementObjectSearcher(string scope, ObjectQuery query)
        {
            Scope = scope;
            Query = query ?? new ObjectQuery();
        }

        public string Scope { get; set; }
        public ObjectQuery Query { get; set; }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(Wql.Query(Scope, Query.QueryString));
        }
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        readonly List<ManagementBaseObject> items;
        internal ManagementObjectCollection(List<ManagementBaseObject> items) { this.items = items; }

        public int Count { get { return items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public void CopyTo(ManagementBaseObject[] array, int index) { items.CopyTo(array, index); }
        public ManagementObjectEnumerator GetEnumerator() { return new ManagementObjectEnumerator(items); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            readonly List<ManagementBaseObject> items;
            int at = -1;
            internal ManagementObjectEnumerator(List<ManagementBaseObject> items) { this.items = items; }
            public ManagementBaseObject Current { get { return items[at]; } }
            object IEnumerator.Current { get { return Current; } }
            public bool MoveNext() { return ++at < items.Count; }
            public void Reset() { at = -1; }
            public void Dispose() { }
        }
    }

    public class ManagementBaseObject : Component
    {
        // Property name (case-insensitive, as in WMI) -> value in its CIM type (string, uint, bool …).
        internal Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal string className;

        internal ManagementBaseObject() { }
        internal ManagementBaseObject(string className, Dictionary<string, object> properties)
        {
            this.className = className;
            foreach (var p in properties) this.properties[p.Key] = p.Value;
        }

        public string ClassName { get { Load(); return className; } }

        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        public object GetPropertyValue(string propertyName)
        {
            Load();
            object value;
            if (propertyName == null || !properties.TryGetValue(propertyName, out value))
                throw new ManagementException("Not found");
            return value;
        }

        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            Load();
            if (propertyName == null || !properties.ContainsKey(propertyName))
                throw new ManagementException("Not found");
            properties[propertyName] = propertyValue;
        }

        internal virtual void Load() { }
    }

    public class ManagementObject : ManagementBaseObject
    {
        string path;
        bool loaded = true;

        public ManagementObject() { }

        // An object path such as  Win32_PhysicalMedia.Tag='\\.\PHYSICALDRIVE1'  (optionally with a
        // leading \\.\root\cimv2: namespace); it is looked up when a property is first read.
        public ManagementObject(string path) { this.path = path; loaded = false; }

        internal ManagementObject(string className, Dictionary<string, object> properties) : base(className, properties) { }

        public void Get() { loaded = false; Load(); }

        internal override void Load()
        {
            if (loaded) return;
            if (path == null) throw new ManagementException("Invalid object path");
            ManagementObject found = Wql.ByPath(path);
            className = found.className;
            properties = found.properties;
            loaded = true;
        }

        // GetOwner on Win32_Process fills args[0] with the user and args[1] with the domain
        // (this machine's name) and returns 0, as WMI does.
        public object InvokeMethod(string methodName, object[] args)
        {
            Load();
            return Wql.Invoke(this, methodName, args);
        }
    }
}
