/*
 * Holds one item record's five values (a bool, an int, two strings and a Color) and mirrors each
 * change to GDEDataManager under a composite key made of the record key, an underscore and the
 * field name. Loading first fills the fields from a dictionary, then overlays anything
 * GDEDataManager returns for the composite keys. Reset methods call ResetToDefault, then re-read
 * the value from the dictionary that GDEDataManager.Get returns. _key must be set, by a
 * constructor or a load, before any setter runs, because it prefixes every stored key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEItemData : IGDEData
    {
        /// <summary>
        /// Backing fields. Assigning them directly, as the load and reset methods do, skips the
        /// GDEDataManager write that the property setters make.
        /// </summary>
        private bool _isunlcok;
        private int _money;
        private string _resouce;
        private string _icon;
        private Color _paintcolor;
        /// <summary>
        /// With an empty key, a value set before any load is stored under an underscore plus the
        /// field name, for example "_money".
        /// </summary>
        public GDEItemData()
        {
            _key = string.Empty;
        }
        public GDEItemData(string key)
        {
            _key = key;
        }
        /// <summary>
        /// These names serve both as lookup keys in the source dictionary and as suffixes of the
        /// stored keys.
        /// </summary>
        static string isunlcokKey = "isunlcok";
        static string moneyKey = "money";
        static string resouceKey = "resouce";
        static string iconKey = "icon";
        static string paintcolorKey = "paintcolor";
        public bool isunlcok
        {
            get {
                return _isunlcok;
            }
            set
            {
                // Writing only on change means assigning the same value again makes no store call.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    // For key "sword", this stores the value under "sword_isunlcok".
                    GDEDataManager.SetBool(_key+"_"+isunlcokKey, _isunlcok);
                }
            }
        }
        public int money
        {
            get {
                return _money;
            }
            set
            {
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key+"_"+moneyKey, _money);
                }
            }
        }
        public string resouce
        {
            get {
                return _resouce;
            }
            set
            {
                if (_resouce != value)
                {
                    _resouce = value;
                    GDEDataManager.SetString(_key+"_"+resouceKey, _resouce);
                }
            }
        }
        public string icon
        {
            get {
                return _icon;
            }
            set
            {
                if (_icon != value)
                {
                    _icon = value;
                    GDEDataManager.SetString(_key+"_"+iconKey, _icon);
                }
            }
        }
        public Color paintcolor
        {
            get {
                return _paintcolor;
            }
            set
            {
                if (_paintcolor != value)
                {
                    _paintcolor = value;
                    GDEDataManager.SetColor(_key+"_"+paintcolorKey, _paintcolor);
                }
            }
        }

        /// <summary>
        /// Saved values take precedence over dictionary values, because the saved data is read
        /// last.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, only saved data is read, and the fields' current values act as
            // the fallbacks.
            if (null == dict)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                dict.TryGetBool(isunlcokKey, out _isunlcok);
                dict.TryGetInt(moneyKey, out _money);
                dict.TryGetString(resouceKey, out _resouce);
                dict.TryGetString(iconKey, out _icon);
                dict.TryGetColor(paintcolorKey, out _paintcolor);
                // Runs after the dictionary reads, so a saved value for a field replaces the
                // dictionary's value.
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The current field value is passed as the fallback. A field with nothing returned for
            // its key therefore keeps the value it already had.
            _isunlcok = GDEDataManager.GetBool(_key+"_"+isunlcokKey, _isunlcok);
            _money = GDEDataManager.GetInt(_key+"_"+moneyKey, _money);
            _resouce = GDEDataManager.GetString(_key+"_"+resouceKey, _resouce);
            _icon = GDEDataManager.GetString(_key+"_"+iconKey, _icon);
            _paintcolor = GDEDataManager.GetColor(_key+"_"+paintcolorKey, _paintcolor);

        }
        /// <summary>
        /// The stored value for this one field is reset first, and then the field is refreshed from
        /// the record's dictionary so the object matches the store.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }
        public void Reset_resouce()
        {
            GDEDataManager.ResetToDefault(_key, resouceKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(resouceKey, out _resouce);
        }
        public void Reset_icon()
        {
            GDEDataManager.ResetToDefault(_key, iconKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(iconKey, out _icon);
        }
        public void Reset_paintcolor()
        {
            GDEDataManager.ResetToDefault(_key, paintcolorKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetColor(paintcolorKey, out _paintcolor);
        }
        /// <summary>
        /// After resetting all five stored values, LoadFromDict refreshes every field from the
        /// dictionary and then overlays any saved values.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, resouceKey);
            GDEDataManager.ResetToDefault(_key, iconKey);
            GDEDataManager.ResetToDefault(_key, paintcolorKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
