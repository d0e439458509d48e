/*
 * Pages through a manual: txtPage holds the pages, and IdxPage is the 1-based current page.
 * showPage activates only the current page and shows the arrow buttons that suit its position.
 * Left and Right step the index; Back hides the manual and rebuilds the main menu through
 * CamMainUIScript.OpenCamera.
 */
using UnityEngine;

public class CamManualScript : MonoBehaviour {
	
	public GameObject[] txtPage;
	public GameObject PageGO;
	public GameObject MainUICam;
	
	public GameObject BtnRight;
	public GameObject BtnLeft;
	
	private int IdxPage;
	private int maxPage;
	private int i;
	//----------------------------------------------------------
	public void showPage()
	{
		// Activates entry IdxPage-1 and deactivates every other page.
		for(i=0;i<maxPage;i++)
		{
			if(i == IdxPage-1)
			{
				txtPage[IdxPage-1].SetActive(true);
			}
			else
			{
				txtPage[i].SetActive(false);
			}
		}
		
		// The first page hides the left arrow and the last page hides the right one; e.g. with 3
		// pages and IdxPage 3, only the left arrow shows.
		if(IdxPage <= 1)
		{
			//-----------------------------------------
			//	重新調整操作教學 Page
			//-----------------------------------------			
			IdxPage = 1;
			BtnLeft.SetActive(false);
			BtnRight.SetActive(true);
		}
		else if(IdxPage >= maxPage)
		{
			//-----------------------------------------
			//	重新調整操作教學 Page
			//-----------------------------------------					
			IdxPage = maxPage;
			BtnRight.SetActive(false);
			BtnLeft.SetActive(true);			
		}
		else
		{
			BtnRight.SetActive(true);
			BtnLeft.SetActive(true);
		}
	}
	
	//----------------------------------------------------------
	public void showSwitch(bool show)
	{
		gameObject.SetActive(show);	
	}
	
	//----------------------------------------------------------
	public void BtnSelect(string btnName)
	{
		switch ( btnName ){
		case "BtnLeft" : IdxPage--; showPage(); break;
		
		case "BtnRight" : IdxPage++; showPage(); break;
		
		case "BtnBack" :
		{
			showSwitch(false);
			MainUICam.GetComponent<CamMainUIScript>().OpenCamera();			
			break;
		}
		
		case "BtnManual" : showSwitch(true); break;
		}
	}
	
	//----------------------------------------------------------
	void  Start (){
		// The page count comes from the array, and the manual opens on page 1.
		maxPage = txtPage.Length;
		IdxPage = 1;
		showPage();
	}
	
	//----------------------------------------------------------
	void Update (){
	}
}
