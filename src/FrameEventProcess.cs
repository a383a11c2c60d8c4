/*
 * Keeps one static FrameEvent for each EventTypeMsg, created with the first listener for that key.
 * Later listeners join the existing one, and removing or playing an unknown key does nothing.
 */
using System.Collections.Generic;

public class FrameEventProcess
{
    public static Dictionary<EventTypeMsg, FrameEvent> dir_Event = new Dictionary<EventTypeMsg, FrameEvent>();
  public static FrameEventDele AddListenEvent(EventTypeMsg id, FrameEventDele fun)
  {
      if (!dir_Event.ContainsKey(id))
      {
          dir_Event.Add(id, new FrameEvent(fun));
      }
      else
      {
          dir_Event[id].Add(fun);
      }
      // Returns the same delegate so the caller can keep it and pass it to RemoveListenEvent
      // later.
      return fun;
  }
    public static void RemoveListenEvent(EventTypeMsg id, FrameEventDele fun)
    {
        if (dir_Event.ContainsKey(id))
        {
            dir_Event[id].Romove(fun);
        }
    }
   
    public static void PlayEvent(EventTypeMsg id, object data=null)
    {
        if (dir_Event.ContainsKey(id))
        {
                dir_Event[id].Play(data);
        }
    }
}
