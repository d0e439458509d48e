/*
 * Builds a diagonal row of scrolling background tiles, each carrying logos. Start works out speeds
 * and start points and then calls DrawBackLogo once. That method creates the first tile from the
 * prefab under the child "AllBackLogoGO", adds logos to it and clones it BackSize - 1 times.
 * Update then moves every tile right and down, and sends a tile back to the first slot once it
 * passes the end. Layout uses local units, while movement compares world positions scaled by
 * 1/400.
 */
using UnityEngine;

public class StoreBGScript : MonoBehaviour {

	//参数设定
	public int LogoLen;//Logo长
	public int LogoWid;//Logo宽
	public int BackLen;//背景长
	public int BackWid;//背景宽
	public int SpacLen;//两张背景间距x
	public int SpacWid; //两张背景间距y（要求 x：y 与背景的长宽比相同， y＝x/(BackLen/BackWid)）
	
	public int StartX; //第一张图的x坐标（用这个参数来调整图片在屏幕中显示的位置）
	public int StartY; //第一张图的y坐标
	public int StartZ;//z坐标 （要求程序运行过程中，Logo 的z坐标小于背景以免不能显示）
	
	public int BackSize;//显示背景的数量，最少为1张，而且如果屏幕比较大，显示很多张的效果会比较好。
	public int LogoSize;//一张背景上显示Logo的数量，如果只要显示一个 把这个参数设置为 0
	
	//预设物件
	public GameObject PrefLogoGO;
	public GameObject PrefBackGO;
	
	/////////外部代码定义
	private GameObject[] AllBackGO;
	///////////	
	
	///以下变量为系统辅助参数
	private GameObject LogoGO;//Logo
	private GameObject BackGO;//初始背景物件
	private float PosY;
	
	private float  StartPosX;//初始化参数时，赋值，
	private float  StartPosY;//初始化参数时，赋值，
	private float MoveSpeedX;//横向速度，为与手机操作结合，每页的值不同
	private float MoveSpeedY;//纵向速度，在背景长宽比一定的时候，y=x*wid/len
	private float BackLenMax;//背景移动极限
	
	private	int i;//不用接口
	private int j;
	
	private int LogoX; //初始化参数时，赋值，
	private int LogoY; //初始化参数时，赋值，
	private int BackX;//一页的函数中不改变 后再调整
	private int BackY;//一页的函数中不改变，后再调整
	
	private string mainGOName;
	
	//for
	GameObject tmpLogoGO;
	GameObject tmpBackGO;
	
	void Start () {
		i=1;
		j=0;
		BackX=0;
		BackY=0;
		LogoX=0;
		LogoY=0;
		PosY = 0.0f;
		MoveSpeedX=0.2f;
		// Keeps the vertical speed in the tile aspect ratio. With BackLen 400 and BackWid 200, the
		// speed is 0.2 / 2 = 0.1.
		MoveSpeedY=MoveSpeedX/((float)BackLen/(float)BackWid);
		// The start point in world units, where wrapped tiles are placed again.
		StartPosX = (float)(StartX/400.0f);
		StartPosY = (float)(StartY/400.0f);
		DrawBackLogo();
	}
	
	void Update () {
		foreach(GameObject BackGoTmp in AllBackGO) 
		{
			BackGoTmp.transform.position = new Vector3(BackGoTmp.transform.position.x + Time.deltaTime*MoveSpeedX, BackGoTmp.transform.position.y - Time.deltaTime*MoveSpeedY ,BackGoTmp.transform.position.z);
			// Once a tile passes BackLenMax / 400, it moves back to the first slot, shifted
			// vertically by the page offset PosY.
			if(BackGoTmp.transform.position.x >= (float)BackLenMax/400.0f)
			{
				BackGoTmp.transform.position = new Vector3(StartPosX,StartPosY+PosY,BackGoTmp.transform.position.z);
			}
		}
	}

	private void DrawBackLogo()
	{
		// Guards against building the tiles a second time.
		if(AllBackGO != null)
		{
			return;
		}
		AllBackGO = new GameObject[BackSize];
		
		BackGO = CreateGameObject("BackLogoGO","AllBackLogoGO",PrefBackGO);
		BackGO.transform.localScale = new Vector3(1,1,1);
		BackGO.transform.localPosition = new Vector3(StartX,StartY,StartZ);
		
		AllBackGO[0] = BackGO;
		
		// Logos go onto the first tile before cloning, so every clone carries them. With LogoLen
		// 100 and SpacLen 50, the logo x positions are 0, 150, 300.
		while(j < LogoSize)
		{
			tmpLogoGO = CreateGameObject("RunPGLogoGO_"+j,"AllBackLogoGO/BackLogoGO",PrefLogoGO);
			tmpLogoGO.transform.localScale = new Vector3(LogoLen,LogoWid,2);
			if(j>0)
			{
				LogoX += LogoLen + SpacLen;
			}
			tmpLogoGO.transform.localPosition = new Vector3(LogoX,LogoY,StartZ);
			j++;
		}
		
		// i starts at 1, because slot 0 is the first tile. Copy i is placed at StartX + SpacLen ×
		// i and StartY − SpacWid × i.
		while(i<BackSize)
		{
			tmpBackGO = Instantiate(BackGO) as GameObject;
			tmpBackGO.name = "BackLogoGO"+i;
			tmpBackGO.transform.parent = transform.FindChild("AllBackLogoGO").transform;
			
			tmpBackGO.transform.localScale = new Vector3(1,1,1);
			BackX = StartX + SpacLen*i;
			BackY = StartY - SpacWid*i;
			tmpBackGO.transform.localPosition = new Vector3(BackX,BackY,StartZ);
			AllBackGO[i] = tmpBackGO;
			
			i++;
		}
		// After the loop i equals BackSize, so the limit sits one spacing step past the last tile.
		BackLenMax = (float)StartX+(float)(SpacLen*i);
	}

    /// <summary>
    /// y uses the same units as StartY and is scaled by 1/400 to match world positions.
    /// </summary>
    public void ChangePage(float y)
    {
		PosY = y/400.0f;
	}
		
	//物件创造函数
	private GameObject CreateGameObject(string objName,string fatherName,GameObject go)
    {
		// Returns null for empty names. FindChild requires the parent path to exist under this
		// object.
		if (objName.Length<1||fatherName.Length<1)
		{
			return null;
		}
		GameObject newGo = Instantiate(go) as GameObject;
		newGo.name = objName;
		newGo.transform.parent = transform.FindChild(fatherName).transform;
		return newGo;
	}
}
