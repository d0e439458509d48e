/*
 * Shows a camera-facing billboard that rises and fades in above this object for a fixed time, then
 * hides it. ShowLevelUp or ShowCritical picks the texture, resets the elapsed time and enables the
 * component. Update animates from that elapsed time and calls HideLeveUp, which turns off both the
 * renderer and the component, so Update stops until the next Show call.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class LevelUpScript : UnityEngine.MonoBehaviour
{
	public LevelUpScript()
	{
		this.g_TopHigh = 0.35f;
		this.g_PopSpeed = 0.45f;
		this.g_StayTime = 2;
	}

	public virtual void Awake()
	{
		this.g_meshRenderer = (UnityEngine.MeshRenderer)this.g_Billboard.GetComponent(typeof(UnityEngine.MeshRenderer));
		this.HideLeveUp();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!this.enabled) { return; }
		UnityEngine.Vector3 a = UnityEngine.Camera.mainCamera.transform.position - this.g_Billboard.transform.position;
		this.g_Billboard.transform.rotation = UnityEngine.Quaternion.LookRotation(a);
		UnityEngine.Vector3 b = this.transform.TransformDirection(UnityEngine.Vector3.up);
		this.g_UseTime += UnityEngine.Time.deltaTime;
		if (!(this.g_StayTime > this.g_UseTime))
		{
			this.HideLeveUp();
		}
		else
		{
			float c;
			{
				float d = this.g_PopSpeed * this.g_UseTime;
				// Height is PopSpeed times elapsed time, capped at TopHigh; with the defaults 0.45
				// and 0.35 the cap is reached after about 0.78 s.
				c = ((!(this.g_TopHigh >= d)) ? this.g_TopHigh : d);
			}
			b *= c;
			this.g_Billboard.transform.position = b + this.transform.position;
			UnityEngine.Color e = this.g_meshRenderer.material.color;
			// Alpha rises with elapsed seconds and clamps at 1, so the fade-in takes one second.
			e.a = (!(this.g_UseTime >= 1)) ? this.g_UseTime : 1;
			this.g_meshRenderer.material.color = e;
		}
	}

	public virtual void ShowLevelUp()
	{
		this.g_UseTime = 0;
		this.g_meshRenderer.materials[0].SetTexture("_MainTex", this.g_LvUpImage);
		UnityEngine.Color d = this.g_meshRenderer.material.color;
		d.a = 0;
		this.g_meshRenderer.material.color = d;
		this.g_meshRenderer.enabled = true;
		this.enabled = true;
	}

	public virtual void ShowCritical()
	{
		// Starting at half a second skips part of the animation: alpha begins at 0.5, and height
		// at 0.225 with the default speed.
		this.g_UseTime = 0.5f;
		this.g_meshRenderer.materials[0].SetTexture("_MainTex", this.g_Criticalmage);
		UnityEngine.Color d = this.g_meshRenderer.material.color;
		d.a = 0.5f;
		this.g_meshRenderer.material.color = d;
		this.g_meshRenderer.enabled = true;
		this.enabled = true;
	}

	public virtual void HideLeveUp()
	{
		this.g_meshRenderer.enabled = false;
		this.enabled = false;
	}

	public virtual void Main()
	{
	}

	private UnityEngine.MeshRenderer g_meshRenderer;

	public float g_TopHigh;

	public float g_PopSpeed;

	public float g_StayTime;

	public UnityEngine.Transform g_Billboard;

	public UnityEngine.Texture2D g_LvUpImage;

	public UnityEngine.Texture2D g_Criticalmage;

	private float g_UseTime;
}
