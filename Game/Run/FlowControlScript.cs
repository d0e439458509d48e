/*
 * Loads the scene named by g_LoadSceneName asynchronously and shows progress as a number from 90
 * to 100 on a row of digit objects, redrawing through DrawDigit only when the number changes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FlowControlScript : MonoBehaviour
{
    public Texture2D[] g_ProgressDigitImage;
    public GameObject[] g_ProgressDigitObj;
    public string g_LoadSceneName;
    private AsyncOperation g_LoadingProgress;
    private int g_CurSliderValue;

    public FlowControlScript()
    {
        g_CurSliderValue = -1;
    }

    public virtual void Start()
    {
        // -1 forces the first draw, since every computed value is at least 90.
        g_CurSliderValue = -1;
        g_LoadingProgress = Application.LoadLevelAsync(g_LoadSceneName);
    }

    public virtual void Update()
    {
        FlowControlScript _self_ = this;

        if (g_LoadingProgress != null)
        {
            // Progress is squeezed into the 90–100 range: 0 gives 90, 0.5 gives 95 and 1 gives
            // 100.
            int SliderValue = ((int)((g_LoadingProgress.progress * 10 + 90)));

            if (g_CurSliderValue != SliderValue)
            {
                g_CurSliderValue = SliderValue;

                // The last object gets the ones digit; with two objects, 100 shows as 0 and 0 and
                // the hundreds digit is dropped.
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
