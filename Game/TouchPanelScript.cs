using UnityEngine;

///<summary>
/// 绑定在操作区域物件上，与定义滑动方向的脚本通过 OnClick 方法与 TouchSlide函数
/// 将对外接口连接起来,类似于对象间的接口
///<summary>
public class TouchPanelScript : MonoBehaviour {

	/// <summary>
	/// Each panel forwards its fixed direction to the shared controller when clicked.
	/// </summary>
	public SlideDir _Dir;
	public TouchControlScript _controler;
	
	void OnClick()
	{
		if (_controler)
		{
			_controler.TouchSlide(_Dir);
		}
	}
	
}
