/*
 * Holds one car record under _key: an unlock flag, a level, two money values, and the paint and
 * wheel item lists. LoadFromDict fills the fields from the given dictionary, then
 * LoadFromSavedData overwrites the scalar fields with values saved under "<key>_<field>". The
 * values just loaded serve as the fallback. Each setter writes to GDEDataManager under that same
 * key form.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData : IGDEData
    {
        private bool _isunlcok;
        private int _nowLevel;
        private int _upDateMoney;
        private int _money;
        private List<GDEItemData> _paint_list;
        private List<GDEItemData> _wheel_list;
        public GDECarData()
        {
            _key = string.Empty;
        }
        public GDECarData(string key)
        {
            _key = key;
        }
        /// <summary>
        /// Field names that go after the record key. With _key "A", money is saved as "A_money".
        /// </summary>
        static string isunlcokKey = "isunlcok";
        static string nowLevelKey = "nowLevel";
        static string upDateMoneyKey = "upDateMoney";
        static string moneyKey = "money";
        static string paint_listKey = "paint_list";
        static string wheel_listKey = "wheel_list";
        public bool isunlcok
        {
            get {
                return _isunlcok;
            }
            set
            {
                // Only a real change is written, so setting the same value again costs no save.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key+"_"+isunlcokKey, _isunlcok);
                }
            }
        }
        public int nowLevel
        {
            get {
                return _nowLevel;
            }
            set
            {
                if (_nowLevel != value)
                {
                    _nowLevel = value;
                    GDEDataManager.SetInt(_key+"_"+nowLevelKey, _nowLevel);
                }
            }
        }
        public int upDateMoney
        {
            get {
                return _upDateMoney;
            }
            set
            {
                if (_upDateMoney != value)
                {
                    _upDateMoney = value;
                    GDEDataManager.SetInt(_key+"_"+upDateMoneyKey, _upDateMoney);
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
        /// <summary>
        /// The lists have no setter and no per-field save; they come only from the dictionary in
        /// LoadFromDict.
        /// </summary>
        public List<GDEItemData> paint_list
        {
            get {
                return _paint_list;
            }
        }
        public List<GDEItemData> wheel_list
        {
            get {
                return _wheel_list;
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, the fallbacks are the fields' current values (false and 0 for a
            // fresh record), and the lists stay as they were.
            if (null == dict)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                dict.TryGetBool(isunlcokKey, out _isunlcok);
                dict.TryGetInt(nowLevelKey, out _nowLevel);
                dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
                dict.TryGetInt(moneyKey, out _money);
                dict.TryGetCustomList(paint_listKey, out _paint_list);
                dict.TryGetCustomList(wheel_listKey, out _wheel_list);
                // Runs after the dictionary reads, so any saved scalar value wins over the
                // dictionary's.
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key+"_"+isunlcokKey, _isunlcok);
            _nowLevel = GDEDataManager.GetInt(_key+"_"+nowLevelKey, _nowLevel);
            _upDateMoney = GDEDataManager.GetInt(_key+"_"+upDateMoneyKey, _upDateMoney);
            _money = GDEDataManager.GetInt(_key+"_"+moneyKey, _money);
        }
    }
}
