/*
 * Starts an asynchronous load of the named scene and shows its progress as a number made of digit
 * objects. Start hides the loading menu's camera, stores the start plane in PlayerPrefs and begins
 * the load. Each Update combines real progress with a timed fake value and redraws the digits only
 * when the shown number changes.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
    private AsyncOperation g_LoadingProgress;
    private int g_FakeSliderValue;
    private float g_Timer;
    private int g_CurSliderValue;
    public Texture2D[] g_ProgressDigitImage;
    public GameObject[] g_ProgressDigitObj;

    // Load scene name
    public string g_LoadSceneName;
    public eStartPlane g_StartAtPlane = eStartPlane.StartAtLogin;
    

    public LoadingScript()
    {
        g_CurSliderValue = -1;
    }

    public virtual void Start()
    {
        g_FakeSliderValue = 0;
        g_Timer = 0;
        // -1 never equals a progress value, so the first Update always draws the digits.
        g_CurSliderValue = -1;

        GameObject cur_menu = GameObject.Find("/_LoadMenu_");
        if (cur_menu)
            cur_menu.camera.enabled = false;

        if ( g_StartAtPlane != eStartPlane.UnKnown )
            // Setting StartMenu Flag
            PlayerPrefs.SetInt("StartMenu", (int)g_StartAtPlane);

        g_LoadingProgress = Application.LoadLevelAsync(this.g_LoadSceneName);
    }

    public virtual void Update()
    {
        if (g_LoadingProgress != null)
        {
            // Get Loading progress
            int LoadProgress = (int)(g_LoadingProgress.progress * 100);

            g_Timer += Time.deltaTime * 0.2f;
            // The timer grows by 0.2 per second and Lerp clamps it, so the fake value reaches 80
            // after five seconds and stays there; at 2 s it is 32.
            g_FakeSliderValue = (int)Mathf.Lerp(0, 80, g_Timer);

            if (LoadProgress < g_FakeSliderValue)
                LoadProgress = g_FakeSliderValue;

            if (g_CurSliderValue != LoadProgress)
            {
                g_CurSliderValue = LoadProgress;

                // Display Deal with numbers
                int i = g_ProgressDigitObj.Length;
                // Digits are filled right to left; with three objects, 32 draws 0, 3, 2.
                while (0 < i--)
                {
                    DrawDigit(LoadProgress % 10, g_ProgressDigitObj[i]);
                    LoadProgress /= 10;
                }
            }
        }
    }

    private void DrawDigit(int DigitIndex, GameObject DigitObj)
    {
        if (DigitObj == null) return;
        if (g_ProgressDigitImage.Length <= DigitIndex) return;

        MeshRenderer dmr = (MeshRenderer)DigitObj.GetComponent(typeof(MeshRenderer));
        if (dmr == null) return;

        dmr.materials[0].SetTexture("_MainTex", g_ProgressDigitImage[DigitIndex]);
    }
}
