/*
 * Keeps one record's eleven values (four ints, three floats and four strings) in memory and pushes
 * each change to GDEDataManager under the key "recordKey_fieldName". LoadFromDict takes values
 * from a dictionary and then passes them as the second argument to the saved-data lookups in
 * LoadFromSavedData. Each Reset_ method restores a single field in storage and copies it back from
 * the record's dictionary; ResetAll restores all eleven and reloads everything. Because _key
 * prefixes every storage key, a constructor or a load method must assign it before the setters or
 * resets are used.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEUserDataData : IGDEData
    {
        public GDEUserDataData()
        {
            // An empty key leaves the record unbound until a load method supplies one.
            _key = string.Empty;
        }

        public GDEUserDataData(string key)
        {
            // Only the key is set here; every value field keeps its type default (0, 0f or null)
            // until it is loaded.
            _key = key;
        }

        private int _money;
        private int _nowlevel;
        private int _nowMode;
        private int _FreeModeUnockStarNumber;
        private float _gameOil;
        private float _MaxOil;
        private float _oilAddTime;
        private string _nowScene;
        private string _nowLoader;
        private string _nowCar;
        private string _nowDump;
        
        /// <summary>
        /// These names are used to look values up in the dictionary and, after the record key and
        /// an underscore, as storage keys. Both uses change together, so one edit here moves both
        /// the dictionary lookup and the stored location.
        /// </summary>
        private static string moneyKey = "money";
        private static string nowlevelKey = "nowlevel";
        private static string nowModeKey = "nowMode";
        private static string FreeModeUnockStarNumberKey = "FreeModeUnockStarNumber";
        private static string gameOilKey = "gameOil";
        private static string MaxOilKey = "MaxOil";
        private static string oilAddTimeKey = "oilAddTime";
        private static string nowSceneKey = "nowScene";
        private static string nowLoaderKey = "nowLoader";
        private static string nowCarKey = "nowCar";
        private static string nowDumpKey = "nowDump";
        
        
        
        public int money
        {
            get { return _money; }
            set {
                // Skipping equal values avoids needless storage writes. Example: with key "u",
                // money going from 100 to 150 calls SetInt("u_money", 150), and a second
                // assignment of 150 does nothing.
                if(_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }
        
        public int nowlevel
        {
            get { return _nowlevel; }
            set {
                if(_nowlevel != value)
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
                }
            }
        }
        
        public int nowMode
        {
            get { return _nowMode; }
            set {
                if(_nowMode != value)
                {
                    _nowMode = value;
                    GDEDataManager.SetInt(_key + "_" + nowModeKey, _nowMode);
                }
            }
        }
        
        public int FreeModeUnockStarNumber
        {
            get { return _FreeModeUnockStarNumber; }
            set {
                // Follows the same write-on-change rule as the other int fields; the stored name
                // uses this field's exact spelling, so it must match the key in the dictionary.
                if(_FreeModeUnockStarNumber != value)
                {
                    _FreeModeUnockStarNumber = value;
                    GDEDataManager.SetInt(_key + "_" + FreeModeUnockStarNumberKey, _FreeModeUnockStarNumber);
                }
            }
        }
        
        public float gameOil
        {
            get { return _gameOil; }
            set {
                // Floats compare exactly here: 1.0f and 1.0000001f differ and trigger a write. NaN
                // never equals itself, so assigning NaN writes every time.
                if(_gameOil != value)
                {
                    _gameOil = value;
                    GDEDataManager.SetFloat(_key + "_" + gameOilKey, _gameOil);
                }
            }
        }
        
        public float MaxOil
        {
            get { return _MaxOil; }
            set {
                if(_MaxOil != value)
                {
                    _MaxOil = value;
                    GDEDataManager.SetFloat(_key + "_" + MaxOilKey, _MaxOil);
                }
            }
        }
        
        public float oilAddTime
        {
            get { return _oilAddTime; }
            set {
                if(_oilAddTime != value)
                {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
                }
            }
        }
        
        public string nowScene
        {
            get { return _nowScene; }
            set {
                // Compares string contents, so reassigning an equal string from another source
                // does not write, but a change to or from null does.
                if(_nowScene != value)
                {
                    _nowScene = value;
                    GDEDataManager.SetString(_key + "_" + nowSceneKey, _nowScene);
                }
            }
        }
        
        public string nowLoader
        {
            get { return _nowLoader; }
            set {
                if(_nowLoader != value)
                {
                    _nowLoader = value;
                    GDEDataManager.SetString(_key + "_" + nowLoaderKey, _nowLoader);
                }
            }
        }
        
        public string nowCar
        {
            get { return _nowCar; }
            set {
                if(_nowCar != value)
                {
                    _nowCar = value;
                    GDEDataManager.SetString(_key + "_" + nowCarKey, _nowCar);
                }
            }
        }
        
        public string nowDump
        {
            get { return _nowDump; }
            set {
                if(_nowDump != value)
                {
                    _nowDump = value;
                    GDEDataManager.SetString(_key + "_" + nowDumpKey, _nowDump);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
			
			// A null dictionary falls back to saved data only, with the current field values as
			// the second argument.
			if (dict == null)
			{	
				LoadFromSavedData(dataKey);
				return;
			}
			
			// Each read writes the backing field directly, skipping the setters and their storage
			// writes during loading.
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(nowlevelKey, out _nowlevel);
			dict.TryGetInt(nowModeKey, out _nowMode);
			dict.TryGetInt(FreeModeUnockStarNumberKey, out _FreeModeUnockStarNumber);
			// Float fields use TryGetFloat and string fields use TryGetString. The reader must
			// match the field's type, because it fills the field through an out parameter of that
			// type.
			dict.TryGetFloat(gameOilKey, out _gameOil);
			dict.TryGetFloat(MaxOilKey, out _MaxOil);
			dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
			dict.TryGetString(nowSceneKey, out _nowScene);
			dict.TryGetString(nowLoaderKey, out _nowLoader);
			dict.TryGetString(nowCarKey, out _nowCar);
			dict.TryGetString(nowDumpKey, out _nowDump);

            // Called last so the saved-data lookups see the values just read from the dictionary.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // Assigned first because each composite key below is built from it; passing a
            // different dataKey rebinds the record.
            _key = dataKey;
            // Example: with key "u", money is looked up under "u_money", with the current _money
            // passed as the second argument.
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
            _nowMode = GDEDataManager.GetInt(_key + "_" + nowModeKey, _nowMode);
            _FreeModeUnockStarNumber = GDEDataManager.GetInt(_key + "_" + FreeModeUnockStarNumberKey, _FreeModeUnockStarNumber);
            _gameOil = GDEDataManager.GetFloat(_key + "_" + gameOilKey, _gameOil);
            _MaxOil = GDEDataManager.GetFloat(_key + "_" + MaxOilKey, _MaxOil);
            _oilAddTime = GDEDataManager.GetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
            _nowScene = GDEDataManager.GetString(_key + "_" + nowSceneKey, _nowScene);
            _nowLoader = GDEDataManager.GetString(_key + "_" + nowLoaderKey, _nowLoader);
            _nowCar = GDEDataManager.GetString(_key + "_" + nowCarKey, _nowCar);
            _nowDump = GDEDataManager.GetString(_key + "_" + nowDumpKey, _nowDump);
        }

        public void Reset_money()
        {
            // Storage is reset before the dictionary is fetched, so the value copied back is the
            // one read after the reset.
            GDEDataManager.ResetToDefault(_key, moneyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Assigns the backing field, not the property, so the reloaded value is not written
            // back to storage.
            dict.TryGetInt(moneyKey, out _money);
        }

        public void Reset_nowlevel()
        {
            GDEDataManager.ResetToDefault(_key, nowlevelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowlevelKey, out _nowlevel);
        }

        public void Reset_nowMode()
        {
            GDEDataManager.ResetToDefault(_key, nowModeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowModeKey, out _nowMode);
        }

        public void Reset_FreeModeUnockStarNumber()
        {
            GDEDataManager.ResetToDefault(_key, FreeModeUnockStarNumberKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(FreeModeUnockStarNumberKey, out _FreeModeUnockStarNumber);
        }

        public void Reset_gameOil()
        {
            GDEDataManager.ResetToDefault(_key, gameOilKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(gameOilKey, out _gameOil);
        }

        public void Reset_MaxOil()
        {
            GDEDataManager.ResetToDefault(_key, MaxOilKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(MaxOilKey, out _MaxOil);
        }

        public void Reset_oilAddTime()
        {
            GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
        }

        /// <summary>
        /// Like the other single-field resets, this touches only nowScene; the remaining fields
        /// keep their in-memory values.
        /// </summary>
        public void Reset_nowScene()
        {
            GDEDataManager.ResetToDefault(_key, nowSceneKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowSceneKey, out _nowScene);
        }

        public void Reset_nowLoader()
        {
            GDEDataManager.ResetToDefault(_key, nowLoaderKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowLoaderKey, out _nowLoader);
        }

        public void Reset_nowCar()
        {
            GDEDataManager.ResetToDefault(_key, nowCarKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowCarKey, out _nowCar);
        }

        public void Reset_nowDump()
        {
            GDEDataManager.ResetToDefault(_key, nowDumpKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowDumpKey, out _nowDump);
        }

        /// <summary>
        /// Resets the fields in an order different from their declaration, then reloads through
        /// LoadFromDict, which covers both the dictionary and saved data. Adding a field means
        /// adding it here and in both load methods.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, nowlevelKey);
            GDEDataManager.ResetToDefault(_key, nowSceneKey);
            GDEDataManager.ResetToDefault(_key, nowLoaderKey);
            GDEDataManager.ResetToDefault(_key, nowCarKey);
            GDEDataManager.ResetToDefault(_key, nowDumpKey);
            GDEDataManager.ResetToDefault(_key, nowModeKey);
            GDEDataManager.ResetToDefault(_key, FreeModeUnockStarNumberKey);
            GDEDataManager.ResetToDefault(_key, gameOilKey);
            GDEDataManager.ResetToDefault(_key, MaxOilKey);
            GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // If Get leaves dict null, LoadFromDict takes its null branch and loads from saved
            // data alone.
            LoadFromDict(_key, dict);
        }
    }
}
