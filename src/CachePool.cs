//爆星星用的缓存池

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects go in through AddListStar or AddPlayList and come out through DequeListStar,
/// GetPlayListGameObject or RemovePlayList; ClearAll destroys everything still held.
/// </summary>
public class CachePool
{
    string name;
    /// <summary>
    /// Queue of objects handed out one at a time by DequeListStar; check IsDequeEffect first,
    /// because Dequeue throws InvalidOperationException on an empty queue.
    /// </summary>
    Queue<GameObject> listStar = new Queue<GameObject>();
    List<GameObject> playList = new List<GameObject>();
    /// <summary>
    /// Counts objects added with AddListStar, drops by one for each non-null object the clear
    /// methods destroy, and is reset to 0 by ClearAll.
    /// </summary>
    int allObj;

    public CachePool()
    {
        name = string.Empty;
        listStar = new Queue<GameObject>();
        playList = new List<GameObject>();
    }

    public List<GameObject> GetPlayList()
    {
        return playList;
    }

    public void SetName(string name)
    {
        this.name = name;
    }

    public void AddListStar(GameObject go)
    {
        listStar.Enqueue(go);
        allObj++;
    }

    public void AddPlayList(GameObject go)
    {
        playList.Add(go);
    }

    public GameObject DequeListStar()
    {
        return listStar.Dequeue();
    }

    /// <summary>
    /// Returns the earliest-added object still in playList without removing it, or null when the
    /// list is empty.
    /// </summary>
    public GameObject GetPlayListGameObject()
    {
        if (playList.Count > 0)
            return playList[0];
        return null;
    }

    /// <summary>
    /// Removing an object that is not in the list does nothing; if the same object was added twice,
    /// only its first entry is removed.
    /// </summary>
    public void RemovePlayList(GameObject go)
    {
        if (playList.Contains(go))
        {
            playList.Remove(go);
        }
    }

    public bool IsDequeEffect()
    {
        if (listStar.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IsPlayList()
    {
        if (playList.Count > 0)
        {
            return true;
        }
        return false;
    }

    private void ClearListStar()
    {
        // The count is read once before the loop because each Dequeue shrinks the queue; null
        // entries, including destroyed objects that Unity compares as null, are dequeued but not
        // counted down.
        for (int i = listStar.Count, n = 0; n < i; n++)
        {
            lock (listStar)
            {
                GameObject go = listStar.Dequeue();
                if (go != null)
                {
                    GameObject.Destroy(go);
                    allObj -= 1;
                }
            }
        }
        listStar.Clear();
    }

    private void ClearPlayList()
    {
        // Reads by index and removes nothing inside the loop, so the indices stay valid; Clear
        // then empties the list after every object has been passed to Destroy.
        for (int i = playList.Count, n = 0; n < i; n++)
        {
            lock (playList)
            {
                GameObject go = playList[n];
                if (go != null)
                {
                    GameObject.Destroy(go);
                    allObj -= 1;
                }
            }
        }
        playList.Clear();
    }

    public void ClearAll()
    {
        ClearListStar();
        ClearPlayList();
        // Forces the count to zero whatever the decrements left, since objects added with
        // AddPlayList were never counted in.
        allObj = 0;
    }

}
