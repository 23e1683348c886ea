// Stand-in for the game's cloud backend (NIFCLOUD mobile backend, NCMB): the server side. Objects are kept per class
// in memory and in one JSON file in the data folder (ncmb.json), read on first use and again whenever the file changes,
// so that what one run saves is found by the next, and rows an operator types into the file are found too (a row
// typed without an objectId gets one, written back at once).
// File: { "class name": [ { "objectId": "...", "key": value, ... }, ... ], ... }; a date is {"__type":"Date","iso":"..."}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace NCMB
{
    internal static class NCMBStore
    {
        static Dictionary<string, List<Dictionary<string, object>>> classes;
        static string loaded_path;
        static DateTime loaded_time;
        internal static string error;

        static NCMBStore()
        {
            Host.Resetting += () => { classes = null; };
        }

        static string FilePath
        {
            get { return Path.Combine(Host.DataPath ?? ".", "ncmb.json"); }
        }

        // The rows of a class, read from the file first when it is new or has changed. Null while the file is unreadable.
        internal static List<Dictionary<string, object>> Rows(string class_name)
        {
            string path = FilePath;
            DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            if (classes == null || path != loaded_path || time != loaded_time) Load(path, time);
            if (error != null) return null;
            List<Dictionary<string, object>> rows;
            if (!classes.TryGetValue(class_name, out rows))
            {
                rows = new List<Dictionary<string, object>>();
                classes[class_name] = rows;
            }
            return rows;
        }

        static void Load(string path, DateTime time)
        {
            classes = new Dictionary<string, List<Dictionary<string, object>>>();
            loaded_path = path;
            loaded_time = time;
            error = null;
            if (!File.Exists(path)) return;
            bool new_id = false;
            try
            {
                JsonTextReader reader = new JsonTextReader(new StringReader(File.ReadAllText(path)));
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                foreach (JProperty cls in JObject.Load(reader).Properties())
                {
                    List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
                    foreach (JToken t in (JArray)cls.Value)
                    {
                        Dictionary<string, object> row = (Dictionary<string, object>)FromJson(t);
                        if (!(row.ContainsKey("objectId") && row["objectId"] is string))
                        {
                            row["objectId"] = NewId();
                            new_id = true;
                        }
                        rows.Add(row);
                    }
                    classes[cls.Name] = rows;
                }
                if (new_id) Write();
            }
            catch (Exception e)
            {
                error = path + ": " + e.Message;
                Host.Log("NCMB: cannot read " + error);
            }
        }

        internal static void Write()
        {
            JObject root = new JObject();
            foreach (KeyValuePair<string, List<Dictionary<string, object>>> cls in classes)
                root[cls.Key] = new JArray(cls.Value.Select(r => ToJson(r)));
            string tmp = loaded_path + ".tmp";
            File.WriteAllText(tmp, root.ToString(Formatting.Indented));
            File.Move(tmp, loaded_path, true);
            loaded_time = File.GetLastWriteTimeUtc(loaded_path);
        }

        internal static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        // The form a value takes on the server: text, long, double, bool, DateTime, ArrayList of values, or null.
        internal static object Normalize(object v)
        {
            if (v == null || v is string || v is bool || v is DateTime) return v;
            if (v is IDictionary)
            {
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (DictionaryEntry e in (IDictionary)v) d[e.Key.ToString()] = Normalize(e.Value);
                return d;
            }
            if (v is IEnumerable)
            {
                ArrayList list = new ArrayList();
                foreach (object o in (IEnumerable)v) list.Add(Normalize(o));
                return list;
            }
            switch (Type.GetTypeCode(v.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                    return System.Convert.ToInt64(v);
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return System.Convert.ToDouble(v);
            }
            return System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static JToken ToJson(object v)
        {
            if (v is DateTime)
            {
                JObject date = new JObject();
                date["__type"] = "Date";
                // A DateTime of local kind is written here with its offset, and one of unspecified
                // kind with no zone at all, where the NCMB server writes a date in UTC ending in
                // Z.
                date["iso"] = ((DateTime)v).ToString("yyyy-MM-dd'T'HH:mm:ss.fffK", CultureInfo.InvariantCulture);
                return date;
            }
            if (v is Dictionary<string, object>)
            {
                JObject o = new JObject();
                foreach (KeyValuePair<string, object> e in (Dictionary<string, object>)v) o[e.Key] = ToJson(e.Value);
                return o;
            }
            if (v is ArrayList) return new JArray(((ArrayList)v).Cast<object>().Select(ToJson));
            return new JValue(v);
        }

        static object FromJson(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    JObject o = (JObject)t;
                    if ((string)o["__type"] == "Date")
                        return DateTime.Parse((string)o["iso"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JProperty p in o.Properties()) d[p.Name] = FromJson(p.Value);
                    return d;
                case JTokenType.Array:
                    ArrayList list = new ArrayList();
                    foreach (JToken e in (JArray)t) list.Add(FromJson(e));
                    return list;
                case JTokenType.Null:
                    return null;
                case JTokenType.Integer:
                    object n = ((JValue)t).Value;
                    return n is long ? n : n.ToString();
                default:
                    return Normalize(((JValue)t).Value);
            }
        }

        internal static object Copy(object v)
        {
            if (v is ArrayList) return new ArrayList(((ArrayList)v).Cast<object>().Select(Copy).ToList());
            if (v is Dictionary<string, object>)
                return ((Dictionary<string, object>)v).ToDictionary(e => e.Key, e => Copy(e.Value));
            return v;
        }

        // Order of two values: numbers by value, text by character code, dates by time; null when they are not comparable.
        internal static int? Compare(object a, object b)
        {
            if (a is long && b is long) return ((long)a).CompareTo((long)b);
            if ((a is long || a is double) && (b is long || b is double))
                return System.Convert.ToDouble(a).CompareTo(System.Convert.ToDouble(b));
            if (a is string && b is string) return string.CompareOrdinal((string)a, (string)b);
            if (a is DateTime && b is DateTime) return ((DateTime)a).CompareTo((DateTime)b);
            if (a is bool && b is bool) return ((bool)a).CompareTo((bool)b);
            return null;
        }

        internal static bool Same(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            int? c = Compare(a, b);
            if (c != null) return c == 0;
            if (a is ArrayList || b is ArrayList || a is Dictionary<string, object> || b is Dictionary<string, object>) return false;
            return System.Convert.ToString(a, CultureInfo.InvariantCulture) == System.Convert.ToString(b, CultureInfo.InvariantCulture);
        }

        // For sorting: values that cannot be compared go by kind (missing first, then numbers, text, dates, the rest).
        internal static int SortCompare(object a, object b)
        {
            int? c = Compare(a, b);
            if (c != null) return c.Value;
            return Rank(a).CompareTo(Rank(b));
        }

        static int Rank(object v)
        {
            if (v == null) return 0;
            if (v is long || v is double) return 1;
            if (v is string) return 2;
            if (v is DateTime) return 3;
            return 4;
        }
    }
}
