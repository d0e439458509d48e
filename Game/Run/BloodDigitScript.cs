/*
 * Spawns floating number sprites above a target and runs the damage math behind them. The Add
 * methods split a value into decimal digits and load one digit object per digit; info numbers also
 * get a sign icon and a type icon. Each object is appended to a shared list and laid out in a row
 * along the camera's right axis. Update then raises each entry, turns it toward the camera and
 * destroys it when its life runs out. CalcDamage applies damage to the boss and records whether
 * the hit was critical, and the next AddBloodDigit call reads that flag to paint its digits red
 * and double their size.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BloodDigitScript : MonoBehaviour
{
    /* 血量數字圖片 */
    public Texture2D[]						g_BloodDigitImage;
    public Texture2D[]						g_PluseDigitImage;
    public Texture2D[]						g_MinusDigitImage;
    public Texture2D[]						g_TypeImage;
    public Texture2D						g_PluseImage;
    public Texture2D						g_MinusImage;
    /* 血滴列表 */
    private UnityScript.Lang.Array			g_BloodList = new UnityScript.Lang.Array();
    /* 資源 */
    private ResourceScript					g_ResourceScript;
    /* 淡入淡出 */
    private FadeOutScript					g_FadeOutScript;
    /* 主角 */
    private FrontWallScript					g_streetScript;
    /* GUI簡稱主要物件 */
    private runGUI							g_GuiScript;
    /* 頭像主要物件 */
    private	AvatorScript					g_AvatorScript;
    public float                            g_Speed = 5.0f;
    /// <summary>
    /// Seconds each spawned digit lives before Update removes and destroys it.
    /// </summary>
    public float                            g_Life = 1;
    /// <summary>
    /// Horizontal step between damage digits, along the camera's right axis.
    /// </summary>
    public float							g_Diff	  = 9.0f;
    /// <summary>
    /// AddBloodDigit places each digit at a random height between this and g_MaxHigh along the
    /// target's up axis.
    /// </summary>
    public float							g_MinHigh = 10.0f;
    public float							g_MaxHigh = 13.0f;
    /// <summary>
    /// Set by CalcDamage and read by AddBloodDigit, so a damage number shows as critical only when
    /// CalcDamage ran before it.
    /// </summary>
    private bool                            g_isCritical = false;
    /// <summary>
    /// Height step for info rows: each AddInfoDigit call raises its row by this times 3, then
    /// counts it down 3, 2, 1 and back to 3, so three quick calls land at 9, 6 and 3 units instead
    /// of overlapping.
    /// </summary>
    private int                             g_startHigh = 3;
    
    /******************************************/
    public void Start () 
    {
        // All shared scripts are fetched from the main camera's RunPGMainScript; the Add methods
        // and CalcDamage use them, so Start must have run first.
        RunPGMainScript mainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
        g_ResourceScript = mainScript.GetResourceScript();
        g_GuiScript = mainScript.GetGuiScript();
        g_AvatorScript = mainScript.GetAvatorScript();
        g_FadeOutScript = mainScript.GetFadeOutScript();
        g_streetScript = mainScript.GetStreetScript();
    }

	/******************************************/
    public void Update ()
    {
        int i = 0;
        int iLen = g_BloodList.length;
        // One rise distance for every entry this frame, e.g. speed 5 at 0.02 s per frame rises 0.1
        // units.
        float fDistance = g_Speed * Time.deltaTime;
        while (i < iLen)
        {
            cBloodDigit val = (cBloodDigit)g_BloodList[i];
            // Null entries are dropped without advancing i, since RemoveAt shifts the next entry
            // into slot i.
            if (val == null)
            {
                g_BloodList.RemoveAt(i);
                --iLen;
                continue;
            }
            val.m_Life -= Time.deltaTime;
            // An expired entry is removed and its object destroyed; i stays put for the same
            // shifting reason.
            if (val.m_Life <= 0)
            {
                g_BloodList.RemoveAt(i);
                if (val.m_BloodObj)
                    Destroy(val.m_BloodObj);
                val.m_BloodObj = null;
                --iLen;
            }
            else
            {
                if (val.m_BloodObj == null)
                    continue;
                if (val.m_BloodObj.transform == null)
                    continue;
                // Moves along the up vector stored at spawn, in world space, so the row keeps its
                // direction even if the target turns later.
                val.m_BloodObj.transform.Translate(val.m_Up * fDistance, Space.World);
                Vector3 cameraPosition = Camera.mainCamera.transform.position;
                Vector3 lookrotation = cameraPosition - val.m_BloodObj.transform.position;
                // Points the sprite's forward axis at the camera every frame.
                val.m_BloodObj.transform.rotation = Quaternion.LookRotation(lookrotation);
                ++i;
            }
        }
    }

    /******************************************/
    public void AddInfoDigit (Transform targatObj, int digit, int type)
    {   
        cBloodDigit digitScr = null;
        MeshRenderer metrial = null;
        // Type indexes g_TypeImage; an index past its end ends the call before anything is
        // spawned.
        if (g_TypeImage.Length <= type) return;
        // The old length marks where this call's new entries start, which the layout loop relies
        // on.
        int iLen = g_BloodList.length;
        bool isPluse = true; if (digit < 0) { isPluse = false; digit = -digit; }
        // Digits come out least significant first, e.g. 47 yields 7 then 4.
        int iCnt = 0; while (0 < digit) {
            int iNum = digit%10; digit /= 10;
            digitScr = new cBloodDigit();
            digitScr.m_BloodObj = g_ResourceScript.LoadResourceAsGameObject("blood/digit");
            digitScr.m_BloodObj.transform.localScale = new Vector3(2, 2, 0.025f);
            metrial = (MeshRenderer)digitScr.m_BloodObj.GetComponent(typeof(MeshRenderer));
            if (metrial) if (isPluse) metrial.materials[0].SetTexture("_MainTex", g_PluseDigitImage[iNum]);
                         else         metrial.materials[0].SetTexture("_MainTex", g_MinusDigitImage[iNum]);
            digitScr.m_Life = g_Life;
            g_BloodList.Add(digitScr); iCnt ++;
        }
        // A value of zero yields no digits, so nothing is shown, not even the sign or type icon.
        if (iCnt == 0) return;
        digitScr = new cBloodDigit();
        digitScr.m_BloodObj = g_ResourceScript.LoadResourceAsGameObject("blood/digit");
        digitScr.m_BloodObj.transform.localScale = new Vector3(1, 1, 0.025f);
        metrial = (MeshRenderer)digitScr.m_BloodObj.GetComponent(typeof(MeshRenderer));
        if (metrial) if (isPluse) metrial.materials[0].SetTexture("_MainTex", g_PluseImage);
                     else         metrial.materials[0].SetTexture("_MainTex", g_MinusImage);
        digitScr.m_Life = g_Life;
        g_BloodList.Add(digitScr); iCnt ++;

        digitScr = new cBloodDigit();
        digitScr.m_BloodObj = g_ResourceScript.LoadResourceAsGameObject("blood/digit");
        digitScr.m_BloodObj.transform.localScale = new Vector3(3.5f, 3.5f, 0.025f);
        metrial = (MeshRenderer)digitScr.m_BloodObj.GetComponent(typeof(MeshRenderer));
        if (metrial) metrial.materials[0].SetTexture("_MainTex", g_TypeImage[type]);
        digitScr.m_Life = g_Life;
        g_BloodList.Add(digitScr); iCnt ++;

        Vector3 upVec = targatObj.TransformDirection(Vector3.up);
        Vector3 rightVec = Camera.mainCamera.transform.TransformDirection(Vector3.right);
        // Walks the new entries in append order with index counting down from half the count, so
        // the first entry sits furthest right. For 47 the four entries 7, 4, sign and type get
        // index 2, 1, 0 and -1 in steps of 2.5 units, which reads type, sign, 4, 7 from left to
        // right.
        int index = iCnt/2; while (0 < iCnt) {
            digitScr = (cBloodDigit)g_BloodList[iLen];
            digitScr.m_Up = upVec;
            digitScr.m_BloodObj.transform.position = targatObj.position + rightVec * index * 2.5f;
            digitScr.m_BloodObj.transform.position = digitScr.m_BloodObj.transform.position + digitScr.m_Up * g_startHigh * 3;
            index --; iCnt --; iLen ++;
        }

        g_startHigh --;
        if (g_startHigh == 0) g_startHigh = 3;
    }

    /******************************************/
    public void AddBloodDigit (Transform targatObj, int digit)
    {
        bool hy = true;

        cBloodDigit digitScr = null;
        int iLen = g_BloodList.length;
        int iCnt = 0; while (0 < digit) {
            int iNum = digit%10;
            if (g_BloodDigitImage.Length <= iNum) continue;
            digit /= 10;
            digitScr = new cBloodDigit();
            digitScr.m_BloodObj = g_ResourceScript.LoadResourceAsGameObject("blood/digit");
            MeshRenderer metrial = (MeshRenderer)digitScr.m_BloodObj.GetComponent(typeof(MeshRenderer));
            if (metrial) {
                metrial.materials[0].SetTexture("_MainTex", g_BloodDigitImage[iNum]);
                // Critical hits turn the digit red and double its scale; the row spacing below is
                // doubled to match.
                if (g_isCritical == hy) {
                    Color color = metrial.materials[0].color;
                    color.r = 1.0f;
                    color.g = 0.0f;
                    color.b = 0.0f;
                    metrial.materials[0].color = color;
                    digitScr.m_BloodObj.transform.localScale = digitScr.m_BloodObj.transform.localScale * 2.0f;
                }
            }
            digitScr.m_Life = g_Life;
            g_BloodList.Add(digitScr); iCnt ++;
        }
        if (iCnt == 0) return;
        Vector3 upVec = targatObj.TransformDirection(Vector3.up);
        Vector3 rightVec = Camera.mainCamera.transform.TransformDirection(Vector3.right);
        if (g_isCritical == hy) rightVec = rightVec * 2.0f;
        // Same placement as AddInfoDigit: for 123 the entries 3, 2, 1 get index 1, 0, -1, so 3
        // lands g_Diff to the right and 1 lands g_Diff to the left.
        int index = iCnt/2; while (0 < iCnt) {
            digitScr = (cBloodDigit)g_BloodList[iLen];
            digitScr.m_Up = upVec;
            digitScr.m_BloodObj.transform.position = targatObj.position + rightVec * index * g_Diff;
            // The height is drawn per digit, so the digits of one number sit at slightly different
            // heights.
            digitScr.m_BloodObj.transform.position = digitScr.m_BloodObj.transform.position + digitScr.m_Up * UnityEngine.Random.Range(g_MinHigh, g_MaxHigh);
            index --; iCnt --; iLen ++;
        }
    }

    /******************************************/
    public int CalcDamage()
    {
        int damage = 0;
        // Base critical chance in percent, raised by the avatar and capped at 70.
        int critical = 15;
		// Critical multiplier in percent: 220 means a critical hit deals 2.2 times damage, before
		// avatar additions.
		int CriticalCode = 220;
        /* 玩家能量傷害計算 */
        int plusGrade = 0;
        // Random.Range with integer bounds excludes the maximum, so Range(1, 2) always returns 1.
        // A level of 2500 gives (2500 - 2000) / 100 + 2000 = 2005; levels below 2000 use the level
        // itself.
        if (g_GuiScript.GetPlayerLevel() >= 2000)
            plusGrade = (g_GuiScript.GetPlayerLevel() - 2000) / 100 + 2000 * UnityEngine.Random.Range(1, 2);
        else
            plusGrade = g_GuiScript.GetPlayerLevel() * UnityEngine.Random.Range(1, 2);
        /* 屬性加成 */
        int atkPropertyBonus = 0;
        /* 頭像屬性傷害計算 */
        if (g_AvatorScript) atkPropertyBonus = g_AvatorScript.GetAtkPropertyBonus();
        if (g_GuiScript)
        {
            // Base formula is 30 plus attack plus level grade times the avatar's property bonus,
            // which stays 0 without an avatar.
            damage = 30 + g_GuiScript.GetAtk() + plusGrade * atkPropertyBonus;
            if (g_AvatorScript)
            {
                // Avatar property damage is a percent increase, e.g. 25 turns 100 damage into 125;
                // the cast truncates.
                damage = (int)(damage * ((100.0f + g_AvatorScript.GetAtkPropertyDamage()) / 100.0f));
                critical += g_AvatorScript.GetAtkPropertyCritical();
                if (70 < critical) critical = 70;
				CriticalCode += g_AvatorScript.GetAtkPropertyCriticalDamage();
            }
			
            if (UnityEngine.Random.Range(0, 100) < critical)
            {
                // Multiplies before dividing in integer math, e.g. 100 * 220 / 100 = 220.
                damage = damage * CriticalCode/100;
                g_isCritical = true;
            }
            else g_isCritical = false;

            // The thousands part of the class code picks the attacker's class; class 0 always
            // takes a 0.8 penalty.
            int bossClass = g_GuiScript.GetClassCode() / 1000;
            if (bossClass == 0) { damage = (int)(damage * 0.8f); }
            else {
                // The difference from the boss class picks the modifier: 0 leaves damage
                // unchanged, -1 or 2 cuts it to 0.8, and any other difference raises it to 1.2.
                // For example, class 2 against boss class 3 gives -1 and 80% damage.
                int atkopt = bossClass - g_GuiScript.GetBossClass(0);
                if (atkopt == 0) {}
                else if ((atkopt == -1) || (atkopt ==  2)) damage = (int)(damage * 0.8f);
                else damage = (int)(damage * 1.2f);
            }

            g_GuiScript.DamageBossHp(damage);
        }
        // Every damage calculation also triggers the boom flash on the effect plane.
        if (g_FadeOutScript) g_FadeOutScript.ShowFightBoom();

        return damage;
    }

    /******************************************/
    public void HitCombo(int iHitCount)
    {
        // Damage is applied inside CalcDamage, so its return value is not needed here; each hit
        // also updates the GUI's critical tracking and plays the hit sound.
        int i = 0; for (i = 0; i < iHitCount; i ++) { CalcDamage();
            /* 自我增長辦識資料增加 */
            if (g_GuiScript) g_GuiScript.CalculateCritical();
            /* 撞擊音效播放 */
            if (g_streetScript) g_streetScript.PlayHitSE();
        }
    }

    /******************************************/
    public int MoneyAttack(int iPower)
    {
        // Only money above 10,000,000 counts toward the attack, but ClearMoney empties all of it
        // either way.
        int mMoney = g_GuiScript.GetMoney() - 10000000;
        if (mMoney < 0) mMoney = 0;
        g_GuiScript.ClearMoney();
        mMoney = mMoney * iPower;
        int bossHp = g_GuiScript.GetBossCurHp();
        // Capped one below the boss's current HP, so this attack alone never finishes the boss;
        // e.g. 500 spare money at power 3 gives 1500, cut to 999 against a boss with 1000 HP.
        if (bossHp <= mMoney) mMoney = bossHp - 1;
        g_GuiScript.DamageBossHp(mMoney); return mMoney;
    }
}
