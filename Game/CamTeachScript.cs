/*
 * Shows tutorial pages. SetTeachPlane picks one of sixteen image path lists by index and loads its
 * first texture from Resources, and NextTeachPage steps through the rest. After the last page, the
 * panel sends SetGamePass(false) to the main object and deactivates itself. Update counts the time
 * since SetTeachPlane so that early page taps are ignored.
 */
using UnityEngine;

public class CamTeachScript : MonoBehaviour {
	private string[] m_Teach1ImgList = new string[]{"teach/01"};
	private string[] m_Teach2ImgList = new string[]{"teach/02"};
	private string[] m_Teach3ImgList = new string[]{"teach/03"};
	private string[] m_Teach4ImgList = new string[]{"teach/04"};
	private string[] m_Teach5ImgList = new string[]{"teach/05-1", "teach/05-2"};
	private string[] m_Teach6ImgList = new string[]{"teach/06"};
	private string[] m_Teach7ImgList = new string[]{"teach/07", "teach/08"};
	private string[] m_Teach8ImgList = new string[]{"teach/09-1", "teach/09-2", "teach/09-3", "teach/09-4", "teach/09-5", "teach/09-6", "teach/09-7"};
	private string[] m_Teach9ImgList = new string[]{"teach/11", "teach/12"};
	private string[] m_Teach10ImgList = new string[]{"teach/13"};
	private string[] m_Teach11ImgList = new string[]{"teach/14", "teach/15"};
	private string[] m_Teach12ImgList = new string[]{"teach/16"};
	private string[] m_Teach13ImgList = new string[]{"teach/17-1", "teach/17-2"};
	private string[] m_Teach14ImgList = new string[]{"teach/18"};
	private string[] m_Teach15ImgList = new string[]{"teach/19"};
	private string[] m_Teach16ImgList = new string[]{"teach/10-1", "teach/10-2", "teach/10-3", "teach/10-4"};
	private string[] m_TeachImgList;
	private int m_TeachImgIndx;
	/// <summary>
	/// Seconds since SetTeachPlane; NextTeachPage ignores calls while this is under 1.5. It is not
	/// reset on page turns, so only the first 1.5 seconds are guarded.
	/// </summary>
	private float m_Time;
	public UITexture m_TeachImg;
	
	public GameObject m_MainObj;
	
	void Start () {
	
	}
	
	void Update () {
		m_Time += Time.deltaTime;
	}


	private void CloseTeachPlane()
	{
		// DontRequireReceiver means a main object without SetGamePass raises no error.
		if(m_MainObj) m_MainObj.SendMessage("SetGamePass", false, SendMessageOptions.DontRequireReceiver);		
		gameObject.SetActive(false);
	}
	
	public void SetTeachPlane(int iImgIndx)
	{	
		// Unloads assets that are no longer referenced and forces a collection before the next
		// texture loads, freeing the previous lesson's textures.
		ResourceGC();
		
		switch(iImgIndx)
		{
		case 0:
			m_TeachImgList = m_Teach1ImgList;
			break;
		case 1:
			m_TeachImgList = m_Teach2ImgList;
			break;
		case 2:
			m_TeachImgList = m_Teach3ImgList;
			break;
		case 3:
			m_TeachImgList = m_Teach4ImgList;
			break;
		case 4:
			m_TeachImgList = m_Teach5ImgList;
			break;
		case 5:
			m_TeachImgList = m_Teach6ImgList;
			break;
		case 6:
			m_TeachImgList = m_Teach7ImgList;
			break;
		case 7:
			m_TeachImgList = m_Teach8ImgList;
			break;
		case 8:
			m_TeachImgList = m_Teach9ImgList;
			break;
		case 9:
			m_TeachImgList = m_Teach10ImgList;
			break;
		case 10:
			m_TeachImgList = m_Teach11ImgList;
			break;
		case 11:
			m_TeachImgList = m_Teach12ImgList;
			break;
		case 12:
			m_TeachImgList = m_Teach13ImgList;
			break;
		case 13:
			m_TeachImgList = m_Teach14ImgList;
			break;
		case 14:
			m_TeachImgList = m_Teach15ImgList;
			break;
		case 15:
			m_TeachImgList = m_Teach16ImgList;
			break;
		// Any index outside 0 to 15 closes the panel without loading an image.
		default:
			CloseTeachPlane();
			return;
		}
		m_TeachImgIndx = 0;
		m_Time = 0;
		
		if(m_TeachImgList == null)
		{
			CloseTeachPlane();
			return;
		}
		if(m_TeachImg) m_TeachImg.mainTexture = LoadTeachImg(m_TeachImgList[m_TeachImgIndx]);
	}
	
	public void NextTeachPage()
	{
		if(m_Time < 1.5f) return;
		
		m_TeachImgIndx ++;
		// With a two-page list, the first call shows the second page and the second call closes
		// the panel.
		if(m_TeachImgList.Length <= m_TeachImgIndx)
		{
			CloseTeachPlane();
		}
		else
		{
			m_TeachImg.mainTexture = LoadTeachImg(m_TeachImgList[m_TeachImgIndx]);
		}
	}

	private void ResourceGC()
	{
		Resources.UnloadUnusedAssets();
    	System.GC.Collect();
	}
	
	private Texture LoadTeachImg(string ImgName)
	{
		// Resources.Load returns null when the path is missing, and the cast gives null when the
		// asset is not a Texture, leaving the UITexture empty.
		return (Resources.Load(ImgName) as Texture);
	}
}
