// Stand-in for eeGames.Widget's WidgetManager and WidgetName: Push shows the named widget, the prefab
// registered under that name (Resources.Load), made once and shown again on later pushes. The push's
// other options (the real library's transitions) are not used here.
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle }

    public class WidgetManager
    {
        static WidgetManager instance;

        readonly Dictionary<WidgetName, GameObject> widgets = new Dictionary<WidgetName, GameObject>();

        static WidgetManager() { Engine.AddResetter(() => instance = null); }

        public static WidgetManager Instance
        {
            get
            {
                if (instance == null) instance = new WidgetManager();
                return instance;
            }
        }

        public void Push(WidgetName id, bool option1, bool option2, bool option3, bool option4)
        {
            GameObject widget;
            if (!widgets.TryGetValue(id, out widget) || widget == null)
            {
                Object prefab = Resources.Load(id.ToString());
                if (prefab == null)
                {
                    Debug.LogWarning("Widget: no widget " + id);
                    return;
                }
                widget = (GameObject)Object.Instantiate(prefab);
                widget.name = id.ToString();
                widgets[id] = widget;
            }
            widget.SetActive(true);
        }
    }
}
