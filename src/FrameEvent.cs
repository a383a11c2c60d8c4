/*
 * FrameEvent wraps one multicast FrameEventDele. Listeners join through the constructor, Add or
 * the event accessor. Play calls all of them with one data object and does nothing when none
 * remain.
 */
using UnityEngine;

public class FrameEvent
{
    FrameEventDele ll; 
    public FrameEvent(FrameEventDele fun)
    {
        ll += fun;
    }
    public event FrameEventDele frameEvent
    {
        add
        {
            ll += value;
        }

        remove
        {
            ll -= value;
        }
    }
    public void Add(FrameEventDele fun)
    {
        ll += fun ;
        Debuger.Log("frameEvent:" + ll.GetInvocationList().Length);
    }
    public void Romove(FrameEventDele fun)
    {
        ll -= fun;
    }
    public void Play(object data=null)
    {
        if (ll != null)
        {
            ll(data);
        }
    }
}
