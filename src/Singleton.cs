/*
 * Three reuse helpers. Singleton<T> lazily creates one shared instance of a plain class.
 * SingletonDictionary<T> is a string-keyed store that refuses duplicate adds and logs a failed add
 * or remove through Debuger.Log. SingletonComponent<T> finds a MonoBehaviour of type T in the
 * scene, or creates one on a new GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 普通类的单例模式
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class Singleton<T> where T : Singleton<T>, new()
{
    /// <summary>
    /// A static field of a generic class exists once per closed type, so each T has its own
    /// instance.
    /// </summary>
    private static T m_instance;
	
    protected Singleton() {
    }
	
    public static T GetInstance()
	{
        // The instance is created on the first call through T's parameterless constructor and
        // reused on every later call.
        if (m_instance==null) {
            m_instance=new T();
            return m_instance;
        }else{
            return m_instance;
        }
	}

    /// <summary>
    /// The lifecycle hooks return 0 by default and are meant to be overridden; nothing here calls
    /// them.
    /// </summary>
    public virtual int Init()
    {
        return 0;
    }

    public virtual int Start()
    {
        return 0;
    }

    public virtual int Update()
    {
        return 0;
    }

    public virtual int Stop()
    {
        return 0;
    }
}
/// <summary>
/// 字典的单例模式
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingletonDictionary<T> where T : new()
{
    Dictionary<string, T> temp = new Dictionary<string, T>();
    public Dictionary<string, T> GetTemp()
    {
        return temp;
    }
    /// <summary>
    /// A missing key returns default(T), null for reference types, so a miss looks the same as a
    /// stored default value.
    /// </summary>
    public T GetT(string key)
    {
        if (temp.ContainsKey(key))
        {
            return temp[key];
        }
        return default(T);
    }
    /// <summary>
    /// 添加字典
    /// </summary>
    /// <param name="key">键</param>
    /// <param name="t">字典类</param>
    public void AddTemp(string key, T t)
    {
        // A duplicate key keeps the value already stored and only logs the failed add.
        if (!temp.ContainsKey(key))
        {
            temp.Add(key, t);
        }
        else
        {
            Debuger.Log("添加失败 key:" + key);
        }
    }


    public void RemoveTemp(string key)
    {
        if (temp.ContainsKey(key))
        {
            temp.Remove(key);
        }
        else
        {
            Debuger.Log("删除失败 key:" + key);
        }
    }

    public void Clear()
    {
        temp.Clear();
    }
}

/// <summary>
/// mono类的单例模式
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Unity's == treats a destroyed component as null, so after the cached instance is destroyed,
    /// GetInstance searches the scene or creates a new one.
    /// </summary>
    private static T m_instance;

    public static T GetInstance()
    {
        if (m_instance == null)
        {
            // file://查找静态实例      
            m_instance = FindObjectOfType(typeof(T)) as T;

            // file://没找到就创建      
            if (m_instance == null)
            {
                string ObjectName = typeof(T).ToString() + "(Singleton)";
                GameObject gameobj = new GameObject(ObjectName);
                // Only an instance created here is marked DontDestroyOnLoad; one found in the
                // scene is unloaded with its scene.
                m_instance = gameobj.AddComponent<T>();
                // file://要保证在跳转新场景时不会被卸载掉     
                DontDestroyOnLoad(m_instance);
            }
        }

        // file://存在则直接返回
        return m_instance;
    } 
}
