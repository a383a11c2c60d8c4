/*
 * Keeps named pools of effect GameObjects in a SingletonDictionary and hands out instances by pool
 * name. PlayCachePool takes an idle object from the pool, or clones one when none is idle and
 * IsPlayList is true. It then activates the object and records it as playing. A positive endTime
 * starts a timer that deactivates the object and moves it back to idle. The RemovePlayList
 * overloads do that return by hand, and ClearAllCachePool empties each pool and then the
 * dictionary.
 */
using System;
using UnityEngine;

public class CachePoolManager
{
	SingletonDictionary<CachePool> cacheMgr = new SingletonDictionary<CachePool>();

	public CachePoolManager ()
	{
	}

	public SingletonDictionary<CachePool> GetCacheMgr(){
		return cacheMgr;
	}

	//添加对象池
	public void AddCacheCachePool(String name,GameObject go){
		// The first object becomes the pool's first idle entry.
		CachePool c = new CachePool();
		c.SetName(name);
		c.AddListStar(go);
		this.cacheMgr.AddTemp(name,c);
	}

	//移除对象池
	public void RemoveCacheCachePool(String name){
		this.cacheMgr.RemoveTemp(name);
	}

	/// <summary>
	/// 播放对象池特效
	/// </summary>
	/// <param name="name">特效池名</param>
	/// <param name="endTime">特效持续时间</param>
	/// <param name="key">回收特效使用的key值</param>
	public GameObject PlayCachePool(String name, float endTime,String key=null)
	{	
		CachePool cachePool = this.cacheMgr.GetT(name.ToString());
		if (cachePool != null) {
			//队列有可用特效
			if(cachePool.IsDequeEffect()){
				GameObject go = cachePool.DequeListStar();
				// The object's name becomes key, which is null when the caller passes none.
				go.name = key;
				go.SetActive(true);
				cachePool.AddPlayList(go);
				if(endTime>0){
					// The callback destroys every SetInterval on the object and its children, so a
					// reused object does not pile up timers across plays.
					go.AddComponent<SetInterval> ().StartFun (endTime,()=> {
						foreach(SetInterval si in go.GetComponentsInChildren<SetInterval>())
						{
							UnityEngine.GameObject.Destroy(si);
						}
						go.SetActive (false);
						cachePool.AddListStar (go);
						cachePool.RemovePlayList(go);
					});	
				}
				return go;
			}
			//队列没有可用特效并且允许实例化新的特效
			else if(cachePool.IsPlayList()){
				// The clone is copied from whatever GetPlayListGameObject returns.
				GameObject go = (GameObject) GameObject.Instantiate(cachePool.GetPlayListGameObject());
				go.name = key;
				go.SetActive(true);
				cachePool.AddPlayList(go);
				if(endTime>0){
					go.AddComponent<SetInterval> ().StartFun (endTime,()=> {
						foreach(SetInterval si in go.GetComponentsInChildren<SetInterval>())
						{
							UnityEngine.GameObject.Destroy(si);
						}
						go.SetActive (false);
						cachePool.AddListStar (go);
						cachePool.RemovePlayList(go);
					});	
				}
				return go;
			}return null;
		}
		return null;
	}
	/// <summary>
	/// 移除播放列表
	/// </summary>
	public void RemovePlayList(GameObject go,String name){
		CachePool cachePool = this.cacheMgr.GetT (name.ToString ());
		if (cachePool != null) {
			go.SetActive (false);
			cachePool.AddListStar(go);
			cachePool.RemovePlayList(go);
		}
	}

	/// <summary>
	/// 移除播放列表
	/// </summary>
	public void RemovePlayList(String name){
		CachePool cachePool = this.cacheMgr.GetT (name.ToString ());
		if (cachePool != null) {
			// Only the one object that GetPlayListGameObject returns goes back to idle.
			GameObject effect = cachePool.GetPlayListGameObject();
			if(effect!=null){
				effect.SetActive (false);
				cachePool.AddListStar(effect);
				cachePool.RemovePlayList(effect);
			}else{
				Debuger.Log("没有找到正在播放的"+name);
			}
		}
	}

	public void ClearAllCachePool(){
		foreach(CachePool cachePool in this.cacheMgr.GetTemp().Values){
			cachePool.ClearAll();
		}
		// Each pool is cleared before the dictionary drops it.
		this.cacheMgr.Clear ();
	}

}
