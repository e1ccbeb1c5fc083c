// Stand-in for the Game Data Editor runtime: Init reads Resources/<name>.json (an object of records by
// key, each with its schema in "_gdeSchema"); saved values live in PlayerPrefs under "<key>_<field>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        const string SchemaField = "_gdeSchema";

        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

        public static bool Init(string dataFilePath)
        {
            TextAsset data = Resources.Load(dataFilePath) as TextAsset;
            if (data == null)
            {
                Debug.LogError("GDE data file not found: " + dataFilePath);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(data.text))
                DataDictionary = (Dictionary<string, object>)Read(doc.RootElement);
            return true;
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        /// <summary>The keys of the records of that schema, in the data file's order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (KeyValuePair<string, object> pair in DataDictionary)
                if (pair.Value is Dictionary<string, object> record && record.TryGetValue(SchemaField, out object s) && (string)s == schema)
                    dataKeys.Add(pair.Key);
            return dataKeys.Count > 0;
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value;
            DataDictionary.TryGetValue(key, out value);
            data = value as Dictionary<string, object>;
            return data != null;
        }

        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }
        public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) == 1; }

        public static Color GetColor(string key, Color defaultVal)
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            float[] c = Array.ConvertAll(PlayerPrefs.GetString(key).Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
            return new Color(c[0], c[1], c[2], c[3]);
        }

        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }
        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }
        public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val); }
        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }

        public static void SetColor(string key, Color val)
        {
            PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(new[] { val.r, val.g, val.b, val.a }, f => f.ToString("R", CultureInfo.InvariantCulture))));
        }

        /// <summary>Drops the saved value of one field, so that the data file's value counts again.</summary>
        public static void ResetToDefault(string itemName, string fieldName) { PlayerPrefs.DeleteKey(itemName + "_" + fieldName); }
    }

    /// <summary>Reads typed values out of a record; a missing field gives the type's default and false.</summary>
    public static class GDEDictionaryExtensions
    {
        static bool TryGet(Dictionary<string, object> dict, string key, out object value)
        {
            value = null;
            return dict != null && dict.TryGetValue(key, out value) && value != null;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            bool found = TryGet(dict, key, out object v);
            value = found && Convert.ToBoolean(v);
            return found;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            bool found = TryGet(dict, key, out object v);
            value = found ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : 0;
            return found;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            bool found = TryGet(dict, key, out object v);
            value = found ? Convert.ToSingle(v, CultureInfo.InvariantCulture) : 0f;
            return found;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            bool found = TryGet(dict, key, out object v);
            value = found ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
            return found;
        }

        /// <summary>A colour is stored as {"r":..,"g":..,"b":..,"a":..}.</summary>
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            value = new Color(0f, 0f, 0f, 0f);
            if (!TryGet(dict, key, out object v) || !(v is Dictionary<string, object> c)) return false;
            c.TryGetFloat("r", out value.r);
            c.TryGetFloat("g", out value.g);
            c.TryGetFloat("b", out value.b);
            if (!c.TryGetFloat("a", out value.a)) value.a = 1f;
            return true;
        }

        /// <summary>
        /// The record under the key, either held in place or named by a key of the data. A key missing from
        /// the data still gives a record, read from saved data only. T is the game's record class (an IGDEData,
        /// which lives in the game), loaded through its LoadFromDict.
        /// </summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : new()
        {
            TryGet(dict, key, out object v);
            Dictionary<string, object> record = v as Dictionary<string, object>;
            if (v is string name)
            {
                key = name;
                GDEDataManager.Get(name, out record);
            }
            value = new T();
            typeof(T).GetMethod("LoadFromDict").Invoke(value, new object[] { key, record });
            return record != null;
        }

        /// <summary>A list of records named by their keys.</summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : new()
        {
            value = new List<T>();
            if (!TryGet(dict, key, out object v) || !(v is List<object> keys)) return false;
            foreach (object item in keys)
            {
                GDEDataManager.DataDictionary.TryGetCustom((string)item, out T record);
                value.Add(record);
            }
            return true;
        }
    }
}
