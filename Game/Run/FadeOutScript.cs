/*
 * Drives full-screen overlays drawn on two planes. The fade plane shows either the loading image
 * or a camera mask that fades out during its last half second. The effect plane shows radial lines
 * for the last-chance countdown, a short boom flash after a hit, or static lines during a
 * speed-up. g_FadeOutMode picks which effect animation Update runs (1 last chance, 2 boom, 0
 * none), while the camera mask timer runs on its own every frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FadeOutScript : MonoBehaviour
{
    public Transform 					g_FadeOutPlane;
    public Transform					g_EffectPlane;
    public float						g_FadeOutTime = 2.5f;
    /// <summary>
    /// Shared timer for both effect animations; the Show calls reset it.
    /// </summary>
    public float						g_FadeOutStay;
    /// <summary>
    /// Seconds left on the camera mask; 0 means no mask is running.
    /// </summary>
    public float						g_CamerMaskTime;
    public Texture2D					g_LoadingImage;
    public Texture2D					g_RadialLineImage;
    public Texture2D					g_BoomImage;
    public Texture2D					g_CameraMask;
    private float						g_LastChanceDistance = 0.0f;
    public GameObject[]					g_LastChanceList;
    public GameObject[]					g_RulerList;
    public Transform[]					g_IconPos;

    private MeshRenderer				g_meshRenderer;
    private MeshRenderer				g_EffectRenderer;
    private RunPGMainScript				g_MainScript;
    private int							g_FadeOutMode;
    /******************************************/
    public void Awake ()
    {
        // Renderers are cached before HideFadeUI, which disables them, so both planes start
        // hidden.
        g_meshRenderer 	  = (MeshRenderer)g_FadeOutPlane.GetComponent(typeof(MeshRenderer));
        g_EffectRenderer  = (MeshRenderer)g_EffectPlane.GetComponent(typeof(MeshRenderer));
        HideFadeUI();
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
        g_FadeOutMode = 0;
    }

    /******************************************/
    public void Update ()
    {
        switch (g_FadeOutMode) {
            case 1: LastChanceProcess(); break;
            case 2:  FightBoomProcess();  break;
        }
        CameraMaskProcess();
    }

    /******************************************/
    private static void SetAlpha(Renderer renderer, float alpha)
    {
        Color color = renderer.material.color;
        color.a = alpha;
        renderer.material.color = color;
    }

    /******************************************/
    private void LastChanceProcess()
    {
		// Advances three times faster than real time and wraps to 0 at g_FadeOutTime, so alpha
		// climbs as the square of progress and then snaps to 0. With the default 2.5 the pulse
		// repeats about every 0.83 s, and halfway through alpha is 0.25.
		g_FadeOutStay += Time.deltaTime*3;
        if (g_FadeOutTime <= g_FadeOutStay) g_FadeOutStay = 0;
        if (g_FadeOutTime <= 0) SetAlpha(g_EffectRenderer, 1.0f);
        else {
            float fadetep = g_FadeOutStay/g_FadeOutTime;
            SetAlpha(g_EffectRenderer, fadetep*fadetep);
        }

		// The bar's x scale is the distance from SetLastChanceDistance, already divided by 100;
		// the two markers follow the icon positions.
		if (3 <= g_RulerList.Length)
		{
			g_RulerList[0].transform.localScale = new Vector3(g_LastChanceDistance, 0.07470609f, 0.02398775f);
			g_RulerList[1].transform.position = g_IconPos[0].position;
			g_RulerList[2].transform.position = g_IconPos[1].position;
		}
    }

    /******************************************/
    private void FightBoomProcess()
    {
		// Starts at 0.5 from ShowFightBoom and runs at twice real time, so the flash lasts a
		// quarter second; alpha is the square of the timer, e.g. 0.7 gives 0.49.
		g_FadeOutStay += Time.deltaTime*2;
        if (1 <= g_FadeOutStay) CloseEffect();
        else {
            if (g_FadeOutTime <= 0) SetAlpha(g_EffectRenderer, 1.0f);
            else {
                float fadetep = g_FadeOutStay;
                SetAlpha(g_EffectRenderer, fadetep);
                SetAlpha(g_EffectRenderer, g_EffectRenderer.material.color.a*g_EffectRenderer.material.color.a);
            }
        }
    }

    /******************************************/
    private void CameraMaskProcess()
    {
        if (g_CamerMaskTime != 0) {
            g_CamerMaskTime -= Time.deltaTime;
            // During the last half second alpha falls linearly from 1 to 0. Before that, alpha
            // rises by twice the remaining time each frame, which from a 3 second start hits the
            // 1.0 clamp on the first frame in practice.
            if (g_CamerMaskTime <= 0.5f)
                SetAlpha(g_meshRenderer, g_CamerMaskTime * 2.0f);
            else if (g_meshRenderer.material.color.a != 1.0f) {
                SetAlpha(g_meshRenderer, g_meshRenderer.material.color.a + g_CamerMaskTime * 2.0f);
                if (1.0f <= g_meshRenderer.material.color.a) SetAlpha(g_meshRenderer, 1.0f);
            }
            if (g_CamerMaskTime <= 0) CloseMask();
        }
    }

    /******************************************/
    private void SetLastChanceVisibled(bool isVisibled)
    {
        MeshRenderer metrial = null;
        foreach (GameObject go in g_LastChanceList) {
            metrial = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
            if (metrial) metrial.enabled = isVisibled;
        }
        foreach (GameObject go in g_RulerList) {
            metrial = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
            if (metrial) metrial.enabled = isVisibled;
        }
    }

    /******************************************/
    private void HideFadeUI()
    {

        CloseLoading();
        CloseEffect();
        SetLastChanceVisibled(false);
    }
    /******************************************他用******************************************/
    /* 淡出進貝示 */
    public void ShowLoading()
    {
        // Mode 0 stops any effect animation but leaves the effect plane as it was.
        g_FadeOutMode = 0;
        g_meshRenderer.materials[0].SetTexture("_MainTex", g_LoadingImage);
        SetAlpha(g_meshRenderer, 1.0f);
        g_meshRenderer.enabled = true;
    }
    /* 淡出進貝示 */
    public void CloseLoading()
    {
        g_FadeOutMode = 0;
        g_meshRenderer.enabled = false;
    }

    /* 螢幕效果 */
    public void ShowMask()
    {
        // Ignored while the fade plane is already showing, whether for loading or a running mask.
        if (g_meshRenderer.enabled == true) return;
        g_meshRenderer.materials[0].SetTexture("_MainTex", g_CameraMask);
        g_meshRenderer.enabled = true;
        SetAlpha(g_meshRenderer, 0);
        g_CamerMaskTime = 3.0f;
    }
    /* 螢幕效果 */
    public void CloseMask()
    {
        g_CamerMaskTime = 0;
        g_meshRenderer.enabled = false;
    }
    /******************************************************************************/
    /* 大魔王濾鏡效果 */
    public void CloseEffect()
    {
        g_FadeOutMode = 0;
        g_EffectRenderer.enabled = false;
    }

    /* 大魔王撞擊效果 */
    public void ShowLastChance()
    {
        // Alpha starts at 0, mode 1 starts the repeating pulse, and the countdown bar and markers
        // are made visible.
        g_FadeOutStay = 0;
        g_EffectRenderer.materials[0].SetTexture("_MainTex", g_RadialLineImage);
        SetAlpha(g_EffectRenderer, 0);
        g_EffectRenderer.enabled = true;
        g_FadeOutMode = 1;
        SetLastChanceVisibled(true);
    }
    
    /* 設置倒數計時距離 */
    public void SetLastChanceDistance(float fDistance)
        { g_LastChanceDistance = fDistance/100.0f; }
    
    /* 關閉大魔王撞擊效果 */
    public void CloseLastChance() 
    { 
        CloseEffect(); 
        SetLastChanceVisibled(false); 
    }


    
    /* 鬥爭狹道　爆炸效果 */
    public void ShowFightBoom() 
    { 
        // The boom hides the last-chance objects and starts its flash at half alpha.
        g_FadeOutMode = 2;
        g_EffectRenderer.materials[0].SetTexture("_MainTex", g_BoomImage);
        g_EffectRenderer.enabled = true;
        SetAlpha(g_EffectRenderer, 0.5f);
        g_FadeOutStay = 0.5f;
        SetLastChanceVisibled(false);
    }

    /* 獎變小遊戲　衝(不見)折時間後 */
    public void ShowSpeedUp() 
    {
		g_EffectRenderer.materials[0].SetTexture("_MainTex", g_RadialLineImage);
		SetAlpha(g_EffectRenderer, 1);
		g_EffectRenderer.enabled = true;
        // Mode 0 keeps the lines at full alpha without animation until CloseSpeedUp.
        g_FadeOutMode = 0;
    }
    
    /* 解除獎變小遊戲　衝折時間 */
    public void CloseSpeedUp()
        { CloseEffect(); }
    /******************************************/
}
