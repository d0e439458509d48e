/*
 * Slides _Content by _fMovement to the left or right over half a second. A _fSlideTime of exactly
 * 0.5 means no slide is running, which lets Update return early.
 */
using UnityEngine;

///	<summary>
///	绑定在用于进行对象移动的物件及其子物件上，通过定义移动条件与移动来实现对外接口
///	<summary>
public class TouchControlScript : MonoBehaviour {

	//TouchControl
	private float _fSlideTime = 0.5f;
	private float _fTrans;
	
	public float _fMovement = 1280;
	private SlideDir _Dir;
	private Vector3 _StartPos;
	private Vector3 _EndPos;
	
	public GameObject _Content;

	void Update () {
		if (_fSlideTime == 0.5f) return;
		if (_Content == null) return;
		
		_fSlideTime += Time.deltaTime;
		if (_fSlideTime > 0.5f)
		{
			_fSlideTime = 0.5f;
		}
		// Doubling the time maps 0..0.5 seconds onto a lerp fraction of 0..1.
		_Content.transform.localPosition = Vector3.Lerp(_StartPos,_EndPos,_fSlideTime * 2f);
	}
	
	public void TouchSlide(SlideDir dir)
	{
		if (_fSlideTime != 0.5f)
		{
			// A repeat in the same direction during a slide jumps to the current target and starts
			// a new slide from there.
			if (_Dir == dir)
			{
				_fSlideTime = 0f;
				_Content.transform.localPosition = _EndPos;
				_StartPos = _EndPos;
			}
			else
			{
				_Dir = dir;
				// A reverse swaps the endpoints, so the old start becomes the destination.
				_fSlideTime = 1f - _fSlideTime;
				_EndPos  = _StartPos;
				_StartPos = _Content.transform.localPosition;
				return;
			}
		}
		else
		{
			_fSlideTime = 0f;
			_StartPos = _Content.transform.localPosition;
		}
		_Dir = dir;
		if (_Dir == SlideDir.Left)
        {
            _EndPos = _StartPos + _fMovement * Vector3.left;
        }
        else
        {
            _EndPos = _StartPos + _fMovement * Vector3.right;
        }
	}
}
