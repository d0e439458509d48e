/*
 * Runs a runner stage's scrolling track and its boss. Four street segments in g_StreetList form a
 * ring: slot 1 holds the player, and each frame OnRunProcess moves every ready street against the
 * player's travel. When a street's waypoints run out, OnShiftStreet rotates the ring and reloads
 * slot 3. The boss runs its own waypoint walk on the same streets, with states for falling in,
 * running under a stun timer and flying after a knockout. Start must run first, then
 * InitialStreet, then SetStart(true), because Update and OnShiftStreet do nothing until g_isStart
 * is set.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

 [Serializable]
public partial class FrontWallScript : MonoBehaviour
{
    RunPGMainScript g_MainScript = null;

    ResourceScript g_ResourceScript = null;

    StreetSelectScript g_StreetSelectScript = null;

    FadeOutScript g_FadeOutScript = null;

    runGUI g_GuiScript = null;

    BloodDigitScript g_BloodScript = null;

    AvatorScript g_AvatorScript = null;

    /// <summary>
    /// Ring of street segments. Slot 1 is the player's street, slot 2 comes next and slot 3 is
    /// rebuilt on each shift; InitialStreet fills all four before any other method indexes them.
    /// </summary>
    cStreetPack[] g_StreetList = new cStreetPack[4];

    GameObject g_GateObj = null;

    GameObject g_BossObj = null;

    /// <summary>
    /// Lets the running boss roll for mob throws; set only when the boss lands after falling in,
    /// and cleared when an end street is queued and on bike-mode street shifts.
    /// </summary>
    bool g_isThrowMob = false;

    /// <summary>
    /// Set when an end street is queued in OnShiftStreet and cleared by LeaveEndStreet, so reaching
    /// the end street twice without a knockout moves to the FinalChance stage.
    /// </summary>
    bool g_isGoEnding = false;

    bool g_isReady = false;

    bool g_isStart = false;

    bool g_isGoJobStreet = false;

    cRunnerState g_playerState = null;

    cRunnerState g_bossState = null;

    /// <summary>
    /// Height still left for the boss to fall; InitialBossObj sets it to 50 and the fall branch of
    /// OnBossProcess drains it.
    /// </summary>
    float g_bossHigh = 50;

    bool g_isBossRunning = false;

    bool g_isBossKnockOut = false;

    /// <summary>
    /// Countdown in seconds to the boss's next throw roll; reset to 1 after each roll.
    /// </summary>
    float g_BossWaitTime = 1;

    /// <summary>
    /// The boss does not run while this is zero or above; it counts down each frame in
    /// OnBossProcess.
    /// </summary>
    float g_BossStunTime = 0;

    /// <summary>
    /// Boss lane, kept between -1 and 1 by OnBossShiftStreet.
    /// </summary>
    int g_BossPosIndx = 0;

    /// <summary>
    /// World-space sideways offset of the boss lane, 8 units per lane step, added to each boss move
    /// target.
    /// </summary>
    Vector3 g_BossDiff = Vector3.zero;

    public float g_BossStunParam = 14;

    GameObject g_BossShadow = null;

    /// <summary>
    /// Start position and axes saved by BossFly; OnBossProcess builds the knockout flight path from
    /// them.
    /// </summary>
    public Vector3 g_flyStartPos = new Vector3();
    public Vector3 g_flyforward = new Vector3();
    public Vector3 g_flyup = new Vector3();
    public float g_flyTime = 0.0f;

    public Transform g_FlySE = null;

    AudioSource g_FlyAS = null;

    public Transform g_HitSE = null;

    AudioSource g_HitAS = null;

    /// <summary>
    /// Destroy is delayed by one second, so the street's object stays in the scene for that long
    /// after Release.
    /// </summary>
    private void ReleaseStreet(cStreetPack streetData)
    {
        if(streetData.m_Transform)
            Destroy(streetData.m_Object, 1);

        streetData.Release();
    }


	// Use this for initialization
	virtual public void Start ()
    {
        // Looks up the main script on the main camera and gets the resource, GUI, blood and avatar
        // scripts through it; the other two scripts must be on this same object.
        g_MainScript = (RunPGMainScript)(Camera.mainCamera.GetComponent("RunPGMainScript"));

        g_ResourceScript = g_MainScript.GetResourceScript();

        g_StreetSelectScript = (StreetSelectScript)(this.GetComponent("StreetSelectScript"));

        g_FadeOutScript = (FadeOutScript)(this.GetComponent("FadeOutScript"));

        g_GuiScript = g_MainScript.GetGuiScript();

        g_BloodScript = g_MainScript.GetBloodScript();

        g_AvatorScript = g_MainScript.GetAvatorScript();

        // Audio sources are fetched only when the sound transforms are assigned, and PlayHitSE and
        // PlayFlySE skip a missing source.
        if (g_FlySE)
            g_FlyAS = (AudioSource)g_FlySE.GetComponent("AudioSource");

        if (g_HitSE)
            g_HitAS = (AudioSource)g_HitSE.GetComponent("AudioSource");
    }
	
    virtual public void OnMove(Vector3 movDirection)
    {
        // Moving the world instead of the player: each loaded street is shifted by the negative
        // step. Children such as the gate and a parented boss move with their street.
        foreach (cStreetPack streetItem in g_StreetList)
            if (streetItem.m_Ready == true)
                streetItem.m_Transform.Translate(-movDirection, Space.World);
    }

    virtual public void OnShiftStreet()
    {
        // Shifts are ignored until SetStart(true), even when OnRunProcess runs out of waypoints.
        if (!g_isStart)
            return;

        ReleaseGate();

        string nextStreetName = null;
        bool bChkAward = true;

        // Picks the next street. A finished wanted goal ends the stage with success. A pending job
        // street, or an end street queued while a boss is alive, is loaded into slot 3 ahead of
        // the rotation, so after the shift it becomes slot 2, the next street. The new slot 3 (the
        // old slot 0) is then reloaded with nextStreetName, which is reassigned to a normal street
        // for that reason.
        if (g_GuiScript.CheckWantedComplete() == true)
        {
            g_MainScript.SetSuccess(true);
            g_MainScript.GotoStage(GameStage.Ending);

            nextStreetName = g_StreetSelectScript.GetStreetObj();

            g_StreetList[2].m_BossReBirth = false;
            g_StreetList[3].m_BossReBirth = false;

            bChkAward = false;
        }
        else if (g_isGoJobStreet == true)
        {
            nextStreetName = g_StreetSelectScript.GetJobStreetName();

            ReleaseStreet(g_StreetList[3]);
            g_StreetList[3].LoadData(nextStreetName, g_ResourceScript);
            g_StreetList[3].PostConnect(g_StreetList[0]);

            bChkAward = false;

            g_StreetList[2].m_BossReBirth = false;
            g_StreetList[3].m_BossReBirth = false;

            nextStreetName = g_StreetSelectScript.GetStreetObj();

            g_isGoJobStreet = false;
        }
        else if (g_StreetSelectScript.IsGoEndStreet() == true &&
            g_BossObj != null)
        {
            nextStreetName = g_StreetSelectScript.GetEndStreetName();

            if (g_MainScript.GetStageIndex() == GameStage.Ending)
                bChkAward = false;

            // Reaching the end street again before the boss has been knocked out moves to
            // FinalChance and loads no second end street.
            if (g_isGoEnding == true &&
                g_isBossKnockOut == false)//if person go for wanted to the street already
            {
                g_MainScript.GotoStage(GameStage.FinalChance);

                bChkAward = false;
            }
            else
            {
                g_isGoEnding = true;
                g_isThrowMob = false;

                ReleaseStreet(g_StreetList[3]);
                g_StreetList[3].LoadData(nextStreetName, g_ResourceScript);
                g_StreetList[3].PostConnect(g_StreetList[0]);

                bChkAward = false;
            }
        }
        else
        {
            nextStreetName = g_StreetSelectScript.GetStreetObj();
            bChkAward = true;
        }

        // In bike mode a boss still on the street behind the player is moved forward before the
        // ring rotates, so it keeps pace with the shift.
        if (g_MainScript.GetGameMode() == GameMode.Bike)
        {
            if (g_bossState != null && g_BossObj != null &&
                g_bossState.m_OnStreet == g_StreetList[0])
                OnBossShiftStreet();
        }
        else if (g_MainScript.GetGameMode() == GameMode.Rush)
            g_StreetSelectScript.AddBlockProb(1);

        //shift
        cStreetPack tmpstreet = null;
        // Rotation: the old slot 3 becomes slot 2, slot 2 becomes the player's slot 1, slot 1
        // becomes slot 0 and the old slot 0 moves to slot 3, where it is released and reloaded
        // below.
        tmpstreet = g_StreetList[3];
        g_StreetList[3] = g_StreetList[0];
        g_StreetList[0] = g_StreetList[1];
        g_StreetList[1] = g_StreetList[2];
        g_StreetList[2] = tmpstreet;
        tmpstreet = null;

        g_playerState.m_OnStreet = g_StreetList[1];
        g_StreetList[1].PreConnect(g_StreetList[2]);

        //set new street
        if (bChkAward == true)
        {
            int iGID = g_GuiScript.GetStoryGID();

            if (iGID == 1)
                g_StreetList[2].m_Script.SetAwardObjectByType(1);
            else if (iGID == 2)
                g_StreetList[2].m_Script.SetAwardObjectByType(2);
            else if (iGID == 3)
                g_StreetList[2].m_Script.SetAwardObjectByType(3);
            else
                g_StreetList[2].m_Script.SetAwardObject(g_MainScript.GetGameMode());
        }

        ReleaseStreet(g_StreetList[3]);
        g_StreetList[3].LoadData(nextStreetName, g_ResourceScript);
        g_StreetList[3].PostConnect(g_StreetList[0]);

        // A boss respawns only when none exists and the player's new street allows it;
        // InitialBossObj also requires the Run stage and Normal mode.
        if (g_BossObj == null &&
            g_playerState.m_OnStreet.m_BossReBirth == true)
            InitialBossObj();
    }

    /// <summary>
    /// Resets the track for a new run: clears flags and the boss, loads four starter streets, puts
    /// the enter point of street 1 at the world origin and links the neighbours. It places the gate
    /// and, in bike mode, the bike boss, and sets g_isReady last. g_isStart stays false until
    /// SetStart is called.
    /// </summary>
    virtual public void InitialStreet()
    {
        //clear data
        g_isReady = false;
        g_isStart = false;

        if (g_BossObj != null)
        {
            Destroy(g_BossObj);
            g_BossObj = null;
        }

        //load street data
        g_StreetSelectScript.LoadStreetData();

        if (g_GuiScript)
            g_GuiScript.SetBossCount(g_StreetSelectScript.GetBossCount());

        g_BossShadow = GameObject.Find("/BossShadow");

        string nextStreetName = null;
        //initial 4 streets
        int i = 0;
        for (i = 0; i < 4; i++)
        {
            g_StreetList[i] = new cStreetPack();
            nextStreetName = g_StreetSelectScript.GetNewbieStreetObj();

            g_StreetList[i].LoadData(nextStreetName, g_ResourceScript);
        }

        //pre-translate
        Vector3 diffPos = new Vector3();
        // OnRunProcess treats the player as fixed at the origin, so only the player's street is
        // moved there; the other streets are positioned by the connect calls.
        diffPos = Vector3.zero - g_StreetList[1].m_Script.GetEnterPoint().position;
        g_StreetList[1].m_Transform.Translate(diffPos, Space.World);
        g_StreetList[1].PreConnect(g_StreetList[2]);
        g_StreetList[0].PostConnect(g_StreetList[1]);
        g_StreetList[3].PostConnect(g_StreetList[0]);

        //set first street award
        g_StreetList[2].m_Script.SetAwardObject(g_MainScript.GetGameMode());

        //alloc player pos info
        if (g_playerState == null)
            g_playerState = new cRunnerState();

        g_playerState.m_OnStreet = g_StreetList[1];
        g_playerState.m_StreetIndx = 0;
        g_playerState.m_MovDistance = 0;

        SetGate();

        g_isThrowMob = false;
        g_isReady = true;

        g_isBossRunning = false;
        g_isBossKnockOut = false;
        g_isGoJobStreet = false;
        g_isGoEnding = false;

        if (g_MainScript.GetGameMode() == GameMode.Bike)
            InitialBikeBossObj();
    }

    virtual public void ClearStreet()
    {
        // Each street is first dropped 1000 units, clear of the track, for the second its delayed
        // Destroy leaves it in the scene. The slot is then nulled, so a second call skips it.
        for (int i = 0; i < 4; i++)
        {
            if (g_StreetList[i] != null)
            {
                g_StreetList[i].m_Transform.Translate(new Vector3(0, -1000, 0), Space.World);
                ReleaseStreet(g_StreetList[i]);
                g_StreetList[i] = null;
            }
        }
    }

    virtual public void SetGate()
    {
        // Gates exist only in Normal mode.
        if (g_MainScript.GetGameMode() != GameMode.Normal)
            return;

        string gateObj = null;

        gateObj = g_StreetSelectScript.GetGate();

        ReleaseGate();

        g_GateObj = g_ResourceScript.LoadResourceAsGameObject(gateObj);

        // The gate is parented to street 0 and placed at the fourth waypoint from its end; with 20
        // waypoints that is index 16. The street needs at least four waypoints.
        int iCnt = g_StreetList[0].m_Script.GetWayPointCount();

        g_GateObj.transform.parent = g_StreetList[0].m_Transform;
        g_GateObj.transform.position = g_StreetList[0].m_Script.GetWayPoint(iCnt - 4).position;
    }

    virtual public void ReleaseGate()
    {
        if (g_GateObj != null)
        {
            Destroy(g_GateObj);
            g_GateObj = null;
        }
    }

    virtual public Transform GetBossObj()
    {
        // Returns null when no boss is alive, so callers must check the result.
        return (g_BossObj == null) ? null : g_BossObj.transform;
    }
    //=====================================================

    virtual public void InitialBossObj()
    {
        // Spawns the boss above the player's street. It starts at waypoint 10 with index 11 as its
        // next target, is lifted 50 units and turned 180 degrees for the fall. OnBossProcess drops
        // it at 100 units a second, turns it back, and starts running and throwing.
        if (g_MainScript.GetStageIndex() != GameStage.Run)
            return;

        if (g_MainScript.GetGameMode() != GameMode.Normal)
            return;

        //clear boss obj
        if (g_BossObj != null)
        {
            Destroy(g_BossObj);
            g_BossObj = null;
        }

        string bossObj = g_StreetSelectScript.GetBossName();

        // A null boss name means the street set has no boss to spawn, and nothing is changed.
        if (bossObj == null)
            return;

        if (g_bossState == null)
            g_bossState = new cRunnerState();

        g_bossState.m_OnStreet = g_playerState.m_OnStreet;
        g_bossState.m_StreetIndx = 11;
        g_bossState.m_MovDistance = 0;

        g_BossObj = g_ResourceScript.LoadResourceAsGameObject(bossObj);

        g_BossObj.transform.parent = g_bossState.m_OnStreet.m_Transform;
        Transform bossStreetPoint;
        bossStreetPoint = g_bossState.m_OnStreet.m_Script.GetWayPoint(g_bossState.m_StreetIndx - 1);
        g_BossObj.transform.position = bossStreetPoint.position;
        g_BossObj.transform.rotation = bossStreetPoint.rotation;

        g_bossHigh = 50;
        float high = g_BossObj.transform.position.y + g_bossHigh;
        Vector3 bossPos = g_BossObj.transform.position;
        bossPos.y = high;
        g_BossObj.transform.position = bossPos;

        g_BossObj.transform.rotation = g_BossObj.transform.rotation *
            Quaternion.Euler(0, 180, 0);

        g_isBossRunning = false;
        g_isBossKnockOut = false;
        g_isThrowMob = false;
        g_BossStunTime = 0;
        g_BossPosIndx = 0;
        g_BossDiff = Vector3.zero;

        if (g_BossShadow)
        {
            g_BossShadow.transform.position = g_BossObj.transform.position;
            MeshRenderer mr = (MeshRenderer)g_BossShadow.GetComponentInChildren(typeof(MeshRenderer));
            if (mr)
                mr.enabled = true;
        }

        // Maximum HP comes from the street data; the bike boss path does not set it.
        if (g_GuiScript)
            g_GuiScript.SetBossMaxHp(g_StreetSelectScript.GetBossBlood());
    }

    /// <summary>
    /// Bike-mode boss: it starts at the enter point of the player's street, already running with no
    /// fall. A three-second stun holds it in place before its first step. Throwing starts off.
    /// </summary>
    virtual public void InitialBikeBossObj()
    {
        if (g_MainScript.GetGameMode() != GameMode.Bike)
            return;

        //clear boss obj
        if (g_BossObj != null)
        {
            Destroy(g_BossObj);
            g_BossObj = null;
        }

        string bossObj = g_StreetSelectScript.GetBossName();

        if (bossObj == null)
            return;

        if (g_bossState == null)
            g_bossState = new cRunnerState();

        g_bossState.m_OnStreet = g_StreetList[1];
        g_bossState.m_StreetIndx = 0;
        g_bossState.m_MovDistance = 0;

        g_BossObj = g_ResourceScript.LoadResourceAsGameObject(bossObj);

        g_BossObj.transform.parent = g_bossState.m_OnStreet.m_Transform;
        Transform bossStreetPoint;
        bossStreetPoint = g_bossState.m_OnStreet.m_Script.GetEnterPoint();
        g_BossObj.transform.position = bossStreetPoint.position;
        g_BossObj.transform.rotation = bossStreetPoint.rotation;

        g_bossHigh = 0;

        g_isBossRunning = true;
        g_isBossKnockOut = false;
        g_isThrowMob = false;
        g_BossStunTime = 3;
        g_BossPosIndx = 0;
        g_BossDiff = Vector3.zero;

        if (g_BossShadow)
        {
            g_BossShadow.transform.position = g_BossObj.transform.position;
            MeshRenderer mr = (MeshRenderer)g_BossShadow.GetComponentInChildren(typeof(MeshRenderer));
            if (mr)
                mr.enabled = true;
        }
    }

    virtual public bool IsReady()
    {
        return g_isReady;
    }

    virtual public void SetStart(System.Object isStart)
    {
        g_isStart = (bool)isStart;
    }
    //=====================================================
    private void OnRunProcess()
    {
        float diffDistance = 2.5f;

        // When the waypoint index is already at or past the street's count there is no target;
        // OnShiftStreet normally resets the index to 0 before this happens.
        if (g_playerState.m_OnStreet.m_Script.GetWayPointCount() <= g_playerState.m_StreetIndx)
            return;

        //get street point next to player
        Transform targetPoint = g_playerState.m_OnStreet.m_Script.GetWayPoint(g_playerState.m_StreetIndx);

        //calc moveDistance
        float moveDistance = Time.deltaTime * g_MainScript.GetMoveSpeed() + g_playerState.m_MovDistance;

        bool bStopFlag = false;

        while (!bStopFlag)
        {
            // The target's position is used directly as the step, because the world is moved so
            // the player stays at the origin; once a step lands, the reached waypoint sits at the
            // origin.
            Vector3 movPosition = targetPoint.position;

            Vector3 movDirection = movPosition;
            float movNorm = movDirection.magnitude;

            //pass the moveDistance    
            if (moveDistance < movNorm)
            {
                movDirection = movDirection.normalized;
                //while moveDistance is short
                Vector3 moveDirectionWithDistance = movDirection * moveDistance; //calc moveDirection
                OnMove(moveDirectionWithDistance);
                g_playerState.m_MovDistance = 0;
                bStopFlag = true;
            }
            else
            {
                // Full step: the waypoint is reached and the rest of the distance is spent on the
                // next waypoint in the same loop, so a fast frame can pass several waypoints.
                OnMove(movDirection);

                moveDistance -= movNorm;

                g_playerState.m_StreetIndx++;

                // Every second waypoint gives 3 experience, and the GUI may answer with a
                // level-up. Each waypoint adds (int)2.5f, which is 2, to the distance.
                if (g_playerState.m_StreetIndx % 2 == 0)
                {
                    int iExpAdd = 3;
                    if (g_GuiScript.AdjustExpPoint(iExpAdd) == true)
                        g_MainScript.ShowLevelUp();
                }
                g_GuiScript.AdjustDistance((int)diffDistance);

                // At the street's end the leftover distance is saved for the next frame and the
                // ring is shifted; the player then starts the new slot 1 at index 0.
                if (g_playerState.m_OnStreet.m_Script.GetWayPointCount() <= g_playerState.m_StreetIndx)
                {
                    bStopFlag = true;
                    g_playerState.m_StreetIndx = 0;
                    g_playerState.m_MovDistance = moveDistance;
                    OnShiftStreet();
                }
                else
                {
                    targetPoint = g_playerState.m_OnStreet.m_Script.GetWayPoint(g_playerState.m_StreetIndx);
                    // The main script is given the rotation of the next waypoint, so the player
                    // turns before reaching it.
                    g_MainScript.OnRotate(targetPoint.rotation);
                }
            }
        }
    }

    //=====================================================
    private void OnBossShiftStreet()
    {
        // Moves the boss onto the street after it and may change its lane. In bike mode a boss on
        // the upcoming street ends the stage as a failure. In other modes a boss on slot 2 or 3
        // stays put, so it waits at its street's end until the ring rotates.
        if (g_MainScript.GetGameMode() == GameMode.Bike)
        {
            if (g_bossState.m_OnStreet == g_StreetList[0])
                g_isThrowMob = false;
            else
            {
                if (g_bossState.m_OnStreet == g_StreetList[2])//if boss catch player, trigger stage ending
                {
                    g_MainScript.SetSuccess(false);
                    g_MainScript.GotoStage(GameStage.Ending);
                    return;
                }

                g_isThrowMob = false;
            }
        }
        else
        {
            if (g_bossState.m_OnStreet == g_StreetList[2] ||
                g_bossState.m_OnStreet == g_StreetList[3])
                return;
        }

        g_bossState.m_OnStreet = g_bossState.m_OnStreet.m_PostStreet;
        g_BossObj.transform.parent = g_bossState.m_OnStreet.m_Transform;
        g_bossState.m_StreetIndx = 0;

        // Range(-1, 2) returns -1, 0 or 1, and 0 keeps the lane. The sum must stay within -1..1:
        // from lane 1 a roll of 1 gives 2 and is dropped, while a roll of -1 gives lane 0 and a
        // zero offset.
        int iLineAdd = UnityEngine.Random.Range(-1, 2);
        if (iLineAdd == 0)
            return;

        iLineAdd += g_BossPosIndx;

        if (2 > iLineAdd && iLineAdd > -2)
        {
            Vector3 lineAddDiff = new Vector3();
            lineAddDiff = g_BossObj.transform.TransformDirection(Vector3.right);
            g_BossPosIndx = iLineAdd;
            g_BossDiff = lineAddDiff * g_BossPosIndx * 8;
        }
    }

    private void OnBossRun()
    {
        // At the end of its street the boss only tries to change street; in Normal mode on slots 2
        // or 3 this repeats each frame while it waits.
        if (g_bossState.m_OnStreet.m_Script.GetWayPointCount() <= g_bossState.m_StreetIndx)
        {
            OnBossShiftStreet();
            return;
        }

        //get street point next to player
        Transform targetPoint = g_bossState.m_OnStreet.m_Script.GetWayPoint(g_bossState.m_StreetIndx);

        //calc moveDistance
        float moveDistance = Time.deltaTime * g_StreetSelectScript.GetBossSpeed() + g_bossState.m_MovDistance;

        bool bStopFlag = false;
        bool bPosChk = false;

        while (!bStopFlag)
        {
            Vector3 bossPoint = targetPoint.position;
            // Target is the waypoint moved sideways by the lane offset, so the boss follows its
            // lane instead of the centre line.
            Vector3 movDirection = bossPoint - g_BossObj.transform.position + g_BossDiff;
            float movNorm = movDirection.magnitude;

            //pass the moveDistance    
            if (moveDistance < movNorm)
            {
                movDirection = movDirection.normalized;
                //while moveDistance is short
                Vector3 moveDirectionWithDistance = movDirection * moveDistance; //calc moveDirection
                g_BossObj.transform.Translate(moveDirectionWithDistance, Space.World);
                g_bossState.m_MovDistance = 0;
                bStopFlag = true;
            }
            else
            {
                //move to 
                g_BossObj.transform.Translate(movDirection, Space.World);

                //reset boss rotation
                g_BossObj.transform.rotation = targetPoint.rotation;

                moveDistance -= movNorm;

                g_bossState.m_StreetIndx++;

                bPosChk = true;

                // Unlike the player, the boss changes street before its leftover is stored, since
                // OnBossShiftStreet resets only the index.
                if (g_bossState.m_OnStreet.m_Script.GetWayPointCount() <= g_bossState.m_StreetIndx)
                {
                    bStopFlag = true;
                    OnBossShiftStreet();
                    g_bossState.m_MovDistance = moveDistance;
                }
                else
                    targetPoint = g_bossState.m_OnStreet.m_Script.GetWayPoint(g_bossState.m_StreetIndx);
            }
        }

        if (g_BossShadow)
            g_BossShadow.transform.position = g_BossObj.transform.position;

        // Bike mode updates the GUI distance bar only on frames when the boss reached at least one
        // waypoint.
        if (g_MainScript.GetGameMode() == GameMode.Bike)
        {
            if (bPosChk == true)
                CalcDistance();
        }
    }

    private void OnBossProcess()
    {
        if (g_BossObj == null)
            return;

        // Three states: flying after a knockout, running, and falling in from height.
        if (g_isBossKnockOut == true)
        {
            //do fly
            g_flyTime += Time.deltaTime;
            // s = 2t, so the flight lasts 0.5 seconds as s goes 0 to 1. Forward travel is s times
            // (300 minus start z). The up offset is a quadratic Bezier of start y, 50 and 35,
            // because 1 - 2s + s*s is (1-s) squared; at s = 0.5 it is start y times 0.25 plus 25
            // plus 8.75.
            float get_distance = g_flyTime * 2.0f;
            g_BossObj.transform.position = g_flyStartPos + (300 - g_flyStartPos.z) * get_distance * g_flyforward;
            float high = get_distance * get_distance;
            g_BossObj.transform.position = g_BossObj.transform.position + (g_flyStartPos.y * (1 - 2 * get_distance + high) + 2 * get_distance * (1 - get_distance) * 50 + high * 35) * g_flyup;

            //call knock if 
            if (0.5f <= g_flyTime)
                KnockOutBoss(20);
        }
        else if (g_isBossRunning == true)
        {
            // A stunned boss neither moves nor throws; stun counts down until it drops below zero.
            if (g_BossStunTime < 0)
            {
                OnBossRun();

                //boss throw mob with random time
                if (g_BossWaitTime <= Time.deltaTime &&
                    g_isThrowMob == true)//let player have opportunity for skill
                {
                    int iThrowProp = 30;//mob prop
                    if (g_AvatorScript)
                        iThrowProp += g_AvatorScript.GetAtkPropertyMobProb();

                    if (UnityEngine.Random.Range(0, 100) < iThrowProp)
                        BossThrowMob();

                    g_BossWaitTime = 1;
                }
                else
                    g_BossWaitTime -= Time.deltaTime;
            }
            else
                g_BossStunTime -= Time.deltaTime;

            // Restarts the run animation whenever another clip such as mk_hit or mk_panting has
            // ended, stun included.
            if (g_BossObj.animation.isPlaying == false)
                g_BossObj.animation.Play("mk_run");
        }
        else
        {
            // Fall speed is 100 units a second along the boss's up axis. The last step moves only
            // the height left, so the boss lands exactly on the track before turning back and
            // starting to run.
            float movHigh = Time.deltaTime * 100;
            Vector3 yAxis = g_BossObj.transform.TransformDirection(Vector3.up);
            if (g_bossHigh <= movHigh)
            {
                g_BossObj.transform.position = g_BossObj.transform.position -
                    g_bossHigh * yAxis;

                g_bossHigh = 0;

                g_BossObj.transform.rotation = g_BossObj.transform.rotation *
                    Quaternion.Euler(0, 180, 0);

                if (g_BossObj.animation)
                    g_BossObj.animation.Play("mk_run");

                g_isBossRunning = true;
                g_isBossKnockOut = false;
                g_isThrowMob = true;
            }
            else
            {
                //do fall
                g_BossObj.transform.position = g_BossObj.transform.position -
                    movHigh * yAxis;

                g_bossHigh -= movHigh;
            }
        }
    }

    //=====================================================
    virtual public void BossThrowItem()
    {
        // Hit reaction: sound, hit animation and a short effect always play. Money, energy and a
        // kill count follow only when the boss's street reports an item at the boss's waypoint.
        if (g_BossObj == null)
            return;

        PlayHitSE();

        if (g_BossObj.animation)
            g_BossObj.animation.Play("mk_hit");

        StartCoroutine(ShowHitEffect());

        if (g_bossState.m_OnStreet.m_Script.HasItem(g_bossState.m_StreetIndx) == false)
            return;

        if (g_GuiScript && g_AvatorScript)
        {
            g_GuiScript.AdjustMoney(g_AvatorScript.GetAtkPropertyMoney());

            int iEngUp = g_AvatorScript.GetAtkPropertyEnergy();

            if (iEngUp != 0 && g_MainScript)
            {
                g_MainScript.ShowInfo(2, iEngUp);
                g_GuiScript.AdjustBootEnergy(iEngUp);
            }

            g_GuiScript.AdjustKillMobs(1);
        }

        int iItemPro = 50;//item propbility
        if(g_AvatorScript)
            iItemPro += g_AvatorScript.GetAtkPropertyItemProb();

        // Returns when the roll is iItemPro or more. An item is thrown only on rolls below
        // iItemPro, so with no bonus it drops half the time.
        if (UnityEngine.Random.Range(0, 100) >= iItemPro)
            return;

        string throwItemName = g_StreetSelectScript.GetItemObj();

        GameObject pThrowItem = g_ResourceScript.LoadResourceAsGameObject(throwItemName);
        if (pThrowItem == null)
            return;

        ItemPositionScript posScript = (ItemPositionScript)pThrowItem.GetComponent("ItemPositionScript");
        if (posScript == null)
        {
            Destroy(pThrowItem);
            return;
        }

        // Subtracting the lane offset puts the item on the street's centre line; it then gets a
        // random lane offset of -1, 0 or 1 award spacings.
        pThrowItem.transform.position = g_BossObj.transform.position - g_BossDiff;
        pThrowItem.transform.rotation = g_BossObj.transform.rotation;

        float offsetX = UnityEngine.Random.Range(-1, 2) * g_bossState.m_OnStreet.m_Script.GetAwardDiff();
        posScript.SetPosition(offsetX, 0);

        g_bossState.m_OnStreet.m_Script.AddAward(pThrowItem);

        //calc stun time
        g_BossStunTime = CalcStunTime();

        if (g_AvatorScript)
            g_BossStunTime += g_AvatorScript.GetAtkPropertyStun();

        posScript.StartCoroutine(posScript.ThrowItem());
    }

    // The act's attack list mixes mobs ("mob/...") and boss skills ("skill/BossSkill_..."); the
    // weighted pick decides which one the boss throws.
    virtual public void BossThrowMob()
    {
        if (g_BossObj == null || g_StreetSelectScript == null)
            return;

        string throwName = g_StreetSelectScript.GetSkill();
        if (throwName == null)
            return;

        // Anything not starting with "skill/" is loaded as a mob.
        if (throwName.StartsWith("skill/"))
            BossSkill(throwName);
        else
            BossMob(throwName);
    }

    virtual public void BossMob(string mobName)
    {
        GameObject pThrowItem = g_ResourceScript.LoadResourceAsGameObject(mobName);
        if (pThrowItem == null)
            return;

        ItemPositionScript posScript = (ItemPositionScript)pThrowItem.GetComponent("ItemPositionScript");
        if (posScript == null)
        {
            Destroy(pThrowItem);
            return;
        }

        // Like thrown items, the mob starts at the boss's centre-line position; it is turned to
        // face the other way. With boss lane 1, offsetX is minus one award spacing.
        pThrowItem.transform.position = g_BossObj.transform.position - g_BossDiff;
        pThrowItem.transform.rotation = g_BossObj.transform.rotation * Quaternion.Euler(0, 180, 0);

        float offsetX = -g_BossPosIndx * g_bossState.m_OnStreet.m_Script.GetAwardDiff();
        posScript.SetPosition(offsetX, 0);

        g_bossState.m_OnStreet.m_Script.AddAward(pThrowItem);

        posScript.StartCoroutine(posScript.ThrowItem());
    }

    virtual public void BossSkill(string skillName)
    {
        GameObject pThrowSkill = g_ResourceScript.LoadResourceAsGameObject(skillName);
        if (pThrowSkill == null)
            return;

        BossSkillScript posScript = (BossSkillScript)pThrowSkill.GetComponent("BossSkillScript");
        if (posScript == null)
        {
            Destroy(pThrowSkill);
            return;
        }

        // The skill script is given the boss transform and the player's move position and runs its
        // own coroutine.
        posScript.StartCoroutine(posScript.Initial(g_BossObj.transform, 
            g_MainScript.GetMovPosition()));
    }

    virtual public void BossFly()
    {
        if (g_BossObj == null)
            return;

        // Ignored while a flight is already running, so the start frame is not overwritten.
        if (g_isBossKnockOut == true)
            return;

        //static
        g_BossObj.transform.parent = null;

        g_flyStartPos = g_BossObj.transform.position;
        g_flyforward = g_BossObj.transform.TransformDirection(Vector3.forward);
        g_flyup = g_BossObj.transform.TransformDirection(Vector3.up);
        g_flyTime = 0.0f;

        PlayFlySE();

        g_isBossKnockOut = true;
    }

    virtual public void KnockOutBoss(int flyPoint)
    {
        // Ends the flight state first, so OnBossProcess returns to the running branch even if the
        // later checks return early.
        g_isBossKnockOut = false;

        if (g_BossObj == null)
            return;

        if (g_GuiScript == null)
            return;

        LeaveEndStreet();

        // At zero HP the boss dies. Otherwise it is moved flyPoint waypoints ahead of its index,
        // possibly onto later streets, and stunned.
        if (g_GuiScript.GetBossHp() == 0)
        {
            StartCoroutine(BossDead());
        }
        else
        {
            flyPoint += g_bossState.m_StreetIndx;

            // Example: index 15 on a 20-waypoint street with flyPoint 20 gives 35, then 15 on the
            // next street. If the next street is slot 3 the boss stops on the current street's
            // last waypoint, which also ends the loop.
            while (g_bossState.m_OnStreet.m_Script.GetWayPointCount() <= flyPoint)
            {
                flyPoint -= g_bossState.m_OnStreet.m_Script.GetWayPointCount();

                if (g_bossState.m_OnStreet.m_PostStreet == g_StreetList[3])
                    flyPoint = g_bossState.m_OnStreet.m_Script.GetWayPointCount() - 1;
                else
                    g_bossState.m_OnStreet = g_bossState.m_OnStreet.m_PostStreet;
            }

            //reset street
            g_bossState.m_MovDistance = 0;
            g_bossState.m_StreetIndx = flyPoint;
            g_BossPosIndx = 0;
            g_BossDiff = Vector3.zero;

            // Reparenting to the street undoes BossFly's unparenting, so the boss moves with the
            // track again; the lane is reset to the centre.
            g_BossObj.transform.parent = g_bossState.m_OnStreet.m_Transform;
            g_BossObj.transform.position = g_bossState.m_OnStreet.m_Script.GetWayPoint(g_bossState.m_StreetIndx).position;

            if (g_BossShadow)
                g_BossShadow.transform.position = g_BossObj.transform.position;

            //set kock out time
            g_BossStunTime = CalcStunTime();

            if(g_BossObj.animation)
                g_BossObj.animation.Play("mk_panting");
        }
    }
    //=====================================================
    virtual public void LeaveEndStreet()
    {
        // Undoes end-street settings: camera yaw back to 0 and attack lock off. Clearing
        // g_isGoEnding lets a later end street be queued as new.
        if (g_MainScript)
        {
            g_MainScript.SetCameraEulerYaw(0.0f);
            g_MainScript.SetAttackLock(false);
        }

        g_isGoEnding = false;

        if(g_StreetSelectScript)
            g_StreetSelectScript.LeaveEndStreet();
    }
    //=====================================================
    virtual public void AddBossStun(float stunTime)
    {
        // Adds to the stun time left.
        g_BossStunTime += stunTime;
    }
    //=====================================================
    virtual public void Update()
    {
        // The boss updates before the player each frame, so a street shift from the player's move
        // is seen by the boss only on the next frame.
        if (!g_isStart)
            return;

        if (g_MainScript == null)
            return;

        if(g_MainScript.IsGamePass() == true)
            return;

        OnBossProcess();

        OnRunProcess();
    }
    //=====================================================
    IEnumerator BossDead()
    {
        // Boss death runs as a coroutine so the act-end case can wait one second before the
        // ending. Event text and the kill-boss count are sent after that wait.
        if (g_BossObj)
        {
            Destroy(g_BossObj);
            g_BossObj = null;
        }

        int iAddBonus = g_StreetSelectScript.GetKillBossBonus();
        g_GuiScript.AddBonus(iAddBonus);

        g_MainScript.ShowInfo(3, iAddBonus);

        if (g_BossShadow)
        {
            MeshRenderer shadowMeshRender = (MeshRenderer)g_BossShadow.GetComponentInChildren(typeof(MeshRenderer));
            if (shadowMeshRender)
                shadowMeshRender.enabled = false;
        }

        if (g_MainScript)
            g_MainScript.ShowInfo(2, 30);

        if (g_GuiScript)
            g_GuiScript.AdjustBootEnergy(30);

        // Raises block probability by 2 after a boss kill.
        g_StreetSelectScript.AddBlockProb(2);//mostly boss bike and rush next enter fail

        if (g_GuiScript)
        {
            if (g_StreetSelectScript.isActEnd() == true)
            {
                yield return new WaitForSeconds(1.0f);

                g_MainScript.SetSuccess(true);

                g_MainScript.GotoStage(GameStage.Ending);
            }
            else if (g_GuiScript.IsJobUpAbled() == true)
                g_isGoJobStreet = true;

            g_GuiScript.AdjustEvent("擊倒鼠王。");
            g_GuiScript.AdjustKillBoss(1);
        }
    }

    float CalcStunTime()
    {
        if (g_MainScript == null)
            return 0;

        float basMovForward = g_MainScript.GetBaseMoveSpeed();

        // Stun seconds are g_BossStunParam divided by the base move speed; with 14 and a speed of
        // 7 this is 2 seconds. A zero speed gives no stun.
        return basMovForward == 0 ? 0 : g_BossStunParam / basMovForward;
    }

    void CalcDistance()
    {
        if (g_BossObj == null)
            return;

        int iDistance = 0;

        // Waypoint gap, boss minus player. Boss on the street before the player's: boss index
        // minus its street's count minus player index, for example 5 - 20 - 3 = -18. Boss on a
        // later street: the player's remaining waypoints plus the boss index.
        if (g_bossState.m_OnStreet == g_playerState.m_OnStreet)
            iDistance = g_bossState.m_StreetIndx - g_playerState.m_StreetIndx;
        else if (g_bossState.m_OnStreet.m_PostStreet == g_playerState.m_OnStreet)
            iDistance = g_bossState.m_StreetIndx - g_bossState.m_OnStreet.m_Script.GetWayPointCount()
                - g_playerState.m_StreetIndx;
        else
            iDistance = g_playerState.m_OnStreet.m_Script.GetWayPointCount() - g_playerState.m_StreetIndx
                + g_bossState.m_StreetIndx;

        if (g_GuiScript)
        {
            // The gap is divided by 40 and clamped to ±0.5 for the GUI bar; -18 gives -0.45.
            float fDitance = iDistance / 40f;

            if (fDitance < -0.5f)
                fDitance = -0.5f;
            else if (fDitance > 0.5f)
                fDitance = 0.5f;

            g_GuiScript.SetBikeDistance(fDitance);
        }
    }

    IEnumerator ShowHitEffect()
    {
        if (g_BossObj == null)
            yield break;

        GameObject hitObj = g_ResourceScript.LoadResourceAsGameObject("effect/HitEffect");
        if (hitObj == null)
            yield break;

        if (hitObj.transform)
        {
            // The effect is placed 15 to 25 units above the boss, up to 5 units sideways and 20
            // units behind it; the integer Range excludes its upper bound. It is turned to face
            // the camera.
            Vector3 upAxis = g_BossObj.transform.TransformDirection(Vector3.up);
            Vector3 rightAxis = g_BossObj.transform.TransformDirection(Vector3.right);
            Vector3 backwardAxis = g_BossObj.transform.TransformDirection(Vector3.forward);

            hitObj.transform.position = g_BossObj.transform.position;
            hitObj.transform.position += upAxis * UnityEngine.Random.Range(15, 26);
            hitObj.transform.position += rightAxis * UnityEngine.Random.Range(-5, 6);
            hitObj.transform.position -= backwardAxis * 20;
            Vector3 direction = Camera.mainCamera.transform.position - hitObj.transform.position;
            hitObj.transform.rotation = Quaternion.LookRotation(direction);
        }

        // The effect is destroyed after half a second.
        yield return new WaitForSeconds(0.5f);

        Destroy(hitObj);
    }

    virtual public void PlayHitSE()
    {
        if (g_HitAS)
            g_HitAS.Play();
    }

    virtual public void PlayFlySE()
    {
        if (g_FlyAS)
            g_FlyAS.Play();
    }


}
