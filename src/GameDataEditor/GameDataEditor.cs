/*
 * Holds typed, per-record game data for levels, scenes and a field-less sheet. Each value sits in
 * a private field and is persisted through GDEDataManager under a name built from the record key,
 * an underscore and the field's key string. Loading runs in two layers: LoadFromDict copies values
 * from a supplied dictionary, then LoadFromSavedData reads stored values over them, passing the
 * in-memory value as the fallback. Property setters write to GDEDataManager only when the value
 * changes. The Reset methods ask GDEDataManager to restore defaults, then re-read the affected
 * fields from the dictionary it returns. The _key used in storage names must be set by a
 * constructor or a load call before any setter or reset runs.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    /// <summary>
    /// Level record with fifteen persisted values: one bool, six ints, six floats and two strings.
    /// Each private field is the cached copy that the matching property getter returns without
    /// consulting GDEDataManager.
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// Backing fields are filled only by the load and reset methods or by the setters. Reads
        /// through the properties never touch storage, so a stored value written elsewhere is not
        /// seen here until the next LoadFromSavedData or LoadFromDict.
        /// </summary>
        private bool _isunlcok;
        private int _unlockMoney;
        private int _hp;
        private int _nowStars;
        private int _money;
        private int _itemBounsRatio;
        private int _weather;
        private float _Time;
        private float _g3st;
        private float _g2st;
        private float _g1st;
        private float _best;
        private float _startFreightTime;
        private string _showName;
        private string _belongscene;
        /// <summary>
        /// With the empty key, storage names start with a bare underscore: setting hp to 5 writes
        /// the int under "_hp". Call LoadFromDict or LoadFromSavedData to give the record its real
        /// key.
        /// </summary>
        public GDELevelDataData()
        {
            _key = string.Empty;
        }
        /// <summary>
        /// Only the key is stored; every field keeps its type default (false, 0, 0f or null) until
        /// a load method runs. The setters compare against those defaults, so assigning hp = 0 on a
        /// fresh record writes nothing.
        /// </summary>
        public GDELevelDataData(string key)
        {
            _key = key;
        }
        /// <summary>
        /// Each field key string plays two roles: the lookup key inside the dictionary read by
        /// LoadFromDict and the Reset methods, and the suffix of the storage name _key + "_" +
        /// field key. Changing one string changes both, and values saved under the old name are no
        /// longer read.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string unlockMoneyKey = "unlockMoney";
        private static string hpKey = "hp";
        private static string nowStarsKey = "nowStars";
        private static string moneyKey = "money";
        private static string itemBounsRatioKey = "itemBounsRatio";
        private static string weatherKey = "weather";
        private static string TimeKey = "Time";
        private static string g3stKey = "g3st";
        private static string g2stKey = "g2st";
        private static string g1stKey = "g1st";
        private static string bestKey = "best";
        private static string startFreightTimeKey = "startFreightTime";
        private static string showNameKey = "showName";
        private static string belongsceneKey = "belongscene";
        /// <summary>
        /// Setter pattern shared by every property: when the new value equals the cached one,
        /// nothing is written. Otherwise the field is updated first and the same value is passed to
        /// GDEDataManager. With key "L1", setting true on a false field calls
        /// SetBool("L1_isunlcok", true).
        /// </summary>
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }
        /// <summary>
        /// Integer setters use the same change check, so assigning the current value, as in
        /// unlockMoney = unlockMoney, makes no SetInt call.
        /// </summary>
        public int unlockMoney
        {
            get
            {
                return _unlockMoney;
            }
            set
            {
                if (_unlockMoney != value)
                {
                    _unlockMoney = value;
                    GDEDataManager.SetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
                }
            }
        }
        public int hp
        {
            get
            {
                return _hp;
            }
            set
            {
                if (_hp != value)
                {
                    _hp = value;
                    GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
                }
            }
        }
        /// <summary>
        /// No clamping is applied: nowStars accepts any int, including negatives, and stores and
        /// returns it as given.
        /// </summary>
        public int nowStars
        {
            get
            {
                return _nowStars;
            }
            set
            {
                if (_nowStars != value)
                {
                    _nowStars = value;
                    GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
                }
            }
        }
        /// <summary>
        /// The field key "money" is also used by GDESceneDataData. The two stay apart in storage
        /// only through the record-key prefix, so a level and a scene with the same key would share
        /// "&lt;key&gt;_money".
        /// </summary>
        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }
        public int itemBounsRatio
        {
            get
            {
                return _itemBounsRatio;
            }
            set
            {
                if (_itemBounsRatio != value)
                {
                    _itemBounsRatio = value;
                    GDEDataManager.SetInt(_key + "_" + itemBounsRatioKey, _itemBounsRatio);
                }
            }
        }
        /// <summary>
        /// Values are written exactly as given, with no range check, so any int assigned to weather
        /// is persisted unchanged.
        /// </summary>
        public int weather
        {
            get
            {
                return _weather;
            }
            set
            {
                if (_weather != value)
                {
                    _weather = value;
                    GDEDataManager.SetInt(_key + "_" + weatherKey, _weather);
                }
            }
        }
        /// <summary>
        /// Float setters use exact != comparison, so even the smallest difference, such as 1.0f
        /// versus 1.0000001f, triggers SetFloat. Assigning NaN writes every time, because NaN never
        /// equals itself.
        /// </summary>
        public float Time
        {
            get
            {
                return _Time;
            }
            set
            {
                if (_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
                }
            }
        }
        public float g3st
        {
            get
            {
                return _g3st;
            }
            set
            {
                if (_g3st != value)
                {
                    _g3st = value;
                    GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
                }
            }
        }
        public float g2st
        {
            get
            {
                return _g2st;
            }
            set
            {
                if (_g2st != value)
                {
                    _g2st = value;
                    GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
                }
            }
        }
        public float g1st
        {
            get
            {
                return _g1st;
            }
            set
            {
                if (_g1st != value)
                {
                    _g1st = value;
                    GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
                }
            }
        }
        public float best
        {
            get
            {
                return _best;
            }
            set
            {
                if (_best != value)
                {
                    _best = value;
                    GDEDataManager.SetFloat(_key + "_" + bestKey, _best);
                }
            }
        }
        public float startFreightTime
        {
            get
            {
                return _startFreightTime;
            }
            set
            {
                if (_startFreightTime != value)
                {
                    _startFreightTime = value;
                    GDEDataManager.SetFloat(_key + "_" + startFreightTimeKey, _startFreightTime);
                }
            }
        }
        /// <summary>
        /// String setters use the string != operator, which compares contents rather than
        /// references and treats null as a distinct value. Changing null to "" therefore counts as
        /// a change and calls SetString.
        /// </summary>
        public string showName
        {
            get
            {
                return _showName;
            }
            set
            {
                if (_showName != value)
                {
                    _showName = value;
                    GDEDataManager.SetString(_key + "_" + showNameKey, _showName);
                }
            }
        }
        public string belongscene
        {
            get
            {
                return _belongscene;
            }
            set
            {
                if (_belongscene != value)
                {
                    _belongscene = value;
                    GDEDataManager.SetString(_key + "_" + belongsceneKey, _belongscene);
                }
            }
        }

        /// <summary>
        /// Loads the record for dataKey in two layers: dictionary values first, then stored values
        /// from GDEDataManager on top. LoadFromSavedData passes each dictionary value as the
        /// fallback argument to its Get call.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
        {
            // The key is set before either branch, so LoadFromSavedData and any later setter or
            // reset build names from dataKey.
            _key = dataKey;
			
			// A null dict skips the dictionary layer entirely. Fields then start from whatever
			// they held before the call, which on a new record are the type defaults, and only the
			// saved-data layer applies.
			if(dict == null)			
				LoadFromSavedData(dataKey);			
			else
			{
                // Each TryGet call writes its field through an out argument, which C# requires the
                // callee to assign. So all fifteen fields are overwritten here even when a key is
                // missing from dict. The order of the calls does not matter, because each one
                // targets a different field.
                dict.TryGetBool(isunlcokKey, out _isunlcok);                dict.TryGetInt(unlockMoneyKey, out _unlockMoney);                dict.TryGetInt(hpKey, out _hp);                dict.TryGetInt(nowStarsKey, out _nowStars);                dict.TryGetInt(moneyKey, out _money);                dict.TryGetInt(itemBounsRatioKey, out _itemBounsRatio);                dict.TryGetInt(weatherKey, out _weather);                dict.TryGetFloat(TimeKey, out _Time);                dict.TryGetFloat(g3stKey, out _g3st);                dict.TryGetFloat(g2stKey, out _g2st);                dict.TryGetFloat(g1stKey, out _g1st);                dict.TryGetFloat(bestKey, out _best);                dict.TryGetFloat(startFreightTimeKey, out _startFreightTime);                dict.TryGetString(showNameKey, out _showName);                dict.TryGetString(belongsceneKey, out _belongscene); 			
				// This must run after the dictionary reads. LoadFromSavedData uses the current
				// field values as its fallbacks, so reversing the order would let dictionary
				// values replace the stored ones.
				LoadFromSavedData(dataKey);
			}
        }

        /// <summary>
        /// Reads each field from GDEDataManager under "&lt;dataKey&gt;_&lt;field key&gt;", passing
        /// the current field as the default argument. For key "L1" the hp lookup is GetInt("L1_hp",
        /// _hp). It also sets _key, so it can be called directly without LoadFromDict.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Fields are assigned directly rather than through the properties, so loading makes no
            // Set calls back into GDEDataManager.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);            _unlockMoney = GDEDataManager.GetInt(_key + "_" + unlockMoneyKey, _unlockMoney);            _hp = GDEDataManager.GetInt(_key + "_" + hpKey, _hp);            _nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);            _itemBounsRatio = GDEDataManager.GetInt(_key + "_" + itemBounsRatioKey, _itemBounsRatio);            _weather = GDEDataManager.GetInt(_key + "_" + weatherKey, _weather);            _Time = GDEDataManager.GetFloat(_key + "_" + TimeKey, _Time);            _g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey, _g3st);            _g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey, _g2st);            _g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey, _g1st);            _best = GDEDataManager.GetFloat(_key + "_" + bestKey, _best);            _startFreightTime = GDEDataManager.GetFloat(_key + "_" + startFreightTimeKey, _startFreightTime);            _showName = GDEDataManager.GetString(_key + "_" + showNameKey, _showName);            _belongscene = GDEDataManager.GetString(_key + "_" + belongsceneKey, _belongscene);
        }

        /// <summary>
        /// Per-field reset: ResetToDefault runs first, then the record's dictionary is fetched and
        /// only this one field is re-read from it. The other cached fields are not touched.
        /// </summary>
        public void Reset_isunlcok()
        {
            // ResetToDefault takes the record key and the field key as separate arguments, unlike
            // the Set and Get calls, which take the combined "<key>_<field>" name.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);

			Dictionary<string, object> dict;
			// The fetch comes after ResetToDefault, so the re-read below sees whatever state the
			// reset produced rather than the state before it.
			GDEDataManager.Get(_key, out dict);
            // The field is written through out, not through the setter, so no SetBool call
            // follows. The saved-data layer that LoadFromDict would apply is not consulted here.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        public void Reset_unlockMoney()
        {
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
        }

        public void Reset_hp()
        {
            GDEDataManager.ResetToDefault(_key, hpKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            // Like every reset, this relies on _key already holding the record key. On a record
            // built with the parameterless constructor, it resets and reads the dictionary for the
            // empty key.
            dict.TryGetInt(hpKey, out _hp);
        }

        public void Reset_nowStars()
        {
            GDEDataManager.ResetToDefault(_key, nowStarsKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowStarsKey, out _nowStars);
        }

        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }

        public void Reset_itemBounsRatio()
        {
            GDEDataManager.ResetToDefault(_key, itemBounsRatioKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(itemBounsRatioKey, out _itemBounsRatio);
        }

        public void Reset_weather()
        {
            GDEDataManager.ResetToDefault(_key, weatherKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(weatherKey, out _weather);
        }

        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            // Float resets read back with TryGetFloat. Later setters compare against the value
            // read here, so assigning the same number afterwards writes nothing.
            dict.TryGetFloat(TimeKey, out _Time);
        }

        public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault(_key, g3stKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g3stKey, out _g3st);
        }

        public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault(_key, g2stKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g2stKey, out _g2st);
        }

        public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault(_key, g1stKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g1stKey, out _g1st);
        }

        public void Reset_best()
        {
            GDEDataManager.ResetToDefault(_key, bestKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(bestKey, out _best);
        }

        public void Reset_startFreightTime()
        {
            GDEDataManager.ResetToDefault(_key, startFreightTimeKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(startFreightTimeKey, out _startFreightTime);
        }

        public void Reset_showName()
        {
            GDEDataManager.ResetToDefault(_key, showNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(showNameKey, out _showName);
        }

        public void Reset_belongscene()
        {
            GDEDataManager.ResetToDefault(_key, belongsceneKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(belongsceneKey, out _belongscene);
        }

        /// <summary>
        /// Resets all fifteen fields, then reloads the whole record through LoadFromDict. Unlike
        /// the per-field resets, this applies the saved-data layer on top of the dictionary
        /// afterwards.
        /// </summary>
        public void ResetAll()
        {
            // These calls follow a different order from the field declarations but cover each of
            // the fifteen field keys exactly once. A new field needs its ResetToDefault added
            // here, as well as reads in both load methods.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);            GDEDataManager.ResetToDefault(_key, showNameKey);            GDEDataManager.ResetToDefault(_key, belongsceneKey);            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);            GDEDataManager.ResetToDefault(_key, TimeKey);            GDEDataManager.ResetToDefault(_key, g3stKey);            GDEDataManager.ResetToDefault(_key, g2stKey);            GDEDataManager.ResetToDefault(_key, g1stKey);            GDEDataManager.ResetToDefault(_key, hpKey);            GDEDataManager.ResetToDefault(_key, nowStarsKey);            GDEDataManager.ResetToDefault(_key, moneyKey);            GDEDataManager.ResetToDefault(_key, bestKey);            GDEDataManager.ResetToDefault(_key, startFreightTimeKey);            GDEDataManager.ResetToDefault(_key, itemBounsRatioKey);            GDEDataManager.ResetToDefault(_key, weatherKey); 			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// If Get leaves dict null, LoadFromDict falls back to LoadFromSavedData alone, and the
			// fields keep their pre-reset values wherever nothing is stored.
			LoadFromDict(_key, dict);
        }
    }
}
namespace GameDataEditor
{
    /// <summary>
    /// Scene record with fifteen persisted values: one bool, two ints, one float and eleven
    /// strings. It uses the same change-checked setters, two-layer loading and reset scheme as
    /// GDELevelDataData.
    /// </summary>
    public class GDESceneDataData : IGDEData
    {
        /// <summary>
        /// The field key "isunlcok" is the same string the level record uses; storage names differ
        /// only through _key, so a scene keyed "S1" stores "S1_isunlcok".
        /// </summary>
        private bool _isunlcok;
        private int _money;
        private int _itemSkin;
        private float _light;
        private string _sceneName;
        private string _usd;
        private string _paykey;
        private string _viewImage;
        private string _roadTexture;
        private string _cliffTexture;
        private string _groundTexture;
        private string _twoTexture;
        private string _bottomTexture;
        private string _info;
        private string _sceneShowName;
        /// <summary>
        /// The empty key again yields storage names such as "_sceneName" until a load method sets
        /// the real key.
        /// </summary>
        public GDESceneDataData()
        {
            _key = string.Empty;
        }
        public GDESceneDataData(string key)
        {
            _key = key;
        }
        /// <summary>
        /// Each key string is used unchanged both as the dictionary lookup and as the storage-name
        /// suffix, so it must match the dictionary's entry names exactly.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string moneyKey = "money";
        private static string itemSkinKey = "itemSkin";
        private static string lightKey = "light";
        private static string sceneNameKey = "sceneName";
        private static string usdKey = "usd";
        private static string paykeyKey = "paykey";
        private static string viewImageKey = "viewImage";
        private static string roadTextureKey = "roadTexture";
        private static string cliffTextureKey = "cliffTexture";
        private static string groundTextureKey = "groundTexture";
        private static string twoTextureKey = "twoTexture";
        private static string bottomTextureKey = "bottomTexture";
        private static string infoKey = "info";
        private static string sceneShowNameKey = "sceneShowName";
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }
        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }
        public int itemSkin
        {
            get
            {
                return _itemSkin;
            }
            set
            {
                if (_itemSkin != value)
                {
                    _itemSkin = value;
                    GDEDataManager.SetInt(_key + "_" + itemSkinKey, _itemSkin);
                }
            }
        }
        /// <summary>
        /// As with the level floats, light is compared exactly: setting 0.5f when the field already
        /// holds 0.5f writes nothing.
        /// </summary>
        public float light
        {
            get
            {
                return _light;
            }
            set
            {
                if (_light != value)
                {
                    _light = value;
                    GDEDataManager.SetFloat(_key + "_" + lightKey, _light);
                }
            }
        }
        public string sceneName
        {
            get
            {
                return _sceneName;
            }
            set
            {
                if (_sceneName != value)
                {
                    _sceneName = value;
                    GDEDataManager.SetString(_key + "_" + sceneNameKey, _sceneName);
                }
            }
        }
        public string usd
        {
            get
            {
                return _usd;
            }
            set
            {
                if (_usd != value)
                {
                    _usd = value;
                    GDEDataManager.SetString(_key + "_" + usdKey, _usd);
                }
            }
        }
        public string paykey
        {
            get
            {
                return _paykey;
            }
            set
            {
                if (_paykey != value)
                {
                    _paykey = value;
                    GDEDataManager.SetString(_key + "_" + paykeyKey, _paykey);
                }
            }
        }
        public string viewImage
        {
            get
            {
                return _viewImage;
            }
            set
            {
                if (_viewImage != value)
                {
                    _viewImage = value;
                    GDEDataManager.SetString(_key + "_" + viewImageKey, _viewImage);
                }
            }
        }
        /// <summary>
        /// Each string property is stored independently, so changing roadTexture calls SetString
        /// for that one name only and leaves the other ten strings unwritten.
        /// </summary>
        public string roadTexture
        {
            get
            {
                return _roadTexture;
            }
            set
            {
                if (_roadTexture != value)
                {
                    _roadTexture = value;
                    GDEDataManager.SetString(_key + "_" + roadTextureKey, _roadTexture);
                }
            }
        }
        public string cliffTexture
        {
            get
            {
                return _cliffTexture;
            }
            set
            {
                if (_cliffTexture != value)
                {
                    _cliffTexture = value;
                    GDEDataManager.SetString(_key + "_" + cliffTextureKey, _cliffTexture);
                }
            }
        }
        public string groundTexture
        {
            get
            {
                return _groundTexture;
            }
            set
            {
                if (_groundTexture != value)
                {
                    _groundTexture = value;
                    GDEDataManager.SetString(_key + "_" + groundTextureKey, _groundTexture);
                }
            }
        }
        public string twoTexture
        {
            get
            {
                return _twoTexture;
            }
            set
            {
                if (_twoTexture != value)
                {
                    _twoTexture = value;
                    GDEDataManager.SetString(_key + "_" + twoTextureKey, _twoTexture);
                }
            }
        }
        public string bottomTexture
        {
            get
            {
                return _bottomTexture;
            }
            set
            {
                if (_bottomTexture != value)
                {
                    _bottomTexture = value;
                    GDEDataManager.SetString(_key + "_" + bottomTextureKey, _bottomTexture);
                }
            }
        }
        public string info
        {
            get
            {
                return _info;
            }
            set
            {
                if (_info != value)
                {
                    _info = value;
                    GDEDataManager.SetString(_key + "_" + infoKey, _info);
                }
            }
        }
        public string sceneShowName
        {
            get
            {
                return _sceneShowName;
            }
            set
            {
                if (_sceneShowName != value)
                {
                    _sceneShowName = value;
                    GDEDataManager.SetString(_key + "_" + sceneShowNameKey, _sceneShowName);
                }
            }
        }

        /// <summary>
        /// Same two-layer load as the level record: dictionary values first, then stored values
        /// layered over them, with each dictionary value as the fallback.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
        {
            _key = dataKey;
			
			if(dict == null)			
				LoadFromSavedData(dataKey);			
			else
			{
                // Every out call assigns its field, so all fifteen scene fields are replaced here
                // even where dict lacks the key.
                dict.TryGetBool(isunlcokKey, out _isunlcok);                dict.TryGetInt(moneyKey, out _money);                dict.TryGetInt(itemSkinKey, out _itemSkin);                dict.TryGetFloat(lightKey, out _light);                dict.TryGetString(sceneNameKey, out _sceneName);                dict.TryGetString(usdKey, out _usd);                dict.TryGetString(paykeyKey, out _paykey);                dict.TryGetString(viewImageKey, out _viewImage);                dict.TryGetString(roadTextureKey, out _roadTexture);                dict.TryGetString(cliffTextureKey, out _cliffTexture);                dict.TryGetString(groundTextureKey, out _groundTexture);                dict.TryGetString(twoTextureKey, out _twoTexture);                dict.TryGetString(bottomTextureKey, out _bottomTexture);                dict.TryGetString(infoKey, out _info);                dict.TryGetString(sceneShowNameKey, out _sceneShowName); 			
				// Running the saved-data layer last lets values previously written by the setters
				// override the dictionary ones.
				LoadFromSavedData(dataKey);
			}
        }

        /// <summary>
        /// For key "S1", money is read with GetInt("S1_money", _money) and each of the eleven
        /// strings with GetString, each falling back to the field's current content.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);            _itemSkin = GDEDataManager.GetInt(_key + "_" + itemSkinKey, _itemSkin);            _light = GDEDataManager.GetFloat(_key + "_" + lightKey, _light);            _sceneName = GDEDataManager.GetString(_key + "_" + sceneNameKey, _sceneName);            _usd = GDEDataManager.GetString(_key + "_" + usdKey, _usd);            _paykey = GDEDataManager.GetString(_key + "_" + paykeyKey, _paykey);            _viewImage = GDEDataManager.GetString(_key + "_" + viewImageKey, _viewImage);            _roadTexture = GDEDataManager.GetString(_key + "_" + roadTextureKey, _roadTexture);            _cliffTexture = GDEDataManager.GetString(_key + "_" + cliffTextureKey, _cliffTexture);            _groundTexture = GDEDataManager.GetString(_key + "_" + groundTextureKey, _groundTexture);            _twoTexture = GDEDataManager.GetString(_key + "_" + twoTextureKey, _twoTexture);            _bottomTexture = GDEDataManager.GetString(_key + "_" + bottomTextureKey, _bottomTexture);            _info = GDEDataManager.GetString(_key + "_" + infoKey, _info);            _sceneShowName = GDEDataManager.GetString(_key + "_" + sceneShowNameKey, _sceneShowName);
        }

        /// <summary>
        /// Scene per-field resets mirror the level ones: reset in GDEDataManager, fetch the record
        /// dictionary, then re-read one field through an out argument without calling any setter.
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

        public void Reset_itemSkin()
        {
            GDEDataManager.ResetToDefault(_key, itemSkinKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(itemSkinKey, out _itemSkin);
        }

        public void Reset_light()
        {
            GDEDataManager.ResetToDefault(_key, lightKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(lightKey, out _light);
        }

        public void Reset_sceneName()
        {
            GDEDataManager.ResetToDefault(_key, sceneNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(sceneNameKey, out _sceneName);
        }

        public void Reset_usd()
        {
            GDEDataManager.ResetToDefault(_key, usdKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(usdKey, out _usd);
        }

        public void Reset_paykey()
        {
            GDEDataManager.ResetToDefault(_key, paykeyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(paykeyKey, out _paykey);
        }

        public void Reset_viewImage()
        {
            GDEDataManager.ResetToDefault(_key, viewImageKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(viewImageKey, out _viewImage);
        }

        public void Reset_roadTexture()
        {
            GDEDataManager.ResetToDefault(_key, roadTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(roadTextureKey, out _roadTexture);
        }

        public void Reset_cliffTexture()
        {
            GDEDataManager.ResetToDefault(_key, cliffTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(cliffTextureKey, out _cliffTexture);
        }

        public void Reset_groundTexture()
        {
            GDEDataManager.ResetToDefault(_key, groundTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(groundTextureKey, out _groundTexture);
        }

        public void Reset_twoTexture()
        {
            GDEDataManager.ResetToDefault(_key, twoTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(twoTextureKey, out _twoTexture);
        }

        public void Reset_bottomTexture()
        {
            GDEDataManager.ResetToDefault(_key, bottomTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(bottomTextureKey, out _bottomTexture);
        }

        public void Reset_info()
        {
            GDEDataManager.ResetToDefault(_key, infoKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(infoKey, out _info);
        }

        public void Reset_sceneShowName()
        {
            GDEDataManager.ResetToDefault(_key, sceneShowNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(sceneShowNameKey, out _sceneShowName);
        }

        /// <summary>
        /// Resets all fifteen scene field keys, then reloads both layers through LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            // Each scene field key appears once here. Adding a scene field means extending this
            // list, LoadFromDict, LoadFromSavedData and adding its own Reset method.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);            GDEDataManager.ResetToDefault(_key, sceneNameKey);            GDEDataManager.ResetToDefault(_key, moneyKey);            GDEDataManager.ResetToDefault(_key, usdKey);            GDEDataManager.ResetToDefault(_key, paykeyKey);            GDEDataManager.ResetToDefault(_key, viewImageKey);            GDEDataManager.ResetToDefault(_key, roadTextureKey);            GDEDataManager.ResetToDefault(_key, cliffTextureKey);            GDEDataManager.ResetToDefault(_key, groundTextureKey);            GDEDataManager.ResetToDefault(_key, twoTextureKey);            GDEDataManager.ResetToDefault(_key, bottomTextureKey);            GDEDataManager.ResetToDefault(_key, itemSkinKey);            GDEDataManager.ResetToDefault(_key, lightKey);            GDEDataManager.ResetToDefault(_key, infoKey);            GDEDataManager.ResetToDefault(_key, sceneShowNameKey); 			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Because LoadFromDict ends in LoadFromSavedData, any value GDEDataManager returns for
			// "<key>_<field>" replaces the dictionary value here.
			LoadFromDict(_key, dict);
        }
    }
}
namespace GameDataEditor
{
    /// <summary>
    /// Record type with no fields: its load and reset methods only keep _key current, and it is
    /// loaded through the same LoadFromDict and LoadFromSavedData calls as the other records.
    /// </summary>
    public class GDESheet1Data : IGDEData
    {
        public GDESheet1Data()
        {
            _key = string.Empty;
        }
        public GDESheet1Data(string key)
        {
            _key = key;
        }
        public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
        {
            _key = dataKey;
			
			// Both branches end in the same call, so the dictionary has no effect, whether null or
			// not, beyond the key having been set.
			if(dict == null)			
				LoadFromSavedData(dataKey);			
			else
			{ 			
				LoadFromSavedData(dataKey);
			}
        }

        /// <summary>
        /// Only records the key; there are no fields to read from storage.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
        }

        /// <summary>
        /// Fetches the record dictionary and passes it to LoadFromDict. With no fields and no
        /// ResetToDefault calls, the only effect is that _key is assigned its own value again.
        /// </summary>
        public void ResetAll()
        {
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
        }
    }
}
