/*
 * Relays notification-center messages to UnityEvents wired in the inspector. Start registers five
 * handlers with the default center and then fires initEvent once. Each handler ignores the note
 * and invokes one matching event.
 */
using UnityEngine;
using UnityEngine.Events;

public class FactoryArrowNotification : MonoBehaviour
{
   


    public UnityEvent initEvent = new UnityEvent();
	
    public UnityEvent loaderBeginClearMissionEvent = new UnityEvent();
    public UnityEvent loaderClearMissionOverEvent = new UnityEvent();
    public UnityEvent loaderUnloadMissionOverEvent = new UnityEvent();


    public UnityEvent dumpTruckBeginUnloadMissionEvent = new UnityEvent();
    public UnityEvent dumpTruckUnloadMissionOverEvent = new UnityEvent();

	void Start ()
    {
        // Registration happens only in Start, so notifications posted before this object starts
        // are not relayed here.
        NotificationCenter.DefaultCenter.AddObserver(this, LoaderBeginClearMission);
        NotificationCenter.DefaultCenter.AddObserver(this, LoaderClearMissionOver);
        NotificationCenter.DefaultCenter.AddObserver(this, LoaderUnloadMissionOver);

        NotificationCenter.DefaultCenter.AddObserver(this, DumpTruckBeginUnloadMission);
        NotificationCenter.DefaultCenter.AddObserver(this, DumpTruckUnloadMissionOver);
        

        // initEvent fires after the registrations, so anything it triggers can already count on
        // the relaying being active.
        TriggerEvent(initEvent);
	}

    /// <summary>
    /// The null check covers an event field set to null; an event with no listeners does nothing
    /// when invoked.
    /// </summary>
    void TriggerEvent(UnityEvent targetEvent)
    {
        if(targetEvent != null)
        {
            targetEvent.Invoke();
        }

    }
	
	// Update is called once per frame
	void Update ()
	{
	}

    	/// <summary>
    	/// The note argument is not read; only the notification's arrival matters.
    	/// </summary>
    	public void  LoaderBeginClearMission(NotificationCenter.Notification note)
	{
        TriggerEvent(loaderBeginClearMissionEvent);


	}

	public void  LoaderClearMissionOver(NotificationCenter.Notification note)
	{
        TriggerEvent(loaderClearMissionOverEvent);



    }

	public void  LoaderUnloadMissionOver(NotificationCenter.Notification note)
	{
        TriggerEvent(loaderUnloadMissionOverEvent);
    }


	public void  DumpTruckBeginUnloadMission(NotificationCenter.Notification note)
	{
        TriggerEvent(dumpTruckBeginUnloadMissionEvent);

    }
    
    public void  DumpTruckUnloadMissionOver(NotificationCenter.Notification note)
	{
        TriggerEvent(dumpTruckUnloadMissionOverEvent);

    }
}
