/*
 * Two plain data holders. cAssetBundlePack tracks one bundle's download, loaded bundle, reference
 * count, idle lifetime and pool of reusable instances. cAssetBundleData pairs one instantiated
 * GameObject with its bundle's name.
 */
using UnityEngine;

[System.Serializable]
public class cAssetBundlePack
{
	public WWW		m_Download;
	public AssetBundle	m_AssetBundle;
	public string	m_Name;
	public int		m_Reference;
	public float	m_Life;	
	public UnityScript.Lang.Array		m_Pool;

	
	public  cAssetBundlePack ( string assetName ) {
        m_Download = null;
        m_AssetBundle = null;

        m_Name = assetName;
        m_Reference = 0;
		m_Life = 0;		
        m_Pool = new UnityScript.Lang.Array();
	}
}

[System.Serializable]
public class cAssetBundleData
{
    public GameObject	m_Instanced;   //instance
    public string	m_Name;	

	public  cAssetBundleData ( string assetName ) {
        m_Instanced = null;
        m_Name = assetName;		
	}
}
