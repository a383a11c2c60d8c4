/*
 * Per-role queue of deferred actions with two ways to drain it. The first is a one-at-a-time gate:
 * DeplayQueue starts an entry only while IsQue is true, and the entry has to set IsQue back to
 * true when it is done. The second is a client/server handshake: PlayClent and PlayServer each
 * wait for the other, and server actions queued in the meantime are flushed when the client side
 * finishes. The times of the last client and server calls are also kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RoleAction
{
    private bool isClientComplete;
    private bool isServerComplete;
    private string raName;
    private bool isLoad;

    private SetInterval set;
    private float requestTime;
    private float getTime;
    public RoleAction()
    {

    }

  
    /// <summary>
    /// This is the gate for DeplayQueue; true means the next call may start an entry.
    /// </summary>
    private bool isQue = true;
    public bool IsQue
    {
        get
        {
            return isQue;
        }
        set
        {
            isQue = value;
        }
    }

    public RoleAction(string raName)
    {
        this.raName = raName;
    }

    private Queue<Action> que = new Queue<Action>();


    public bool IsLoad
    {
        get
        {
            return isLoad;
        }
        set
        {
            isLoad = value;
        }
    }

    public SetInterval Set
    {
        get
        {
            return set;
        }
        set
        {
            set = value;
        }
    }

    public Queue<Action> Que
    {
        get
        {
            return que;
        }
        set
        {
            que = value;
        }
    }

    /// <summary>
    /// 添加方法
    /// </summary>
    /// <param name="action"></param>
    public void AddRoleQueue(Action action)
    {
        que.Enqueue(action);
    }


    /// <summary>
    /// 播放从队列获取播放的方法
    /// </summary>
    public void DeRoleQueue()
    {
        if (que.Count > 0)
        {
            // Runs one entry and does nothing on an empty queue.
            que.Dequeue()();
        }
    }
    public void DeRoleQueue(Action action)
    {
        // The extra action runs only if an entry was dequeued.
        if (que.Count > 0)
        {
            que.Dequeue()();
            if (action != null)
                action();
        }
    }
    public void Clear()
    {
        if (que.Count > 0)
        {
            que.Clear();
        }
    }

    /// <summary>
    /// Last PlayServer time minus last PlayClent time. It is negative when the client call came
    /// later.
    /// </summary>
    public float GetTime()
    {
        return getTime - requestTime;      
    }
   


    /// <summary>
    /// 没有队列则执行立方体的核心方法
    /// </summary>
    /// <param name="action"></param>
    public void PlayRoleQueue(Action action = null)
    {
        // The fallback action runs only when the queue is empty.
        if (que.Count > 0)
        {
            que.Dequeue()();
        }
        else if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 队列
    /// </summary>
    /// <param name="action"></param>
    public void DeplayQueue(Action action = null)
    {
        // The gate is closed before the entry is invoked, so an entry that finishes synchronously
        // and sets IsQue to true leaves it open. If nothing ever sets IsQue again, the queue stays
        // stalled.
        if (isQue && que.Count > 0)
        {
            isQue = false;
            que.Dequeue()();
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// 客户端播放
    /// </summary>
    public void PlayClent()
    {
        requestTime = Time.time;
        // The server has already finished, so every entry queued since then runs now and both
        // flags go back to idle.
        if (isServerComplete)
        {
            //得到了服务器端的回调一定要播放的方法
            while (que.Count > 0)
            {
                que.Dequeue()();
            }
            isServerComplete = false;
        }
        else
        {
            // Otherwise the completion is recorded, so the next PlayServer runs its action
            // directly.
            isClientComplete = true;
        }
    }
    /// <summary>
    /// 服务器端播放
    /// </summary>
    public void PlayServer(Action action = null)
    {
        getTime = Time.time;
        // If the client finished first, the action runs at once; otherwise it is queued, and a
        // null action is not queued.
        if (isClientComplete)
        {
            if (action != null)
                action();
            isClientComplete = false;
        }
        else
        {
            // PlayClent invokes every queued entry, so a null is not queued.
            if (action != null)
                que.Enqueue(action);
            // The flag stays set until the next PlayClent. Several PlayServer calls before that
            // all add to the queue.
            isServerComplete = true;
        }
    }
}
