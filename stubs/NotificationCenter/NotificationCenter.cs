// Stand-in for the NotificationCenter script: observers register by notification name (or by a
// handler, under its method name); a post calls that method on each live observer, with the
// Notification or with no argument.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
                Engine.AddResetter(() => defaultCenter.observers.Clear());
            }
            return defaultCenter;
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void AddObserver(Component observer, Action<Notification> handler) { AddObserver(observer, handler.Method.Name); }

    public void PostNotification(Component sender, string name) { PostNotification(sender, name, null); }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) return;
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender, name, data);
        foreach (Component observer in list.ToArray())
            if (observer is MonoBehaviour mb && mb != null) Engine.Call(mb, name, note, true);
    }
}
