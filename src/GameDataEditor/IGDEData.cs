/*
 * Abstract base for the data records: holds the shared record key in _key, exposes it as Key, and
 * requires each subclass to load from a dictionary or from saved data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
		#region Fields
		protected string _key;
        #endregion

        #region Properties
        public string Key
        {
            get 
			{ 
				return _key; 
			}
            private set 
			{
                _key = value;
            }
        }
        #endregion

        #region Functions
        public abstract void LoadFromDict(string key, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string key);
        #endregion
    }
}
