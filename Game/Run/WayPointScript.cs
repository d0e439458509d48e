/*
 * Lays out items, coins, blocks and mobs along a street segment's waypoints, and tracks each
 * spawned object so they can be destroyed together. A height table keeps three lanes per waypoint,
 * and blocks raise the heights around them so later awards float over them. SetAwardObject rolls
 * an award type for the game mode, resets the table, places blocks unless mobs were rolled, then
 * walks the waypoints spawning items, coin runs or mobs. SetAwardObjectByType instead fills all
 * three lanes at every second marked waypoint, and ReleaseAwardObject destroys everything tracked.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

[Serializable]
public class WayPointScript : MonoBehaviour
{
    public Transform[] g_WayPoints;

    public Transform g_EnterPoints;

    public Transform g_ExitPoints;

    public int g_ItemCount = 4;

    /// <summary>
    /// Percent pass mark for coin runs: a roll of 0–99 must not exceed it, so 80 passes 81 of 100
    /// rolls.
    /// </summary>
    public int g_MoneyProb = 80;

    /// <summary>
    /// Sideways offset of the two outer lanes from the centre lane.
    /// </summary>
    public float g_AwardDiff = 0.8f;

    public bool[] g_HasItem;

    public bool[] g_HasBlock;

    public float[] g_AwardBaseList;

    /// <summary>
    /// Three heights per waypoint, indexed waypoint * 3 + lane, used as the vertical offset of
    /// spawned awards.
    /// </summary>
    private float[] g_AwardHighList;

    /// <summary>
    /// The cap for any table height; g_AwardHalfHigh is the raise applied to the rows on either
    /// side of a block.
    /// </summary>
    private float g_AwardMaxHigh = 10;

    private float g_AwardHalfHigh = 5;

    private ResourceScript g_ResourceScript;

    private StreetSelectScript g_StreetSelScript;

    /// <summary>
    /// Holds every object spawned here or passed to AddAward, so ReleaseAwardObject can destroy
    /// them.
    /// </summary>
    private Array g_AwardAssetList = new Array();

    /// <summary>
    /// The rolled award type is 0 for items, 1 for coin runs and 2 for mobs; g_iAwardThreshold is
    /// that type's pass mark.
    /// </summary>
    private int g_iAwardType;

    private int g_iAwardThreshold;

    private Transform g_NextPoint;

    private int g_NextPointIndex;

    // Methods
    public virtual void Awake()
    {
        var mainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
        g_ResourceScript = mainScript.GetResourceScript();
        g_StreetSelScript = mainScript.GetStreetSelScript();
        // Sized here, before Start runs, at three lanes per waypoint.
        g_AwardHighList = new float[g_WayPoints.Length*3];
    }

    public virtual void Start()
    {
        // With no waypoints the component disables itself; otherwise the marker meshes on the
        // waypoints and on the enter and exit points are hidden, so they serve only as positions.
        if (g_WayPoints.Length <= 0)
        {
            Debug.Log("No waypoint found!!");
            enabled = false;
        }
        else
        {
            var length = g_WayPoints.Length;
            for (var i = 0; i < length; i++)
            {
                var meshRenderer = (MeshRenderer) g_WayPoints[i].GetComponent(typeof (MeshRenderer));
                if (meshRenderer != null)
                    meshRenderer.enabled = false;
            }

            MeshRenderer pointRenderer = null;
            pointRenderer = (MeshRenderer) g_EnterPoints.GetComponent(typeof (MeshRenderer));
            if (pointRenderer != null)
                pointRenderer.enabled = false;
            pointRenderer = (MeshRenderer) g_ExitPoints.GetComponent(typeof (MeshRenderer));
            if (pointRenderer != null)
                pointRenderer.enabled = false;
        }
    }

    private void SetAwardHigh(int awardInx, float high)
    {
        // Indices past the table are ignored, and the sum is clamped to g_AwardMaxHigh, so
        // overlapping raises stop at 10.
        if (g_AwardHighList.Length <= awardInx)
            return;
        g_AwardHighList[awardInx] = g_AwardHighList[awardInx] + high;
        if (!(g_AwardMaxHigh >= g_AwardHighList[awardInx]))
            g_AwardHighList[awardInx] = g_AwardMaxHigh;
    }

    private void SetAwardData(GameObject awardObj, int wayPointIndx, int awardDir, float awardHigh)
    {
        // The last waypoint is never used as a spawn point, nor are indices past the end.
        if (g_WayPoints.Length <= wayPointIndx + 1)
            return;
        awardObj.transform.parent = g_WayPoints[wayPointIndx].parent;
        awardObj.transform.position = g_WayPoints[wayPointIndx].position;
        awardObj.transform.rotation = g_WayPoints[wayPointIndx].rotation;
        var itemPositionScript = (ItemPositionScript) awardObj.GetComponent("ItemPositionScript");
        if (itemPositionScript == null)
            return;
        // Lane 0 shifts left by g_AwardDiff, lane 1 shifts right, and any other lane (2 from the
        // callers) stays centred.
        var lane = awardDir;
        if (lane == 0)
            itemPositionScript.SetPosition(-g_AwardDiff, awardHigh);
        else if (lane == 1)
            itemPositionScript.SetPosition(g_AwardDiff, awardHigh);
        else
            itemPositionScript.SetPosition(0f, awardHigh);
    }

    private void InitialAwardHighTable()
    {
        // Heights come from g_AwardBaseList only when it has one entry per waypoint, each copied
        // to all three lanes; for example, bases {0, 2} give {0,0,0, 2,2,2}. A length mismatch
        // zeroes the whole table.
        if (g_AwardBaseList.Length != g_WayPoints.Length)
        {
            var length = g_AwardHighList.Length;
            for (var i = 0; i < length; i++)
                g_AwardHighList[i] = (float) 0;
        }
        else
        {
            for (var j = 0; j < g_AwardBaseList.Length; j++)
            {
                var rowIndx = j*3;
                g_AwardHighList[rowIndx] = g_AwardBaseList[j];
                g_AwardHighList[rowIndx + 1] = g_AwardBaseList[j];
                g_AwardHighList[rowIndx + 2] = g_AwardBaseList[j];
            }
        }
    }

    private void SetBlock()
    {
        int endIndx = g_WayPoints.Length - 1;
        // The first and last waypoints are skipped, so the rows i - 1 and i + 1 raised below
        // always exist.
        for (var i = 1; i < endIndx; i++)
        {
            if (!HasBlock(i))
            {
                continue;
            }
            var blockName = g_StreetSelScript.GetBlock();
            if (string.IsNullOrEmpty(blockName))
                continue;
            var lane = Random.Range(0, 3);
            var awardObj = g_ResourceScript.LoadResourceAsGameObject(blockName);
            SetAwardData(awardObj, i, lane, 0);
            g_AwardAssetList.Add(awardObj);
            // Example: a block at waypoint 2 in lane 1 adds 5 at index 4, 10 at index 7 and 5 at
            // index 10, so awards in that lane rise over it.
            SetAwardHigh((i - 1)*3 + lane, g_AwardHalfHigh);
            SetAwardHigh(i*3 + lane, g_AwardMaxHigh);
            SetAwardHigh((i + 1)*3 + lane, g_AwardHalfHigh);
            // Together with the loop increment, the next waypoint checked after a placed block is
            // i + 5; an unmarked slot or an empty block name moves on by one.
            i += 4;
        }
    }

    private void SetBraveAwardMode()
    {
        // Integer Random.Range excludes the upper bound, so the roll is 1–11: items 3 in 11, coins
        // 3 in 11, mobs 5 in 11.
        switch (Random.Range(1, 12))
        {
            case 1:
            case 2:
            case 3:
                g_iAwardType = 0;
                g_iAwardThreshold = g_ItemCount;
                break;

            case 4:
            case 5:
            case 6:
                g_iAwardType = 1;
                g_iAwardThreshold = g_MoneyProb;
                break;

            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                g_iAwardType = 2;
                g_iAwardThreshold = 20;
                break;
        }
    }

    private void SetRunAwardMode()
    {
        // The roll is 1–8: coins 3 in 8 and mobs 5 in 8; this mode never picks items.
        switch (Random.Range(1, 9))
        {
            case 1:
            case 2:
            case 3:
                g_iAwardType = 1;
                g_iAwardThreshold = g_MoneyProb;
                break;

            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                g_iAwardType = 2;
                g_iAwardThreshold = 20;
                break;
        }
    }

    private void SetBikeAwardMode()
    {
        // The roll is 1–10: coins 8 in 10 and mobs 2 in 10.
        switch (Random.Range(1, 11))
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                g_iAwardType = 1;
                g_iAwardThreshold = g_MoneyProb;
                break;

            case 9:
            case 10:
                g_iAwardType = 2;
                g_iAwardThreshold = 20;
                break;
        }
    }

    public virtual void SetAwardObject(GameMode GameMode)
    {
        // At least two waypoints are needed, and modes other than Normal, Rush and Bike, such as
        // Present, spawn nothing.
        if (g_WayPoints.Length <= 1)
            return;
        switch (GameMode)
        {
            case GameMode.Normal:
                SetBraveAwardMode();
                break;

            case GameMode.Rush:
                SetRunAwardMode();
                break;

            case GameMode.Bike:
                SetBikeAwardMode();
                break;

            default:
                return;
        }
        InitialAwardHighTable();
        // Blocks and mobs are never combined; when mobs are rolled, the HasBlock markers decide
        // where mobs may appear instead.
        if (g_iAwardType != 2)
            SetBlock();
        int index;
        GameObject awardObj = null;
        string awardName = null;
        var endIndx = g_WayPoints.Length - 1;
        for (index = 0; index < endIndx; index++)
        {
            switch (g_iAwardType)
            {
                case 0:
                    if (!HasItem(index))
                    {
                        continue;
                    }
                    // The roll covers the waypoints left and is compared with a shrinking budget.
                    // Example: endIndx 10, index 2 and budget 4 give a roll of 0–7 that passes on
                    // 0–4. Each pass lowers the budget even if the load later fails, and once the
                    // budget is below 0 nothing passes, so at most g_ItemCount + 1 items are
                    // tried.
                    var random = Random.Range(0, endIndx - index);
                    if (g_iAwardThreshold < random)
                        continue;
                    g_iAwardThreshold--;
                    break;

                case 1:
                    if (!HasItem(index))
                    {
                        continue;
                    }
                    random = Random.Range(0, 100);
                    if (g_iAwardThreshold < random)
                        continue;
                    break;

                default:
                    if (!HasBlock(index))
                    {
                        continue;
                    }
                    random = Random.Range(0, 100);
                    if (g_iAwardThreshold < random)
                        continue;
                    break;
            }
            // The lane is picked once per slot, and its height is read after blocks have raised
            // the table.
            var lane = Random.Range(0, 3);
            var awardHigh = g_AwardHighList[(index*3) + lane];
            switch (g_iAwardType)
            {
                case 0:
                    awardName = g_StreetSelScript.GetItemObj();
                    awardObj = g_ResourceScript.LoadResourceAsGameObject(awardName);
                    if (!(awardObj))
                    {
                        continue;
                    }
                    SetAwardData(awardObj, index, lane, awardHigh);
                    g_AwardAssetList.Add(awardObj);
                    break;

                case 1:
                    // A coin run starts only when index + 3 is below endIndx, then lays 3 to 7
                    // coins on consecutive waypoints in the same lane, stopping early at endIndx
                    // or on a failed load. It advances index itself, so the loop's own increment
                    // leaves one waypoint empty after each run.
                    if (endIndx <= index + 3)
                        continue;
                    var moneyCount = Random.Range(3, 8);
                    while ((moneyCount != 0) && (index < endIndx))
                    {
                        awardName = g_StreetSelScript.GetMoney();
                        awardObj = g_ResourceScript.LoadResourceAsGameObject(awardName);
                        if (!(awardObj))
                        {
                            break;
                        }
                        else
                        {
                            SetAwardData(awardObj, index, lane, g_AwardHighList[(index*3) + lane]);
                            g_AwardAssetList.Add(awardObj);
                            moneyCount--;
                            index++;
                        }
                    }
                    break;

                default:
                    awardName = g_StreetSelScript.GetMob();
                    awardObj = g_ResourceScript.LoadResourceAsGameObject(awardName);
                    if (!(awardObj))
                    {
                        continue;
                    }
                    // Mobs sit at height 0 whatever the table says, and are turned 180 degrees
                    // about Y relative to their waypoint.
                    SetAwardData(awardObj, index, lane, 0);
                    awardObj.transform.rotation = awardObj.transform.rotation*Quaternion.Euler(0f, 180f, 0f);
                    g_AwardAssetList.Add(awardObj);
                    break;

            }
        }
    }

    public virtual void SetAwardObjectByType(int itemType)
    {
        if (g_WayPoints.Length <= 1)
            return;
        // Resets the table to base heights; no blocks are placed on this path, so the heights stay
        // unraised.
        InitialAwardHighTable();
        GameObject awardObj = null;
        int index;
        string awardName = null;
        int indxStep;
        switch (itemType)
        {
            case 1:
                // Every supported type visits every second waypoint, and any other type spawns
                // nothing.
                indxStep = 2;
                break;

            case 2:
                indxStep = 2;
                break;

            case 3:
                indxStep = 2;
                break;

            default:
                return;

        }
        var endIndx = g_WayPoints.Length - 1;
        for (index = 0; index < endIndx; index += indxStep)
        {
            if (!HasItem(index))
            {
                continue;
            }
            switch (itemType)
            {
                case 1:
                    awardName = g_StreetSelScript.GetMoney();
                    break;

                case 2:
                    awardName = g_StreetSelScript.GetMob();
                    break;

                case 3:
                    awardName = g_StreetSelScript.GetEquipObj();
                    break;

                default:
                    return;

            }
            var rowIndx = index*3;
            // One object per lane, so each chosen waypoint gets a full row of three.
            for (var i = 0; i < 3; i++)
            {
                var awardHigh = g_AwardHighList[rowIndx + i];
                awardObj = g_ResourceScript.LoadResourceAsGameObject(awardName);
                if (!(awardObj))
                {
                    continue;
                }
                SetAwardData(awardObj, index, i, awardHigh);
                if (itemType == 2)
                    awardObj.transform.rotation = awardObj.transform.rotation* Quaternion.Euler(0f, 180f, 0f);
                g_AwardAssetList.Add(awardObj);
            }
        }
    }

    public virtual void ReleaseAwardObject()
    {
        // Entries that are not already GameObjects are coerced to one, null or destroyed entries
        // are skipped, and the list is emptied in every case.
        if (g_AwardAssetList != null)
        {
            var awardEnumerator = UnityRuntimeServices.GetEnumerator(g_AwardAssetList);
            while (awardEnumerator.MoveNext())
            {
                var awardEntry = awardEnumerator.Current;
                if (!(awardEntry is GameObject))
                    awardEntry = RuntimeServices.Coerce(awardEntry, typeof (GameObject));
                var awardObj = (GameObject) awardEntry;
                if (awardObj == null)
                {
                }
                else
                {
                    Destroy(awardObj);
                    UnityRuntimeServices.Update(awardEnumerator, awardObj);
                }
            }
        }
        g_AwardAssetList.Clear();
    }

    public virtual Transform GetEnterPoint()
    {
        return g_EnterPoints;
    }


    public virtual Transform GetExitPoint()
    {
        return g_ExitPoints;
    }


    public virtual int GetWayPointCount()
    {
        return g_WayPoints.Length;
    }


    public virtual Transform GetWayPoint(int movIndx)
    {
        // An index past the end returns null instead of throwing.
        return g_WayPoints.Length > movIndx ? g_WayPoints[movIndx] : null;
    }


    public virtual bool HasBlock(int blockIndx)
    {
        // Returns false when the array is unset or too short, so waypoints without a marker
        // default to no block; HasItem follows the same rule.
        return
            g_HasBlock != null ? g_HasBlock.Length > blockIndx ? g_HasBlock[blockIndx] : false : false;
    }


    public virtual bool HasItem(int ItemIndx)
    {
        return
            g_HasItem != null ? g_HasItem.Length > ItemIndx ? g_HasItem[ItemIndx] : false : false;
    }


    public virtual float GetAwardDiff()
    {
        return g_AwardDiff;
    }


    public virtual void AddAward(GameObject awardObj)
    {
        if (awardObj == null)
            return;
        // Parented like the street's contents and tracked, so ReleaseAwardObject destroys it too.
        awardObj.transform.parent = g_EnterPoints.parent;
        g_AwardAssetList.Add(awardObj);
    }

    public virtual void Main()
    {
    }
}
