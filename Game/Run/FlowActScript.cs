/*
 * Drives a loading screen. Start turns off the camera on the root object "_LoadMenu_" if that
 * object exists, then starts loading the scene stored in PlayerPrefs under "ActName"
 * asynchronously. Each frame, Update turns load progress into a number from 0 to 100 and raises it
 * to a timed minimum, so the number climbs even while real progress lags. When the number changes,
 * and only then, it is redrawn digit by digit through DrawDigit, which swaps the texture on each
 * digit object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FlowActScript : MonoBehaviour
{
    public Texture2D[] g_ProgressDigitImage;
    public GameObject[] g_ProgressDigitObj;
    private AsyncOperation g_LoadingProgress;
    private int g_FakeSliderValue;
    private float g_Timer;
    private int g_CurSliderValue;

    public FlowActScript()
    {
        g_CurSliderValue = -1;
    }

    public virtual void Start()
    {
        g_FakeSliderValue = 0;
        g_Timer = 0f;
        // This is reset here as well as in the constructor; -1 never equals a computed value, so
        // the first Update always draws the digits.
        g_CurSliderValue = -1;
        GameObject LoadPanel = GameObject.Find("/_LoadMenu_");

        if (LoadPanel) LoadPanel.camera.enabled = false;
        // If no name was stored, the scene "Main" is loaded.
        string LevelName = PlayerPrefs.GetString("ActName", "Main");
        g_LoadingProgress = Application.LoadLevelAsync(LevelName);
    }

    public virtual void Update()
    {
        FlowActScript _self_ = this;

        if (g_LoadingProgress != null)
        {
            int SliderValue = ((int)((g_LoadingProgress.progress * 100)));
            g_Timer += (Time.deltaTime * 0.2f);
            // The fake floor rises by 0.2 per second of g_Timer, and Lerp clamps at 1, so it
            // reaches 80 after five seconds; after 2.5 seconds it is 40.
            g_FakeSliderValue = ((int)(Mathf.Lerp(0, 80, g_Timer)));

            if (SliderValue < g_FakeSliderValue)
            {
                SliderValue = g_FakeSliderValue;
            }


            if (g_CurSliderValue != SliderValue)
            {
                g_CurSliderValue = SliderValue;

                // The right-most object gets the ones digit: with three objects, 47 shows as 0, 4,
                // 7. Digits beyond the object count are dropped.
                for (int i = g_ProgressDigitObj.Length; 0 < i; i--)
                {
                    _self_.DrawDigit((SliderValue % 10), g_ProgressDigitObj[(i - 1)]);
                    SliderValue /= 10;
                }
            }
        }
    }

    private void DrawDigit(int DigitIndex, GameObject DigitObj)
    {
        if ((DigitObj == null))
        {
            return;
        }


        // Digits with no texture assigned are skipped instead of indexing past the array.
        if ((g_ProgressDigitImage.Length <= DigitIndex))
        {
            return;
        }


        MeshRenderer ObjMesh = (MeshRenderer)DigitObj.GetComponent(typeof(MeshRenderer));

        if ((ObjMesh == null))
        {
            return;
        }


        ObjMesh.materials[0].SetTexture("_MainTex", g_ProgressDigitImage[DigitIndex]);
    }

    public virtual void Main()
    {
    }
}
