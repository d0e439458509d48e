/*
 * Drives the in-run HUD. It reads game state from the runGUI component on the main camera and
 * draws it as NGUI sprites: digit strips, fill bars and icons. Start caches the sprite components,
 * shifts the edge panels to fit the screen's aspect ratio, then calls Initial. Each Update draws
 * the hit combo and event icon, then redraws only the parts whose bits are set in runGUI's update
 * flag, and writes back the bits it has handled. Menu buttons reset the HUD through Initial before
 * switching scenes or reloading saved player values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneMainUIScript : MonoBehaviour {
    /// <summary>
    /// Fill bar for shoe energy, set to the boot energy divided by 150.
    /// </summary>
    private UIFilledSprite userShoes;
    private UIFilledSprite userExp;
    /// <summary>
    /// Source of every value the HUD shows, and of the update-flag bitmask read each frame.
    /// </summary>
    private runGUI runGUIScript;
    /// <summary>
    /// Shows the clearing (results) screen and is reset in Initial.
    /// </summary>
    private CamClearingScript clearingScript;

    //show or hide info
    public GameObject mainCamera;
    public GameObject shoesEnergy;
    public GameObject expBar;
    /// <summary>
    /// Objects switched on and off together by ShowRunGUI.
    /// </summary>
    public GameObject[] guiGO;
    /// <summary>
    /// Objects switched together by ShowHitGUI while the touch-screen combo is active.
    /// </summary>
    public GameObject[] hitGO;
    /// <summary>
    /// Tip objects shown when touch mode starts, and hidden again once runGUI reports the touch
    /// screen closing.
    /// </summary>
    public GameObject[] hitTipsGO;
    public GameObject newbieGO;
    public GameObject touchFinger;
    public GameObject touchClick;
    private GameObject userGO;
    private PStoreData storeDataScript;

    //Left, Right Screen Ratio
    private float screenWidth;
    private float screenHeight;
    public GameObject screenTLGO;
    public GameObject screenTL2GO;
    public GameObject screenTRGO;
    public GameObject screenCtGO;
    public GameObject screenLtGO;
    public GameObject screenRtGO;
    public GameObject screenBLGO;
    public GameObject screenPauseGO;
    public GameObject pauseGO;
    public GameObject continueGO;
    public GameObject[] rushSkillList;
    public GameObject loadMenuGO;

    public GameObject[] bossGO;
    public GameObject bossHpGO;
    public GameObject bossNum1;
    public GameObject bossNum2;
    private UISlicedSprite uiSPBossNum1;
    private UISlicedSprite uiSPBossNum2;
    private UIFilledSprite uiFSBossHp;

    public GameObject imgShoes;
    public GameObject imgShoesBGRed;
    private UISprite uiSPShoes;
    public GameObject[] btnSkill;
    public GameObject[] imgSkill;
    public UIFilledSprite[] barSkill;
    public UISlicedSprite[] uiSPLv;


    public GameObject numMoney1;
    public GameObject numMoney2;
    public GameObject numMoney3;
    public GameObject numMoney4;
    public GameObject numMoney5;
    public GameObject numMoney6;
    public GameObject numMoney7;
    public GameObject icnMoney;
    private UISlicedSprite uiSPMoney1;
    private UISlicedSprite uiSPMoney2;
    private UISlicedSprite uiSPMoney3;
    private UISlicedSprite uiSPMoney4;
    private UISlicedSprite uiSPMoney5;
    private UISlicedSprite uiSPMoney6;
    private UISlicedSprite uiSPMoney7;
    private UISlicedSprite uiSPMoneyMag;
    private UISprite uiSPMoneyIcon;


    public GameObject numDistance1;
    public GameObject numDistance2;
    public GameObject numDistance3;
    public GameObject numDistance4;
    public GameObject numDistance5;
    public GameObject numDistance6;
    private UISlicedSprite uiSPDistance1;
    private UISlicedSprite uiSPDistance2;
    private UISlicedSprite uiSPDistance3;
    private UISlicedSprite uiSPDistance4;
    private UISlicedSprite uiSPDistance5;
    private UISlicedSprite uiSPDistance6;
    public GameObject bikePlayerDistance;
    public GameObject bikeBossDistance;

    public GameObject imgAtkDef;
    public GameObject imgAtkIcon;
    public GameObject imgDefIcon;
    public UISlicedSprite[] uiSPAtk;
    public UISlicedSprite[] uiSPDef;

    public GameObject numHit1;
    public GameObject numHit2;
    private UISlicedSprite uiSPHit1;
    private UISlicedSprite uiSPHit2;
    private UISlicedSprite uiSPHitFinger;


    public GameObject icnControl;
    public GameObject icnPad;
    public GameObject icnClick;
    public GameObject icnFinger;
    public GameObject icnClass;
    public GameObject icnNewbieClass;

    public GameObject collect_D;
    public GameObject collect_O;
    public GameObject collect_P;
    public GameObject collect_A;
    public GameObject collectBG;

    public GameObject icnEvent;

    public Transform streetManager;
    private StreetSelectScript streetScript;

    public GameObject[] icnBossClass;
    private UISprite[] uiBossClass;

    //flags
    private bool openReward;
    private bool openGui;
    private bool openHit;
    private bool touchIndex;
    private bool newbieTouch;

    //Time counting
    public float touchTime;
    public float newbieTime;
    public float newbieTouchTime;
    public float newbieControlTime;
    private float ControlTime;
    private float eventTime;

    /// <summary>
    /// Wobble step in degrees for the control hint; Initial sets it to -10, and each swing flips
    /// its sign.
    /// </summary>
    private float z;
    private Vector3 tmpPos;
    private Vector3 newPos;
    /// <summary>
    /// Horizontal shift in local units applied to the edge panels; it is 0 near a 4:3 screen and
    /// negative on wider screens.
    /// </summary>
    int posRatio = 0;

    /// <summary>
    /// Moves a panel along x by posRatio. Left panels add it and right panels subtract it, so a
    /// negative ratio pushes both sides outward toward the screen edges.
    /// </summary>
    public void SetupPostion(GameObject ob, bool isLeft)
    {
        tmpPos = ob.transform.localPosition;
        newPos = tmpPos;
        if (isLeft)
        {
            newPos.x = tmpPos.x + posRatio;
        }
        else
        {
            newPos.x = tmpPos.x - posRatio;
        }
        ob.transform.localPosition = newPos;
    }

    /// <summary>
    /// Rounds width/height×10 to an integer and scales its distance from 13 by 34. For example,
    /// 1280×720 gives 17.78, rounded to 18, so (13−18)×34 = −170; 1024×768 gives 13.33, rounded to
    /// 13, so the shift is 0.
    /// </summary>
    private void CheckScreenRatio()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        float scr1 = ((float)screenWidth / (float)screenHeight) * 10f;
        posRatio = (13-(int)((scr1)+ 0.5f))*34;
    }

    /// <summary>
    /// The ratio must be computed before the panels are shifted. Each call adds to the panels'
    /// current positions, so calling this twice would shift them twice.
    /// </summary>
    private void ResetScreenGO()
    {
        CheckScreenRatio();
        SetupPostion(screenTLGO, true);
        SetupPostion(screenTL2GO, true);
        SetupPostion(screenBLGO, true);
        SetupPostion(screenLtGO, true);
        SetupPostion(screenTRGO, false);
        SetupPostion(screenRtGO, false);
    }

    /// <summary>
    /// The screen size comes from ResetScreenGO, so scaleRatio depends on that call running first.
    /// At 1280 px wide the pause panel scales to (1, 0.833).
    /// </summary>
    private void Start()
    {
        ResetScreenGO();

        float scaleRatio = screenWidth / 1280f;
        pauseGO.transform.localScale = new Vector3(scaleRatio, scaleRatio / 1.2f, 1);

        runGUIScript = mainCamera.gameObject.GetComponent(typeof(runGUI)) as runGUI;
        userShoes = shoesEnergy.gameObject.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
        userExp = expBar.gameObject.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
        clearingScript = GetComponent(typeof(CamClearingScript)) as CamClearingScript;

        uiSPMoney1 = numMoney1.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPMoney2 = numMoney2.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPMoney3 = numMoney3.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPMoney4 = numMoney4.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPMoney5 = numMoney5.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPMoney6 = numMoney6.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPMoney7 = numMoney7.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;

        uiSPDistance1 = numDistance1.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPDistance2 = numDistance2.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPDistance3 = numDistance3.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPDistance4 = numDistance4.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPDistance5 = numDistance5.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPDistance6 = numDistance6.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;

        // The street manager is optional. Without it streetScript stays null.
        if (streetManager)
        {
            streetScript = streetManager.GetComponent<StreetSelectScript>();
        }

        //Boss Hp
        uiSPBossNum1 = bossNum1.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiSPBossNum2 = bossNum2.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
        uiFSBossHp = bossHpGO.transform.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;

        // Player data is found by object name at runtime and must already exist in the scene.
        userGO = GameObject.Find("_gameData_") as GameObject;
        storeDataScript = userGO.GetComponent(typeof(PStoreData)) as PStoreData;


        // Builds one UISprite entry per boss-class icon, in the order set in the inspector. The
        // array is created only once, so its length is fixed by the first Start.
        if (icnBossClass != null)
        {
            if (uiBossClass == null)
            {
                uiBossClass = new UISprite[icnBossClass.Length];
            }

            int iLen = 0;
            foreach (GameObject ob in icnBossClass)
            {
                uiBossClass[iLen] = ob.GetComponent<UISprite>() as UISprite;
                iLen = iLen + 1;
            }
        }

        // Initial runs last because it reads the cached runGUIScript and the sprite references set
        // up above.
        Initial();
    }

    /// <summary>
    /// Hit combo and event timers tick every frame. Everything after them runs only when runGUI has
    /// raised at least one flag bit.
    /// </summary>
    private void Update()
    {
        DrawHitCombo();
        DrawEvent();

        // Each handled bit is cleared from the local copy. The remainder is stored back, so a bit
        // that was not handled is seen again next frame.
        int flag = runGUIScript.GetUpdateFlag();
        if (flag == runGUI.Flags.FLAG_NONE)
        {
            return;
        }

        if ((flag & runGUI.Flags.FLAG_LV) != 0)
        {
            DrawPlayerLv();
            flag &= ~runGUI.Flags.FLAG_LV;
        }

        if ((flag & runGUI.Flags.FLAG_MONEY) != 0)
        {
            DrawMoneyBar();
            flag &= ~runGUI.Flags.FLAG_MONEY;
        }

        if ((flag & runGUI.Flags.FLAG_DISTANCE) != 0)
        {
            DrawDistance();
            flag &= ~runGUI.Flags.FLAG_DISTANCE;
        }

        if ((flag & runGUI.Flags.FLAG_BOSSHP) != 0)
        {
            DrawBossHp();
            flag &= ~runGUI.Flags.FLAG_BOSSHP;
        }

        if ((flag & runGUI.Flags.FLAG_CLASS) != 0)
        {
            DrawPlayerClass();
            flag &= ~runGUI.Flags.FLAG_CLASS;
        }

        if ((flag & runGUI.Flags.FLAG_COLLECT) != 0)
        {
            DrawCollect();
            flag &= ~runGUI.Flags.FLAG_COLLECT;
        }

        if ((flag & runGUI.Flags.FLAG_ATK) != 0)
        {
            DrawAtkBar();
            flag &= ~runGUI.Flags.FLAG_ATK;
        }

        if ((flag & runGUI.Flags.FLAG_DEF) != 0)
        {
            DrawDefBar();
            flag &= ~runGUI.Flags.FLAG_DEF;
        }

        if ((flag & runGUI.Flags.FLAG_SHOES) != 0)
        {
            TimeShoesEnergy();
            flag &= ~runGUI.Flags.FLAG_SHOES;
        }

        if ((flag & runGUI.Flags.FLAG_EXP) != 0)
        {
            DrawPlayerExp();
            flag &= ~runGUI.Flags.FLAG_EXP;
        }

        if ((flag & runGUI.Flags.FLAG_BIKE) != 0)
        {
            DrawBike();
            flag &= ~runGUI.Flags.FLAG_BIKE;
        }

        if ((flag & runGUI.Flags.FLAG_SHOSE) != 0)
        {
            DrawShoesIcon();
            flag &= ~runGUI.Flags.FLAG_SHOSE;
        }

        // The control hint keeps its bit until DrawNewbieControl reports that its 5-second display
        // has ended, so it is redrawn every frame until then.
        if ((flag & runGUI.Flags.FLAG_CONTROL) != 0 && DrawNewbieControl())
        {
            flag &= ~runGUI.Flags.FLAG_CONTROL;
        }

        runGUIScript.SetUpdateFlag(flag);
    }

    /// <summary>
    /// Returns the HUD to its run-start state. It is called from Start and before every menu button
    /// action.
    /// </summary>
    public void Initial()
    {
        touchTime = 0.3f;
        eventTime = 0;
        z = -10f;

        // A newbieTime left at 0 in the inspector falls back to half a second. Both newbie timers
        // then start from it.
        if (newbieTime == 0)
            newbieTime = 0.5f;

        newbieTouchTime = newbieTime;
        newbieControlTime = newbieTime;

        ControlTime = 0;
        openReward = false;
        openGui = false;
        openHit = false;
        touchIndex = false;
        newbieTouch = false;

        // For example, a boot energy of 75 fills the shoe bar to 0.5.
        if (userShoes && runGUIScript)
            userShoes.fillAmount = runGUIScript.GetBootEnergy() / 150f;

        if (userExp)
            userExp.fillAmount = 0f;

        // Both are closed here. ShowRunGUI(false) also calls ShowClearingUI(false), which clears
        // openReward.
        ShowHitGUI(openHit);
        ShowRunGUI(openGui);

        newbieGO.SetActiveRecursively(false);
        imgShoesBGRed.SetActive(false);

        if (clearingScript)
        {
            clearingScript.Initial();
        }
        collectBG.SetActive(false);
        collect_D.SetActive(false);
        collect_O.SetActive(false);
        collect_P.SetActive(false);
        collect_A.SetActive(false);

        icnEvent.SetActive(false);
        // The money icon sprite is cached here, not in Start. DrawMoneyBar checks it before use.
        uiSPMoneyIcon = icnMoney.gameObject.GetComponent(typeof(UISprite)) as UISprite;
        icnClass.SetActive(false);

        if (continueGO)
        {
            ContinueScript continueScript = continueGO.GetComponent<ContinueScript>();
            if (continueScript)
            {
                continueScript.Initial();
            }
        }
    }

    /// <summary>
    /// Clears the camera skybox material and then reloads the default one from Resources, before a
    /// scene change.
    /// </summary>
    private void ResetSkybox()
    {
        if (mainCamera == null)
            return;

        Skybox skybox = mainCamera.gameObject.GetComponent<Skybox>();
        if (skybox == null)
            return;

        skybox.material = null;
        skybox.material = Resources.Load("Skyboxes/Skybox01") as Material;
    }


    /// <summary>
    /// The thousands part of the class code selects the emblem. For example, 2150 / 1000 = 2 shows
    /// the wizard emblem, and codes below 1000 or from 4000 up show the newbie icon instead.
    /// </summary>
    private void DrawPlayerClass()
    {
        if (!openGui)
        {
            icnClass.SetActive(false);
            icnNewbieClass.SetActive(false);
            return;
        }

        int iClass = runGUIScript.GetClassCode() / 1000;
        switch (iClass)
        {
            case 1:
                icnClass.SetActive(true);
                icnNewbieClass.SetActive(false);
                icnClass.GetComponent<UISprite>().spriteName = "emblem_swordsman_128x128";
                break;
            case 2:
                icnClass.SetActive(true);
                icnNewbieClass.SetActive(false);
                icnClass.GetComponent<UISprite>().spriteName = "emblem_wizard_128x128";
                break;
            case 3:
                icnClass.SetActive(true);
                icnNewbieClass.SetActive(false);
                icnClass.GetComponent<UISprite>().spriteName = "emblem_thief_128x128";
                break;
            default:
                icnClass.SetActive(false);
                icnNewbieClass.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Each collect letter mirrors its own runGUI getter. All four are hidden while the run GUI is
    /// closed.
    /// </summary>
    private void DrawCollect()
    {
        if (!openGui)
        {
            collect_D.SetActive(false);
            collect_O.SetActive(false);
            collect_P.SetActive(false);
            collect_A.SetActive(false);
            return;
        }

        if (runGUIScript.GetCollectWordD())
        {
            collect_D.SetActive(true);
        }
        else
        {
            collect_D.SetActive(false);
        }

        if (runGUIScript.GetCollectWordO())
        {
            collect_O.SetActive(true);
        }
        else
        {
            collect_O.SetActive(false);
        }

        if (runGUIScript.GetCollectWordP())
        {
            collect_P.SetActive(true);
        }
        else
        {
            collect_P.SetActive(false);
        }

        if (runGUIScript.GetCollectWordA())
        {
            collect_A.SetActive(true);
        }
        else
        {
            collect_A.SetActive(false);
        }
    }


    /// <summary>
    /// The first call after the icon is hidden starts a 5-second display and a fresh wobble timer.
    /// Every newbieTime seconds z flips sign and the icon turns by 2×z degrees. Starting from z =
    /// −10, that is +20° and then −20°, so it swings between 0° and 20°. Returns true once the 5
    /// seconds run out and the icon is hidden again.
    /// </summary>
    private bool DrawNewbieControl()
    {
        if (!icnControl.active)
        {
            newbieControlTime = newbieTime;
            ControlTime = 5;
            icnControl.SetActive(true);
            icnControl.transform.rotation = Quaternion.identity;
        }

        if (newbieControlTime > 0)
        {
            newbieControlTime = TimeMachine(newbieControlTime);
        }
        else
        {
            newbieControlTime = newbieTime;
            z = z * -1;
            icnControl.transform.Rotate(new Vector3(0, 0, z * 2f));
        }

        ControlTime = TimeMachine(ControlTime);
        if (ControlTime <= 0)
        {
            icnControl.SetActive(false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows the pad while runGUI asks for the touch hint. MoveTouchFinger flips newbieTouch every
    /// newbieTime seconds, and that swaps between the finger icon at y −80 and the click icon with
    /// the finger at y −40.
    /// </summary>
    private void DrawNewbieTouch()
    {
        bool r = runGUIScript.GetNewbieTouch();
        if (!r)
        {
            icnPad.SetActive(false);
            icnFinger.SetActive(false);
            icnClick.SetActive(false);
            return;
        }

        icnPad.SetActive(true);
        MoveTouchFinger();
        if (newbieTouch)
        {
            icnFinger.SetActive(true);
            icnClick.SetActive(false);
            icnFinger.transform.localPosition = new Vector3(630, -80, -1);
        }
        else
        {
            icnClick.SetActive(true);
            icnFinger.transform.localPosition = new Vector3(630, -40, -1);
        }

    }

    /// <summary>
    /// Sets each boss-class icon from runGUI's class for the same index. Does nothing if Start has
    /// not built the array.
    /// </summary>
    public void InitialBossClass()
    {
        if (uiBossClass == null)
        {
            return;
        }

        int iLen = 0;
        int iMax = uiBossClass.Length;
        for (iLen = 0; iLen < iMax; iLen++)
        {
            uiBossClass[iLen].spriteName = GetRandClass(iLen);
        }
    }

    /// <summary>
    /// Maps boss class 1, 2 or 3 to red, blue or green. Any other class, or a missing runGUIScript,
    /// returns an empty name, which callers treat as "no boss".
    /// </summary>
    private string GetRandClass(int Indx)
    {
        string spName = string.Empty;
        if (!runGUIScript)
        {
            return spName;
        }

        switch (runGUIScript.GetBossClass(Indx))
        {
            case 1:
                spName = "icon_boss_red";
                break;
            case 2:
                spName = "icon_boss_blue";
                break;
            case 3:
                spName = "icon_boss_green";
                break;
        }

        return spName;
    }

    /// <summary>
    /// Moves every icon's sprite and visibility one slot toward index 0, then fills the last slot
    /// from runGUI. For example, [red, blue, green] becomes [blue, green, next]. An empty class
    /// name hides the last slot.
    /// </summary>
    public void ShiftBossClass()
    {
        int iLen = 0;
        int iMax = uiBossClass.Length - 1;
        for (iLen = 0; iLen < iMax; iLen++)
        {
            uiBossClass[iLen].spriteName = uiBossClass[iLen + 1].spriteName;
            uiBossClass[iLen].enabled = uiBossClass[iLen + 1].enabled;
        }

        string spName = GetRandClass(iMax);
        if (spName == string.Empty)
        {
            uiBossClass[iMax].enabled = false;
        }
        else
        {
            uiBossClass[iMax].spriteName = spName;
            uiBossClass[iMax].enabled = true;
        }
    }

    /// <summary>
    /// Shows the first iBossCount icons and hides the rest. For example, a count of 2 with five
    /// icons shows slots 0 and 1; a count of 0 or less hides all of them.
    /// </summary>
    public void SetBossCount(int iBossCount)
    {
        if (uiBossClass == null)
        {
            return;
        }

        int iLen = 0;
        int iMax = uiBossClass.Length;
        for (iLen = 0; iLen < iMax; iLen++)
        {
            if (iLen < iBossCount)
            {
                uiBossClass[iLen].enabled = true;
            }
            else
            {
                uiBossClass[iLen].enabled = false;
            }
        }
    }

    /// <summary>
    /// When touch mode ends, the hit GUI is hidden once and the method returns. On the first frame
    /// of touch mode, the two digit sprites are fetched and the tips are shown.
    /// </summary>
    private void DrawHitCombo()
    {
        bool isTouch = runGUIScript.GetTouchScreen();
        if (!isTouch)
        {
            if (openHit)
            {
                openHit = false;
                ShowHitGUI(openHit);
            }
            return;
        }

        if (!openHit)
        {
            openHit = true;
            uiSPHit1 = numHit1.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
            uiSPHit2 = numHit2.gameObject.GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;

            foreach (GameObject ob in hitTipsGO)
            {
                ob.SetActive(true);
            }
        }

        if (runGUIScript.GetCloseTouchScreean())
        {
            foreach (GameObject hit in hitTipsGO)
            {
                hit.SetActive(false);
            }
        }

        // The hit objects are shown only once the critical value exceeds 1000.
        if (runGUIScript.GetCritical() - 1000 > 0)
        {
            ShowHitGUI(openHit);
        }

        ChangeTouchScreenAnimate();

        // Index 3 is the ones digit and index 2 the tens digit of a four-character value. For
        // example, 1025 shows "5" and "2". Shorter strings would not reach index 3.
        string sColl = runGUIScript.GetCritical().ToString();
        uiSPHit1.spriteName = sColl[3].ToString();
        uiSPHit2.spriteName = sColl[2].ToString();

        // touchIndex flips on a timer, which alternates the finger and click between a large and a
        // small size as a pulse.
        if (touchIndex)
        {
            touchFinger.transform.localScale = new Vector3(150f, 150f, 1f);
            touchClick.transform.localScale = new Vector3(119f, 93f, 1f);
            touchClick.transform.localPosition = new Vector3(530f, 55f, -1f);
        }
        else
        {
            touchFinger.transform.localScale = new Vector3(71f, 72f, 1f);
            touchClick.transform.localScale = new Vector3(69f, 43f, 1f);
            touchClick.transform.localPosition = new Vector3(588f, 15f, -1f);
        }
    }

    /// <summary>
    /// The first flip waits for touchTime from Initial (0.3 s). After that the timer restarts at
    /// 0.1 s, so later flips come every 0.1 s.
    /// </summary>
    private void ChangeTouchScreenAnimate()
    {
        if (touchTime > 0)
        {
            touchTime = TimeMachine(touchTime);
            return;
        }

        touchTime = 0.1f;
        if (touchIndex)
        {
            touchIndex = false;
        }
        else
        {
            touchIndex = true;
        }
    }

    /// <summary>
    /// Counts down newbieTouchTime, and at zero restarts it from newbieTime and flips newbieTouch.
    /// </summary>
    private void MoveTouchFinger()
    {
        if (newbieTouchTime > 0)
        {
            newbieTouchTime = TimeMachine(newbieTouchTime);
            return;
        }

        newbieTouchTime = newbieTime;
        if (newbieTouch)
        {
            newbieTouch = false;
        }
        else
        {
            newbieTouch = true;
        }

    }

    /// <summary>
    /// Returns the timer reduced by this frame's delta time. Callers store the result, and the
    /// value can go below zero.
    /// </summary>
    private float TimeMachine(float times)
    {
        times -= Time.deltaTime;
        return times;
    }

    /// <summary>
    /// Updates the shoe bar only while the run GUI is open. At or below 0.2 fill (energy 30 of 150)
    /// it shows the red background.
    /// </summary>
    private void TimeShoesEnergy()
    {
        if (!openGui)
        {
            return;
        }

        userShoes.fillAmount = runGUIScript.GetBootEnergy() / 150f;
        if (userShoes.fillAmount <= 0.2f)
        {
            imgShoesBGRed.SetActive(true);
        }
        else
        {
            imgShoesBGRed.SetActive(false);
        }

        // While the clearing screen is open, the end of the street is not triggered again.
        if (openReward)
        {
            return;
        }

        if (userShoes.fillAmount <= 0)
        {
            streetScript.GoEndStreet();
        }
    }

    private void ShowHitGUI(bool open)
    {
        foreach (GameObject ob in hitGO)
        {
            ob.SetActive(open);
        }
    }

    /// <summary>
    /// Clamps to four digits and writes them starting from the ones digit. For example, 352 on four
    /// sprites gives "2", "5", "3", "0". Digits beyond the sprite count are dropped.
    /// </summary>
    private void DrawPlayerLv()
    {
        int num = runGUIScript.GetPlayerLevel();
        if (10000 <= num)
        {
            num = 9999;
        }

        foreach (UISlicedSprite lv in uiSPLv)
        {
            lv.spriteName = (num % 10).ToString();
            num = num / 10;
        }
    }

    /// <summary>
    /// Skill keys of 0 are skipped. The rest fill the skill slots in the order UserSkillList
    /// enumerates them. Slots without a skill get "icon_none", a disabled bar and a hidden button.
    /// </summary>
    public void InitialPlayerSkill()
    {
        List<int> keyLst = new List<int>();
        foreach (KeyValuePair<int, string> pKeyValue in storeDataScript.UserSkillList)
        {
            if (pKeyValue.Key != 0)
            {
                keyLst.Add(pKeyValue.Key);
            }
        }

        for (int iLen = 0; iLen < imgSkill.Length; iLen++)
        {
            UISlicedSprite skill = imgSkill[iLen].GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
            if (keyLst.Count <= iLen)
            {
                skill.spriteName = "icon_none";
                barSkill[iLen].enabled = false;
                btnSkill[iLen].SetActive(false);
                continue;
            }

            skill.spriteName = storeDataScript.UserSkillList[keyLst[iLen]];
            barSkill[iLen].enabled = true;
            btnSkill[iLen].SetActive(true);
        }

    }

    /// <summary>
    /// Only event ids 1 to 3 show an icon. Any other id returns before anything changes.
    /// </summary>
    private void ShowEvent(int iEventGID)
    {
        if (!icnEvent)
        {
            return;
        }

        string spName = string.Empty;
        switch (iEventGID)
        {
            case 1:
                spName = "icon_event_01";
                break;
            case 2:
                spName = "icon_event_02";
                break;
            case 3:
                spName = "icon_event_03";
                break;
            default:
                return;
        }

        UISprite ui = icnEvent.GetComponent<UISprite>();
        if (!ui)
        {
            return;
        }

        ui.spriteName = spName;
        icnEvent.SetActive(true);
        eventTime = 3; //Show 3 Second
    }

    /// <summary>
    /// Counts eventTime down while it is positive, and hides the icon on the frame it reaches zero.
    /// </summary>
    private void DrawEvent()
    {
        if (eventTime <= 0)
        {
            return;
        }

        eventTime -= Time.deltaTime;
        if (eventTime <= 0)
        {
            if (icnEvent)
            {
                icnEvent.SetActive(false);
            }
        }
    }

    /// <summary>
    /// These helpers toggle a whole panel together with all of its children.
    /// </summary>
    public void ShowUIBottomLeft(bool isVisibled)
    {
        screenBLGO.SetActiveRecursively(isVisibled);
    }

    public void ShowUITopLeft(bool isVisibled)
    {
        screenTLGO.SetActiveRecursively(isVisibled);
    }

    public void ShowUITopLeft2(bool isVisibled)
    {
        screenTL2GO.SetActiveRecursively(isVisibled);
    }

    public void ShowUITopRight(bool isVisibled)
    {
        screenTRGO.SetActiveRecursively(isVisibled);
    }

    public void ShowUILeft(bool isVisibled)
    {
        screenLtGO.SetActiveRecursively(isVisibled);
    }

    public void ShowUIPass(bool isVisibled)
    {
        screenPauseGO.SetActiveRecursively(isVisibled);
    }

    /// <summary>
    /// openGui is set before DrawCollect and DrawPlayerClass because both check it.
    /// </summary>
    public void ShowRunGUI(bool open)
    {
        foreach (GameObject ob in guiGO)
        {
            ob.SetActiveRecursively(open);
        }
        collectBG.SetActive(open);

        openGui = open;

        DrawCollect();
        DrawPlayerClass();
        // The boss objects are switched off before the top-left toggle and set to open after it,
        // so they end up matching open whatever that recursive call does to them.
        foreach (GameObject ob in bossGO)
        {
            ob.SetActive(false);
        }

        if (!runGUIScript.GetImmortal())
        {
            ShowUITopLeft2(open);
        }

        foreach (GameObject ob in bossGO)
        {
            ob.SetActive(open);
        }

        // The right panel is switched on whether the GUI opens or closes.
        screenRtGO.SetActive(true);
        if (openGui)
        {
            InitialPlayerSkill();
        }
        else
        {
            ShowClearingUI(open);
        }
    }

    /// <summary>
    /// Shows the rush-mode layout: rush skills on, first skill icon swapped to "icon_skill2", side,
    /// top and pause panels shown, boss objects hidden.
    /// </summary>
    public void ShowRushGUI()
    {
        for (int iLen = 0; iLen < rushSkillList.Length; iLen++)
        {
            GameObject ob = rushSkillList[iLen];
            if (ob)
            {
                ob.SetActive(true);
            }
        }

        if (imgSkill.Length > 0)
        {
            UISlicedSprite skill = imgSkill[0].GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
            if (skill)
            {
                skill.spriteName = "icon_skill2";
            }
        }

        screenLtGO.SetActive(true);
        screenRtGO.SetActive(true);
        ShowUITopRight(true);

        foreach (GameObject ob in bossGO)
        {
            ob.SetActive(false);
        }

        ShowUITopLeft2(true);
        ShowUIPass(true);
    }

    /// <summary>
    /// Immortal mode uses the default clearing display. Otherwise the second clearing object is
    /// passed in. openReward records the state so that TimeShoesEnergy stops ending the street
    /// while it is shown.
    /// </summary>
    public void ShowClearingUI(bool open)
    {
        if (runGUIScript.GetImmortal())
        {
            clearingScript.ShowUI(open);
        }
        else
        {
            clearingScript.ShowUI(open, clearingScript.clearing2GO, false);
        }

        openReward = open;
    }

    public void ShowContinueUI()
    {
        if (continueGO)
        {
            continueGO.SetActive(true);
        }
    }

    /// <summary>
    /// The exp getter's value goes straight into the bar's fill.
    /// </summary>
    private void DrawPlayerExp()
    {
        float play_exp = runGUIScript.GetExpBar();
        userExp.fillAmount = play_exp;
    }

    /// <summary>
    /// Places the boss bike marker at the player marker's world position, offset in x by the bike
    /// distance. It needs both markers assigned.
    /// </summary>
    private void DrawBike()
    {
        if (bikePlayerDistance && bikeBossDistance)
        {
            Vector3 bikeRuner = bikePlayerDistance.transform.position;
            bikeRuner.x = bikeRuner.x + runGUIScript.GetBikeDistance();
            bikeBossDistance.transform.position = bikeRuner;
        }
    }

    /// <summary>
    /// Character 0 is skipped and characters 1 to 6 become the six digits. For example, 1000123
    /// shows 0,0,0,1,2,3. The string needs at least seven characters.
    /// </summary>
    private void DrawDistance()
    {
        string sDis = runGUIScript.GetDistance().ToString();
        uiSPDistance1.spriteName = sDis.Substring(1, 1);
        uiSPDistance2.spriteName = sDis.Substring(2, 1);
        uiSPDistance3.spriteName = sDis.Substring(3, 1);
        uiSPDistance4.spriteName = sDis.Substring(4, 1);
        uiSPDistance5.spriteName = sDis.Substring(5, 1);
        uiSPDistance6.spriteName = sDis.Substring(6, 1);
    }

    /// <summary>
    /// Same scheme with seven digits from characters 1 to 7. For example, 10000250 shows 0000250.
    /// The icon becomes a full money bag when CheckMoney is true, and a coin otherwise.
    /// </summary>
    private void DrawMoneyBar()
    {
        string smoney = runGUIScript.GetMoney().ToString();
        uiSPMoney1.spriteName = smoney[1].ToString();
        uiSPMoney2.spriteName = smoney[2].ToString();
        uiSPMoney3.spriteName = smoney[3].ToString();
        uiSPMoney4.spriteName = smoney[4].ToString();
        uiSPMoney5.spriteName = smoney[5].ToString();
        uiSPMoney6.spriteName = smoney[6].ToString();
        uiSPMoney7.spriteName = smoney[7].ToString();

        if (runGUIScript.CheckMoney())
        {
            if (uiSPMoneyIcon)
            {
                uiSPMoneyIcon.spriteName = "icon_MoneyBag_Full";
            }
        }
        else
        {
            if (uiSPMoneyIcon)
            {
                uiSPMoneyIcon.spriteName = "coin";
            }
        }
    }

    private void DrawBossHp()
    {
        float playBossHp = runGUIScript.GetBossHp();
        uiFSBossHp.fillAmount = playBossHp;

        // Adding 101 keeps three characters for 0 to 898 kills, and characters 1 and 2 are the
        // tens and ones digits. For example, 5 kills gives "106", which shows "0" and "6".
        string sBossNum = (runGUIScript.GetKillBoss() + 101).ToString();
        uiSPBossNum1.spriteName = sBossNum[1].ToString();
        uiSPBossNum2.spriteName = sBossNum[2].ToString();
    }

    /// <summary>
    /// The sprite component is looked up again on every redraw, and the icon name comes from the
    /// stored player data.
    /// </summary>
    private void DrawShoesIcon()
    {
        uiSPShoes = imgShoes.GetComponent(typeof(UISprite)) as UISprite;
        uiSPShoes.spriteName = storeDataScript.UserShoesIcon;
    }

    /// <summary>
    /// Same digit split as DrawPlayerLv, ones digit first.
    /// </summary>
    private void DrawAtkBar()
    {
        int nAtk = runGUIScript.GetAtk();
        if (10000 <= nAtk) //max 9999 atk
        {
            nAtk = 9999;
        }

        foreach (UISlicedSprite atk in uiSPAtk)
        {
            atk.spriteName = (nAtk % 10).ToString();
            nAtk = nAtk / 10;
        }
    }

    /// <summary>
    /// Zero defence shows every slot as "Red_0" in place of plain digits.
    /// </summary>
    private void DrawDefBar()
    {
        int nDef = runGUIScript.GetDef();
        if (nDef == 0)
        {
            foreach (UISlicedSprite def in uiSPDef)
            {
                def.spriteName = "Red_0";
            }
            return;
        }

        if (10000 <= nDef) //max 9999 def
        {
            nDef = 9999;
        }

        foreach (UISlicedSprite def in uiSPDef)
        {
            def.spriteName = (nDef % 10).ToString();
            nDef = nDef / 10;
        }
    }

    /// <summary>
    /// Initial runs first, so the HUD is reset before any scene load. The menu camera is enabled
    /// before each load.
    /// </summary>
    public void ClickBtnMenu(string name)
    {
        Initial();
        switch (name)
        {
            case "BtnStore":
                ResetSkybox();
                if (loadMenuGO)
                {
                    loadMenuGO.camera.enabled = true;
                }
                Application.LoadLevel("PreStore");
                break;
            case "BtnGod":
                ResetSkybox();
                runGUIScript.OpenGodChoice();
                clearingScript.GodChoice();
                if (loadMenuGO)
                {
                    loadMenuGO.camera.enabled = true;
                }
                Application.LoadLevel("GoBackMain");
                break;
            case "FbBtn":
            case "TiwtterBtn":
                Debug.Log("BTN " + name + " is not ready!!!");
                break;
            case "btnQuit_Imm":
                ResetSkybox();
                if (loadMenuGO)
                {
                    loadMenuGO.camera.enabled = true;
                }
                // The _Imm quit and the plain back both store StartMenu 1, and the other two store
                // 0. Everything else about the four cases is the same.
                PlayerPrefs.SetInt("StartMenu", 1);
                Application.LoadLevel("GoBackMain");
                break;
            case "btnQuit":
                ResetSkybox();
                if (loadMenuGO)
                {
                    loadMenuGO.camera.enabled = true;
                }
                PlayerPrefs.SetInt("StartMenu", 0);
                Application.LoadLevel("GoBackMain");
                break;
            case "BtnBack_Imm":
                ResetSkybox();
                if (loadMenuGO)
                {
                    loadMenuGO.camera.enabled = true;
                }
                PlayerPrefs.SetInt("StartMenu", 0);
                Application.LoadLevel("GoBackMain");
                break;
            case "BtnBack":
                ResetSkybox();
                if (loadMenuGO)
                {
                    loadMenuGO.camera.enabled = true;
                }
                PlayerPrefs.SetInt("StartMenu", 1);
                Application.LoadLevel("GoBackMain");
                break;
            case "BtnReplay":
                //FixVisitPageGoogle For Android Google Play
                int intPlayed = PlayerPrefs.GetInt("UserPlayed", 5);
                PlayerPrefs.SetInt("UserPlayed", intPlayed + 1);
                // Replay loads no scene. It only restores the saved immortal level, age and class
                // into runGUI, with class defaulting to 0.
                if (runGUIScript)
                {
                    runGUIScript.SetGodLevel(PlayerPrefs.GetInt("Immortal_user_level"));
                    runGUIScript.SetGodAge(PlayerPrefs.GetInt("Immortal_user_age"));
                    runGUIScript.SetClass(PlayerPrefs.GetInt("Immortal_user_class", 0));
                }
                break;
            default:
                break;
        }
    }
}
