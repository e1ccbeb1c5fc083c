using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of every mission step. The level rule inits every step of its chain and starts the first.
/// A step that completes while active ends and the next step of the chain starts; a step that is not
/// active ignores MissionComplete.
/// </summary>
public class MissionNode : MonoBehaviour
{
    public bool isActive;
    public string nodeName;
    private Dictionary<string, object> exData = new Dictionary<string, object>();

    public virtual void MissionInit()
    {
        isActive = false;
        if (string.IsNullOrEmpty(nodeName))
        {
            nodeName = name;
        }
    }

    public virtual void MissionStart()
    {
        isActive = true;
    }

    public virtual void MissionComplete()
    {
        if (!isActive)
        {
            return;
        }
        isActive = false;
        CarParkGameRule.single.NextMission(this);
    }

    /// <summary>
    /// Collects the step's values by key (RegisterValue).
    /// </summary>
    public virtual void GetExData()
    {
        exData.Clear();
    }

    public void RegisterValue<T>(T value, string key)
    {
        exData[key] = value;
    }
}
