// Stand-in for the game's cloud backend (NIFCLOUD mobile backend, NCMB): the client side the game calls. Objects and
// queries talk to NCMBStore (this folder); each request is carried out at once and its callback comes on the next frame,
// as a server's answer would. Lists come back as ArrayList, dates as DateTime, whole numbers as long.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NCMB
{
    public delegate void NCMBCallback(NCMBException error);
    public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);
    public delegate void NCMBCountCallback(int count, NCMBException error);

    public class NCMBException : Exception
    {
        public NCMBException(string message) : base(message) { }
    }

    public class NCMBObject
    {
        readonly string class_name;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public NCMBObject(string className)
        {
            class_name = className;
        }

        public string ObjectId { get; set; }

        // A key that the object does not have reads as null.
        public object this[string key]
        {
            get { object v; return fields.TryGetValue(key, out v) ? v : null; }
            set { fields[key] = NCMBStore.Normalize(value); }
        }

        public void Add(string key, object value)
        {
            this[key] = value;
        }

        // A new object becomes a new row and gets its ObjectId; an object with an ObjectId updates the keys it holds in that row.
        public void SaveAsync(NCMBCallback callback)
        {
            NCMBException error = null;
            string id = ObjectId;
            List<Dictionary<string, object>> rows = NCMBStore.Rows(class_name);
            if (rows == null)
            {
                error = new NCMBException(NCMBStore.error);
            }
            else
            {
                Dictionary<string, object> row = null;
                if (id == null)
                {
                    id = NCMBStore.NewId();
                    row = new Dictionary<string, object>();
                    row["objectId"] = id;
                    rows.Add(row);
                }
                else
                {
                    row = rows.FirstOrDefault(r => (string)r["objectId"] == id);
                }
                if (row == null)
                {
                    error = new NCMBException("no object " + id + " in " + class_name);
                }
                else
                {
                    foreach (KeyValuePair<string, object> f in fields) row[f.Key] = NCMBStore.Copy(f.Value);
                    NCMBStore.Write();
                }
            }
            Host.Post(() =>
            {
                if (error == null) ObjectId = id;
                if (callback != null) callback(error);
            });
        }

        public void SaveAsync()
        {
            SaveAsync(null);
        }

        internal static NCMBObject FromRow(string class_name, Dictionary<string, object> row)
        {
            NCMBObject obj = new NCMBObject(class_name);
            foreach (KeyValuePair<string, object> f in row)
            {
                if (f.Key == "objectId") obj.ObjectId = (string)f.Value;
                else obj.fields[f.Key] = NCMBStore.Copy(f.Value);
            }
            return obj;
        }
    }

    public class NCMBQuery<T> where T : NCMBObject
    {
        readonly string class_name;
        readonly List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>();
        string order_key;
        bool descending;

        public NCMBQuery(string className)
        {
            class_name = className;
        }

        // How many rows FindAsync gives at most; -1 (as made) for all.
        public int Limit { get; set; } = -1;

        static object Get(Dictionary<string, object> row, string key)
        {
            object v;
            return row.TryGetValue(key, out v) ? v : null;
        }

        public NCMBQuery<T> WhereEqualTo(string key, object value)
        {
            object v = NCMBStore.Normalize(value);
            conditions.Add(r => r.ContainsKey(key) && NCMBStore.Same(r[key], v));
            return this;
        }

        public NCMBQuery<T> WhereNotEqualTo(string key, object value)
        {
            object v = NCMBStore.Normalize(value);
            conditions.Add(r => !(r.ContainsKey(key) && NCMBStore.Same(r[key], v)));
            return this;
        }

        public NCMBQuery<T> WhereGreaterThan(string key, object value)
        {
            object v = NCMBStore.Normalize(value);
            conditions.Add(r => NCMBStore.Compare(Get(r, key), v) > 0);
            return this;
        }

        public NCMBQuery<T> OrderByAscending(string key)
        {
            order_key = key;
            descending = false;
            return this;
        }

        public NCMBQuery<T> OrderByDescending(string key)
        {
            order_key = key;
            descending = true;
            return this;
        }

        List<Dictionary<string, object>> Match(out NCMBException error)
        {
            error = null;
            List<Dictionary<string, object>> rows = NCMBStore.Rows(class_name);
            if (rows == null)
            {
                error = new NCMBException(NCMBStore.error);
                return null;
            }
            return rows.Where(r => conditions.All(c => c(r))).ToList();
        }

        public void FindAsync(NCMBQueryCallback<T> callback)
        {
            NCMBException error;
            List<Dictionary<string, object>> rows = Match(out error);
            List<T> found = new List<T>();
            if (rows != null)
            {
                IEnumerable<Dictionary<string, object>> list = rows;
                if (order_key != null)
                {
                    Comparer<object> by = Comparer<object>.Create(NCMBStore.SortCompare);
                    list = descending ? list.OrderByDescending(r => Get(r, order_key), by) : list.OrderBy(r => Get(r, order_key), by);
                }
                // Without a limit every matching row comes back here, unlike the NCMB server,
                // which sends at most 100 when no limit is set.
                if (Limit >= 0) list = list.Take(Limit);
                found = list.Select(r => (T)NCMBObject.FromRow(class_name, r)).ToList();
            }
            Host.Post(() => callback(found, error));
        }

        public void CountAsync(NCMBCountCallback callback)
        {
            NCMBException error;
            List<Dictionary<string, object>> rows = Match(out error);
            int count = rows == null ? 0 : rows.Count;
            Host.Post(() => callback(count, error));
        }
    }
}
