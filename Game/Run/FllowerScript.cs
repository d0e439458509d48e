/*
 * Keeps a timed chain of follower models trailing the player avatar. AddFllower loads a model,
 * sends story and event messages to the GUI script and queues the follower with five seconds of
 * life. Update ages each entry, destroys the expired ones and places each survivor one step behind
 * the one ahead of it. Start must run first, because AddFllower reads the main script that Start
 * caches.
 */
using System;
using UnityEngine;

[Serializable]
public class FllowerScript : MonoBehaviour
{
	/// <summary>
	/// Holds cFllowerData entries in follow order; the entry at index 0 trails the player directly.
	/// </summary>
	private UnityScript.Lang.Array g_FllowerList;
	private Transform g_playerObj;
	public GameObject g_GuiScreenObj;
	/// <summary>
	/// The player's position from the previous Update, used as the first anchor of the chain.
	/// </summary>
	private Vector3 g_LastPosition;

	private RunPGMainScript g_MainScript;
	private ResourceScript g_ResourceScript;
	private runGUI g_GuiScript;

	public FllowerScript()
	{
		this.g_FllowerList = new UnityScript.Lang.Array();
		this.g_LastPosition = new Vector3(0f, 0f, 0f);
	}

	public virtual void Start()
	{
		var avatorObj = GameObject.Find("AvatorManager");
		if (avatorObj)
		{
			var avatorScript = avatorObj.GetComponent("AvatorScript") as AvatorScript;
			this.g_playerObj = avatorScript.GetAvatorDoll();
		}

		this.g_GuiScreenObj = GameObject.Find("GUI");
		this.g_MainScript = Camera.mainCamera.GetComponent("RunPGMainScript") as RunPGMainScript;
		this.g_GuiScript = this.g_MainScript.GetGuiScript();
		this.g_ResourceScript = this.g_MainScript.GetResourceScript();
	}

	public virtual void Update()
	{
		if (this.g_playerObj == null)
			return;
		// A removal neither advances i nor skips an entry: len shrinks, so the entry that shifts
		// into slot i is handled next.
		var i = 0;
		var len = this.g_FllowerList.length;
		//跟隨管理	

		var ofs = this.g_playerObj.TransformDirection(Vector3.forward) * 9f;
		var lp = this.g_LastPosition;
		var tmp = new Vector3(0f, 0f, 0f);

		while (i < len)
		{
			var fData = this.g_FllowerList[i] as cFllowerData;
			if (fData == null)
			{
				this.g_FllowerList.RemoveAt(i);
				len -= 1;
				continue;
			}
			fData.m_FllowerLife -= Time.deltaTime;
			if (fData.m_FllowerLife <= 0)
			{
				//從表列移除
				this.g_FllowerList.RemoveAt(i);

				//移除圖片
				fData.m_SkinMeshRenderer = null;
				if (fData.m_FllowerObj)
					Destroy(fData.m_FllowerObj);
				fData.m_FllowerObj = null;
				len -= 1;
				continue;
			}
			
			// Entries without an object stay queued and keep aging until their life runs out.
			if (fData.m_FllowerObj == null)
			{
				i++;
				continue;
			}
	
			if (fData.m_FllowerObj.transform == null)
			{
				i++;
				continue;
			}

			// Each follower moves to its predecessor's old position minus 9 units along the
			// player's facing, and its own old position becomes the next anchor. For example, a
			// player last at (0,0,0) facing +z puts the first follower at (0,0,-9).
			tmp = fData.m_FllowerObj.transform.position;
			fData.m_FllowerObj.transform.position = lp - ofs;
			lp = tmp;
			fData.m_FllowerObj.transform.rotation = this.g_playerObj.rotation;
			i++;
		}

		this.g_LastPosition = this.g_playerObj.position;
	}

	public virtual void AddFllower(float fllowerType)
	{
		if (this.g_ResourceScript == null)
			this.g_ResourceScript = this.g_MainScript.GetResourceScript();

		if (this.g_GuiScript == null)
			this.g_GuiScript = this.g_MainScript.GetGuiScript();

		if (!this.g_ResourceScript || !this.g_GuiScript)
			return;

		var fllower = new cFllowerData();
		string resName = null;
		
		// Only types 1, 2 and 3 are accepted; any other value returns before anything is loaded or
		// queued.
		if (fllowerType == 1f)
		{
			resName = "mob/mob-all-event-mouse-01";
			g_GuiScript.AddStoryGID((int)fllowerType);
			g_GuiScript.AdjustEvent("遇見白雪鼠公主。");
		}
		else if (fllowerType == 2f)
		{
			resName = "mob/mob-all-event-mouse-02";
			g_GuiScript.AddStoryGID((int)fllowerType);
			g_GuiScript.AdjustEvent("遇見灰袍鼠道夫。");
		}
		else if (fllowerType == 3f)
		{
			resName = "mob/mob-all-event-mouse-03";
			g_GuiScript.AddStoryGID((int)fllowerType);
			g_GuiScript.AdjustEvent("遇見鐵匠鼠德格。");
		}
		else
		{
			return;
		}

		fllower.m_FllowerObj = this.g_ResourceScript.LoadResourceAsGameObject(resName);
		fllower.m_FllowerLife = 5f;
		fllower.m_SkinMeshRenderer = fllower.m_FllowerObj.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		
		if (this.g_GuiScreenObj)
			this.g_GuiScreenObj.SendMessage("ShowEvent",(int)fllowerType,SendMessageOptions.DontRequireReceiver);

		this.g_FllowerList.Add(fllower);
	}
}
