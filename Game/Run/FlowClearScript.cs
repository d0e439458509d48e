/*
 * Leaves a run and loads the "Store" scene. Awake first destroys a fixed list of objects by name;
 * the leading "/" makes Find match only top-level objects, and any missing object is simply
 * skipped. Start then begins the asynchronous load. Update shows progress the same way the act
 * loader does: real progress times 100, raised to a floor that climbs from 0 to 80 over five
 * seconds. The number is redrawn through DrawDigit only when it changes, with one texture per
 * digit object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FlowClearScript : MonoBehaviour
{
    public Texture2D[] g_ProgressDigitImage;
    public GameObject[] g_ProgressDigitObj;
    private AsyncOperation g_LoadingProgress;
    private int g_FakeSliderValue;
    private float g_Timer;
    private int g_CurSliderValue;

    public FlowClearScript()
    {
        g_CurSliderValue = -1;
    }

    public virtual void Awake()
    {
        // One variable is reused for every lookup. Each Find/Destroy pair stands alone, so the
        // order of the names does not matter, and adding a name means repeating the pair.
        GameObject DelObj = null;

        DelObj = GameObject.Find("/_flow_");

        if (DelObj)
        {
            // Awake runs before Start, so all these removals are requested before the Store load
            // begins.
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/_LoadMenu_");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/AudioManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/AvatorBone");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/AvatorManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/BloodManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/Directional light");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/FllowerManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/GUI");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/LevelUp");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/Main Camera");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/PassUI");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/ResourceManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/SkillManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/StreetManager");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }


        DelObj = GameObject.Find("/TeachUI");

        if (DelObj)
        {
            GameObject.Destroy(DelObj);
        }
    }

    public virtual void Start()
    {
        g_FakeSliderValue = 0;
        g_Timer = 0f;
        // -1 never matches a computed value, which forces a draw on the first Update.
        g_CurSliderValue = -1;
        g_LoadingProgress = Application.LoadLevelAsync("Store");
    }

    public virtual void Update()
    {
        FlowClearScript _self_ = this;

        if (g_LoadingProgress != null)
        {
            int SliderValue = ((int)((g_LoadingProgress.progress * 100)));
            g_Timer += (Time.deltaTime * 0.2f);
            // Floor example: after 2.5 seconds g_Timer is 0.5 and the floor is 40. Lerp clamps
            // g_Timer at 1, so the floor stops at 80.
            g_FakeSliderValue = ((int)(Mathf.Lerp(0, 80, g_Timer)));

            if (SliderValue < g_FakeSliderValue)
            {
                SliderValue = g_FakeSliderValue;
            }


            if (g_CurSliderValue != SliderValue)
            {
                g_CurSliderValue = SliderValue;

                // Objects are filled from last to first with ones, tens and hundreds: 80 on three
                // objects reads 0, 8, 0.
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


        // Indices with no texture are skipped, and that digit object keeps its old image.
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
