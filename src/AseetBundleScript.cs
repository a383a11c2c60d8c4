/*
 * Keeps a bundle's name and its dependency names so that destroying the object asks
 * AssetBundleManager to unload them together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AseetBundleScript : MonoBehaviour
{

    public string bundleName1 = string.Empty;
    public List<string> dpsName = new List<string>();
    public void Init(string _bundleName, AssetBundle bundle, List<AssetBundle> dpsBundle, String[] dps)
    {
        this.bundleName1 = _bundleName;
        // The count comes from dpsBundle but the names come from dps, so dps needs at least that
        // many entries.
        for (int i = 0; i < dpsBundle.Count; i++)
        {
            this.dpsName.Add(dps[i]);
        }
    }


    void OnDestroy()
    {
        if (this.name != string.Empty)
        {
            AssetBundleManager.Instance.UnLoadAll(bundleName1, dpsName);
        }
    }
}
