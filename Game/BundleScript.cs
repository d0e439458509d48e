/*
 * Loads asset bundles from the platform's local bundle folder, hands out reference-counted, pooled
 * instances of each bundle's main asset, and unloads bundles left idle too long. The
 * LoadAssetBundle coroutine registers a name in g_AssetBundleTable and, once the load succeeds,
 * also parks the bundle in g_NoUsedAssetBundleTable. GetAssetBundleData takes an idle bundle out
 * of that table and returns a pooled or new instance. FreeAssetBundleData pools the instance again
 * and re-parks the bundle when its count returns to zero. Update ages idle bundles each frame and
 * unloads expired ones, ReleaseAll unloads everything loaded, and OnGUI shows collected load
 * errors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BundleScript : MonoBehaviour
{
    /// <summary>
    /// Seconds an unreferenced bundle stays loaded. Each idle bundle's m_Life starts at this value,
    /// and Update subtracts Time.deltaTime from it every frame.
    /// </summary>
    private float ASSET_BUNDLE_LIFE; //效期
    /// <summary>
    /// Holds every bundle that is loading or loaded, keyed by name. An entry exists while its
    /// download is still running.
    /// </summary>
    private Hashtable g_AssetBundleTable;
	/// <summary>
	/// The loaded bundles that have zero references. Only these are aged and expired by Update.
	/// </summary>
	private Hashtable g_NoUsedAssetBundleTable;
	
	/// <summary>
	/// Scratch list of keys to remove. Update and ReleaseAll fill it and clear it again, because a
	/// Hashtable cannot be changed while its keys are being enumerated.
	/// </summary>
	UnityScript.Lang.Array g_DelAssetBundleKeyList;
	/// <summary>
	/// Messages for missing or unusable bundles. Nothing removes them, so OnGUI keeps drawing every
	/// message ever added.
	/// </summary>
	UnityScript.Lang.Array g_Msg;

    public BundleScript() {
        ASSET_BUNDLE_LIFE = 120;		
        g_AssetBundleTable = new Hashtable();
        g_NoUsedAssetBundleTable = new Hashtable();
        g_DelAssetBundleKeyList = new UnityScript.Lang.Array();
        g_Msg = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Must run as a coroutine, for example through StartCoroutine. A name already in the table,
    /// whether loaded or still downloading, ends the call at once, so a second caller does not wait
    /// for the first download.
    /// </summary>
    public virtual IEnumerator LoadAssetBundle( string assetBundleName ){
        if (g_AssetBundleTable.ContainsKey( assetBundleName)) {
            yield break;
        }

        cAssetBundlePack assetBundle = new cAssetBundlePack(assetBundleName);		
		// Registering before the download starts keeps the duplicate check above working during
		// the download. Until the download completes, GetAssetBundlePack and GetAssetBundleData
		// see m_Download as not done and return null.
		g_AssetBundleTable.Add(assetBundleName, assetBundle);
		
		//load
		if( Application.platform == RuntimePlatform.Android) {
			// Each platform branch adds its own file suffix. For a name of hud, the Android
			// request points inside the application package at assets/hud.android.unity3d.
			assetBundle.m_Download=new WWW( "jar:file://" + Application.dataPath + "!/assets/"+ assetBundleName + ".android.unity3d");
		} else if( Application.platform == RuntimePlatform.IPhonePlayer  ||  Application.platform == RuntimePlatform.OSXPlayer ) {
			assetBundle.m_Download=new WWW( "file://" + Application.dataPath + "/Raw/"+ assetBundleName + ".ios.unity3d");
		} else {
			// Any platform not matched above, including the editor, reads from an AssetBundle
			// folder one level above dataPath, using the .pc.unity3d suffix.
			assetBundle.m_Download=new WWW( "file://" + Application.dataPath + "/../AssetBundle/"+ assetBundleName + ".pc.unity3d");
		}		
		
		yield return assetBundle.m_Download;
		
		assetBundle.m_AssetBundle = assetBundle.m_Download.assetBundle;
		
		// A failed load removes the name again, so a later LoadAssetBundle call with the same name
		// starts over.
		if( assetBundle.m_AssetBundle == null) {
			Debug.Log("assetBundle.m_AssetBundle = null ");		
			g_Msg.Add("file = " + assetBundleName + "isn't exist");
			g_AssetBundleTable.Remove(assetBundleName);				
			yield break;
		}		
		
		// A freshly loaded bundle has no references yet. It starts idle with the full lifetime and
		// is unloaded after about 120 seconds unless GetAssetBundleData claims it first.
		assetBundle.m_Life = ASSET_BUNDLE_LIFE;
		g_NoUsedAssetBundleTable.Add(assetBundle.m_Name, assetBundle);
	}

    /// <summary>
    /// Frees one bundle by name but does not touch g_NoUsedAssetBundleTable, so callers remove the
    /// name from that table first. A bundle whose download is not done is left as it is and stays
    /// registered.
    /// </summary>
    private void UnLoadAssetBundle( string assetBundle) {
        if (!(g_AssetBundleTable.ContainsKey( assetBundle))) {
            return;
        }
		object packObj = g_AssetBundleTable[assetBundle];
		if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
        cAssetBundlePack resAssetBundle = (cAssetBundlePack) packObj;

        if (resAssetBundle.m_Download.isDone) {
            // Only pooled, returned instances are destroyed. Copies still handed out are not in
            // m_Pool, so they stay alive in the scene.
            for (int i = 0; i < resAssetBundle.m_Pool.length; i++) {
				object dataObj = resAssetBundle.m_Pool[i];
				if(! (dataObj is cAssetBundleData) ) dataObj = (cAssetBundleData)Boo.Lang.Runtime.RuntimeServices.Coerce(dataObj, typeof(cAssetBundleData));
                cAssetBundleData data = (cAssetBundleData) dataObj;
                if (data.m_Instanced != null) {
                    UnityEngine.Object.Destroy(data.m_Instanced);
                    data.m_Instanced = null;
                } 
            }
            resAssetBundle.m_Pool.Clear();
            resAssetBundle.m_Pool = null;
            resAssetBundle.m_Download.Dispose();
            resAssetBundle.m_Download = null;
            // Unload(false) releases the bundle itself but keeps objects already loaded from it,
            // so live instances keep working.
            resAssetBundle.m_AssetBundle.Unload(false);
            resAssetBundle.m_AssetBundle = null;

            resAssetBundle.m_Name = null;
            resAssetBundle = null;
            g_AssetBundleTable.Remove(assetBundle);
            Debug.Log("free data = " + assetBundle);
        }
    }

    /// <summary>
    /// Returns null for unknown names and for bundles still downloading. A failed load has already
    /// removed its name, so it also gives null.
    /// </summary>
    public virtual cAssetBundlePack GetAssetBundlePack( string assetBundleName) {
        if (!(g_AssetBundleTable.ContainsKey( assetBundleName ))) {
            return null;
        }
		
		object packObj = g_AssetBundleTable[assetBundleName];
		if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
        cAssetBundlePack resAssetBundle = (cAssetBundlePack) packObj;
        if (!resAssetBundle.m_Download.isDone) {			
            return null;
        }
        return resAssetBundle;
    }

    public virtual cAssetBundleData GetAssetBundleData( string assetBundleName) {
        if (!(g_AssetBundleTable.ContainsKey( assetBundleName))) {
            return null;
        }
		
		object packObj = g_AssetBundleTable[assetBundleName];
		if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
        cAssetBundlePack resAssetBundle = (cAssetBundlePack) packObj;
        if (!resAssetBundle.m_Download.isDone) {
            return null;            
        }

        // The two checks below each add a message to g_Msg: the file name with 1 or 2 appended,
        // which tells which check failed.
        if (!resAssetBundle.m_AssetBundle) {
			g_Msg.Add("file = " + assetBundleName + "1");			
            return null;
        }

        if (!resAssetBundle.m_AssetBundle.mainAsset) {
			g_Msg.Add("file = " + assetBundleName + "2");						
            return null;
        }

        // First use of an idle bundle takes it out of the expiry countdown and restores its full
        // lifetime. When it later becomes idle again, it counts down from 120 rather than from
        // where it stopped.
        if ((resAssetBundle.m_Reference == 0) && (g_NoUsedAssetBundleTable.ContainsKey(assetBundleName))) {
            g_NoUsedAssetBundleTable.Remove(assetBundleName);
            resAssetBundle.m_Life = ASSET_BUNDLE_LIFE;
        }

        // Each successful call adds one reference. It needs one matching FreeAssetBundleData call
        // before the bundle can become idle again.
        resAssetBundle.m_Reference +=1;

		cAssetBundleData data;
        // Shift takes the oldest returned instance first, and that instance comes back exactly as
        // it was left. Otherwise a new copy of mainAsset is made, and the GameObject cast throws
        // if mainAsset is some other type.
        if (resAssetBundle.m_Pool.length > 0) {
			object dataObj = resAssetBundle.m_Pool.Shift();
			if(! (dataObj is cAssetBundleData) ) dataObj = (cAssetBundleData)Boo.Lang.Runtime.RuntimeServices.Coerce(dataObj, typeof(cAssetBundleData));
            data = (cAssetBundleData) dataObj;
        } else {
            data = new cAssetBundleData(assetBundleName);
            data.m_Instanced = (GameObject)UnityEngine.Object.Instantiate(resAssetBundle.m_AssetBundle.mainAsset);
        }        		
        return data;
    }

    /// <summary>
    /// Returns an instance to its bundle's pool. Null input is ignored, and so is an instance whose
    /// bundle is no longer registered, as after ReleaseAll; that GameObject stays alive and is not
    /// pooled.
    /// </summary>
    public virtual void FreeAssetBundleData( cAssetBundleData resAssetBundle) {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(resAssetBundle, null)) {
            return;
        }
        if (!(g_AssetBundleTable.ContainsKey(resAssetBundle.m_Name))) {
            return;
        }
		
		object packObj = g_AssetBundleTable[resAssetBundle.m_Name];
		if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
        cAssetBundlePack assetBundle = (cAssetBundlePack) packObj;
        assetBundle.m_Pool.Add(resAssetBundle);
        // Example: with m_Reference at 1, freeing brings it to 0 and the bundle goes back into the
        // idle table. GetAssetBundleData reset its lifetime to 120, so it expires about 120
        // seconds later unless claimed again.
        assetBundle.m_Reference -= 1;
        if ((assetBundle.m_Reference == 0) && !(g_NoUsedAssetBundleTable.ContainsKey(assetBundle.m_Name))) {
            g_NoUsedAssetBundleTable.Add(assetBundle.m_Name, assetBundle);
        }
    }

    public virtual void Update() {
        BundleScript assetBundleMgr = this;
		cAssetBundlePack resAssetBundle = null;
        bool bDel = false;		
		
		// This loop only marks bundles. A bundle whose remaining life is at most this frame's
		// deltaTime expires now instead of going to zero or below; for example, 0.01 left on a
		// 0.0167-second frame.
		foreach (string  key in g_NoUsedAssetBundleTable.Keys) {
			object packObj = g_NoUsedAssetBundleTable[key];
			
			if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
			resAssetBundle = (cAssetBundlePack) packObj;
			
            if (resAssetBundle.m_Life <= Time.deltaTime) {
                g_DelAssetBundleKeyList.Add(key);
				bDel = true;
			} else {
                resAssetBundle.m_Life -= Time.deltaTime;
            }
        }

		// Removal happens in a second pass over the scratch list, because removing from
		// g_NoUsedAssetBundleTable inside the first loop would break its enumeration.
		foreach (string  key in g_DelAssetBundleKeyList) {
			object packObj = g_NoUsedAssetBundleTable[key];
			if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
			resAssetBundle = (cAssetBundlePack) packObj;
			g_NoUsedAssetBundleTable.Remove(key);
			assetBundleMgr.UnLoadAssetBundle(resAssetBundle.m_Name);
		}
		g_DelAssetBundleKeyList.Clear();

		// release no more used asset bundle
		if(bDel == true) {
			// Runs only on frames where at least one bundle expired, because it scans all loaded
			// assets.
			Resources.UnloadUnusedAssets();
		}
    }
	
	/// <summary>
	/// Unloads idle bundles first, then every other registered bundle, including ones still
	/// referenced. Their pooled instances are destroyed, but handed-out ones stay alive.
	/// UnLoadAssetBundle skips bundles still downloading, so those stay registered.
	/// </summary>
	public virtual void ReleaseAll() {
        BundleScript assetBundleMgr = this;
		cAssetBundlePack resAssetBundle = null;
		
		foreach (string  key in g_NoUsedAssetBundleTable.Keys) {
			object packObj = g_NoUsedAssetBundleTable[key];
			if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
			resAssetBundle = (cAssetBundlePack) packObj;
			if(resAssetBundle != null) {
                g_DelAssetBundleKeyList.Add(key);
			}
        }
		foreach (string  key in g_DelAssetBundleKeyList) {
			object packObj = g_NoUsedAssetBundleTable[key];
			if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
			resAssetBundle = (cAssetBundlePack) packObj;
			g_NoUsedAssetBundleTable.Remove(key);
			assetBundleMgr.UnLoadAssetBundle(resAssetBundle.m_Name);
		}
		g_DelAssetBundleKeyList.Clear();

		
		
		// The idle table is empty by now, so this pass covers only bundles that are referenced or
		// still downloading.
		foreach (string  key in g_AssetBundleTable.Keys) {
			object packObj = g_AssetBundleTable[key];
			if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
			resAssetBundle = (cAssetBundlePack) packObj;
			if(resAssetBundle != null){
                g_DelAssetBundleKeyList.Add(key);
			}
        }
		foreach (string  key in g_DelAssetBundleKeyList) {
			object packObj = g_AssetBundleTable[key];
			if(! (packObj is cAssetBundlePack) ) packObj = (cAssetBundlePack)Boo.Lang.Runtime.RuntimeServices.Coerce(packObj, typeof(cAssetBundlePack));
			resAssetBundle = (cAssetBundlePack) packObj;
			assetBundleMgr.UnLoadAssetBundle(resAssetBundle.m_Name);
		}
		g_DelAssetBundleKeyList.Clear();
		
		Resources.UnloadUnusedAssets();		
	}

		//debug_do
	public virtual void OnGUI() {
		// Draws every collected message on each GUI pass, so load errors stay on screen for the
		// rest of this component's life.
		foreach (string  msg in g_Msg) {
			GUILayout.Label(msg);
		}
	}
}
