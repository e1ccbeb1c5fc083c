/*
 * Holds one record's three ints and two strings in memory and copies each change to GDEDataManager
 * under the key "recordKey_fieldName". Loading reads a dictionary first and then the saved store.
 * Each Reset_ method restores one field in storage and rereads it from the dictionary. _key must
 * be set before any setter or reset runs, because every storage key is built from it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEStuntDataData : IGDEData
    {
        /// <summary>
        /// Starts with an empty key; a load method assigns the real one before the fields mean
        /// anything.
        /// </summary>
        public GDEStuntDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Binds the record to its key; the fields stay at 0 and null until LoadFromDict or
        /// LoadFromSavedData runs.
        /// </summary>
        public GDEStuntDataData(string key)
        {
            _key = key;
        }

        private int _score;
        private int _scoreb;
        private int _needTrigger;
        private string _itemName;
        private string _stuntName;
        
        /// <summary>
        /// Each name has two uses: it is the lookup key in the record's dictionary and the suffix
        /// of the storage key, so renaming one changes where that value is read and saved.
        /// </summary>
        private static string scoreKey = "score";
        private static string scorebKey = "scoreb";
        private static string needTriggerKey = "needTrigger";
        private static string itemNameKey = "itemName";
        private static string stuntNameKey = "stuntName";
        
        
        
        public int score
        {
            get { return _score; }
            set {
                // Storage is written only on a real change. Example: with key "a", setting score
                // from 0 to 5 calls SetInt("a_score", 5), and setting 5 again does nothing.
                if(_score != value)
                {
                    _score = value;
                    GDEDataManager.SetInt(_key + "_" + scoreKey, _score);
                }
            }
        }
        
        public int scoreb
        {
            get { return _scoreb; }
            set {
                if(_scoreb != value)
                {
                    _scoreb = value;
                    GDEDataManager.SetInt(_key + "_" + scorebKey, _scoreb);
                }
            }
        }
        
        public int needTrigger
        {
            get { return _needTrigger; }
            set {
                if(_needTrigger != value)
                {
                    _needTrigger = value;
                    GDEDataManager.SetInt(_key + "_" + needTriggerKey, _needTrigger);
                }
            }
        }
        
        public string itemName
        {
            get { return _itemName; }
            set {
                // String != compares contents, so assigning an equal string skips the write, while
                // a change to or from null counts as a change.
                if(_itemName != value)
                {
                    _itemName = value;
                    GDEDataManager.SetString(_key + "_" + itemNameKey, _itemName);
                }
            }
        }
        
        public string stuntName
        {
            get { return _stuntName; }
            set {
                if(_stuntName != value)
                {
                    _stuntName = value;
                    GDEDataManager.SetString(_key + "_" + stuntNameKey, _stuntName);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
			
			// Without a dictionary, only saved data is consulted, and the fields' current values
			// are passed as the second argument.
			if (dict == null)
			{	
				LoadFromSavedData(dataKey);
				return;
			}
			
			// The reads assign the backing fields directly rather than the properties, so loading
			// triggers no storage writes.
			dict.TryGetInt(scoreKey, out _score);
			dict.TryGetInt(scorebKey, out _scoreb);
			dict.TryGetInt(needTriggerKey, out _needTrigger);
			dict.TryGetString(itemNameKey, out _itemName);
			dict.TryGetString(stuntNameKey, out _stuntName);

            // Runs after the dictionary reads, so the saved-data lookups receive the dictionary
            // values as their second argument.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _score = GDEDataManager.GetInt(_key + "_" + scoreKey, _score);
            _scoreb = GDEDataManager.GetInt(_key + "_" + scorebKey, _scoreb);
            _needTrigger = GDEDataManager.GetInt(_key + "_" + needTriggerKey, _needTrigger);
            _itemName = GDEDataManager.GetString(_key + "_" + itemNameKey, _itemName);
            _stuntName = GDEDataManager.GetString(_key + "_" + stuntNameKey, _stuntName);
        }

        public void Reset_score()
        {
            // Restores the stored default first, then fetches the record's dictionary again and
            // copies just this field into the backing field. The setter is bypassed, so no write
            // follows.
            GDEDataManager.ResetToDefault(_key, scoreKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(scoreKey, out _score);
        }

        public void Reset_scoreb()
        {
            GDEDataManager.ResetToDefault(_key, scorebKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(scorebKey, out _scoreb);
        }

        public void Reset_needTrigger()
        {
            GDEDataManager.ResetToDefault(_key, needTriggerKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(needTriggerKey, out _needTrigger);
        }

        public void Reset_itemName()
        {
            GDEDataManager.ResetToDefault(_key, itemNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(itemNameKey, out _itemName);
        }

        public void Reset_stuntName()
        {
            GDEDataManager.ResetToDefault(_key, stuntNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(stuntNameKey, out _stuntName);
        }

        public void ResetAll()
        {
            // Resets all five fields, then reloads through LoadFromDict so every backing field is
            // refreshed in one pass instead of one Reset_ call each.
            GDEDataManager.ResetToDefault(_key, itemNameKey);
            GDEDataManager.ResetToDefault(_key, scoreKey);
            GDEDataManager.ResetToDefault(_key, scorebKey);
            GDEDataManager.ResetToDefault(_key, needTriggerKey);
            GDEDataManager.ResetToDefault(_key, stuntNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
