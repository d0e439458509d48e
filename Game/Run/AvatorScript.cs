/*
 * Assembles a character doll from separately loaded parts. A part name and serial become a
 * resource path; the loaded prefab's skinned mesh is copied onto a renderer under g_Target,
 * rebound to that doll's own bones, and given a texture chosen by index. g_AvatorPartTable owns
 * the loaded source objects and g_SMRTable the per-part renderers on the doll, so both must stay
 * in step. Awake must run before any loading. A four-field code string records sex, face and hair
 * so a look can be rebuilt, and attack and defence numbers are stored alongside.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class AvatorScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Doll root: new part renderers are parented here, and its transforms form the bone list used
    /// for rebinding.
    /// </summary>
    public UnityEngine.Transform g_Target;

    public UnityEngine.Transform g_ResourceMgr;

    private ResourceScript g_ResourceScript;

    /// <summary>
    /// Part name to cAvatorPart; at most one entry per part, because AddAvatorPart destroys and
    /// removes any previous entry first.
    /// </summary>
    private Hashtable g_AvatorPartTable = new Hashtable();

    /// <summary>
    /// Every Transform under g_Target, including g_Target itself, cached once in Awake and matched
    /// by name when rebinding part meshes.
    /// </summary>
    private UnityEngine.Component[] g_Hips;

    /// <summary>
    /// Part name to the SkinnedMeshRenderer on a child of g_Target. Entries outlive part swaps and
    /// are only cleared by ReleaseAvatorDoll.
    /// </summary>
    private Hashtable g_SMRTable = new Hashtable();

    public UnityEngine.Transform g_WeaponPosHandR;

    /// <summary>
    /// Prefix for face, hair, armor and accessory names; stays "m" until GetAvatorSexy,
    /// SetAvatorSexy or a doll code overwrites it.
    /// </summary>
    private string g_AvatorSexy = "m";

    private bool g_isReady;

    private stAtkProperty g_PlayerAtkProperty;

    private stDefProperty g_PlayerDefProperty;

    /// <summary>
    /// True while the suit is shown and the other parts hidden; stops SetSuit repeating and gates
    /// the visibility swap in BreakArmor.
    /// </summary>
    private bool g_isEquipSuit;

    private bool g_isShowHead;

    /// <summary>
    /// Builds the name shared by mesh and texture paths. With sex "f", part "hair" and serial "001"
    /// it gives "f-hair-001"; part "weapon" with serial "003" gives "a-weapon-003". Any other part
    /// name returns null, which every caller treats as doing nothing.
    /// </summary>
    private string GetAvatorName(string partName, string meshSerial)
    {
        string avatorName = null;

        switch (partName)
        {
            case "shoes":
            case "weapon":
            case "suit":
                avatorName = "a-" + partName + "-" + meshSerial;
                break;

            case "face":
            case "hair":
            case "armor":
            case "accessory":
                avatorName = g_AvatorSexy + "-" + partName + "-" + meshSerial;
                break;
            default:
                break;
        }

        return avatorName;
    }

    private void AddAvatorPart(string partName, cAvatorPart partData)
    {
        // Removing first keeps Hashtable.Add from throwing on an existing key, and destroys the
        // object the old entry held.
        DelAvatorPart(partName);
        g_AvatorPartTable.Add(partName, partData);
    }

    private void DelAvatorPart(string partName)
    {
        if (g_AvatorPartTable.ContainsKey(partName))
        {
            cAvatorPart partData = (cAvatorPart)g_AvatorPartTable[partName];
            g_AvatorPartTable.Remove(partName);

            partData.m_PartMesh = null;
            partData.m_MeshName = null;

            // Unity's object test, false both for null and for an already destroyed object.
            if (partData.m_PartObj) UnityEngine.Object.Destroy(partData.m_PartObj);

            partData.m_PartObj = null;
        }
    }

    private void ChangeAvator(string meshName)
    {
        // Copies a loaded part onto the doll's renderer for that part. For each source bone, the
        // first same-named transform in g_Hips is taken, in source order, so bone indices in the
        // mesh still line up; a source bone with no match under the doll is left out. Both tables
        // must already hold meshName.
        cAvatorPart partData = (cAvatorPart)g_AvatorPartTable[meshName];
        UnityEngine.SkinnedMeshRenderer partBody = partData.m_PartMesh;

        UnityScript.Lang.Array newHips = new UnityScript.Lang.Array();

        foreach (UnityEngine.Transform bone in partBody.bones)
        {
            for (int i = 0; i < g_Hips.Length; ++i)
            {
                if (g_Hips[i].name == bone.name)
                {
                    newHips.Add((UnityEngine.Transform)g_Hips[i]);
                    break;
                }
            }
        }

        UnityEngine.SkinnedMeshRenderer avatorDoll = (UnityEngine.SkinnedMeshRenderer)g_SMRTable[meshName];

        avatorDoll.sharedMesh = partBody.sharedMesh;
        avatorDoll.bones = (UnityEngine.Transform[])newHips.ToBuiltin(typeof(UnityEngine.Transform));
        avatorDoll.materials = partBody.materials;
    }

    private void AddAvatorTable(string partName, cAvatorPart partData)
    {
        if (!g_SMRTable.ContainsKey(partName))
        {
            // The first load of a part creates an empty child of g_Target carrying a new
            // SkinnedMeshRenderer; later loads reuse it and only swap mesh, bones and materials.
            UnityEngine.GameObject target = new UnityEngine.GameObject(partName);

            target.name = partName;
            target.transform.parent = g_Target;
            g_SMRTable.Add(partName, target.AddComponent(typeof(UnityEngine.SkinnedMeshRenderer)));
        }

        AddAvatorPart(partName, partData);
        // Must follow AddAvatorPart, because ChangeAvator reads the new entry back from
        // g_AvatorPartTable.
        ChangeAvator(partName);
    }

    private void ChangeMeshMaterial(string partName, string meshSerial, string texIndex)
    {
        // Parts without a doll renderer, such as the weapon, are ignored here; SetWeaponMaterial
        // handles that case.
        if (!g_SMRTable.ContainsKey(partName)) return;

        UnityEngine.SkinnedMeshRenderer partMesh = (UnityEngine.SkinnedMeshRenderer)g_SMRTable[partName];

        string avatorName = GetAvatorName(partName, meshSerial);

        if (avatorName == null) return;

        // With avatorName "f-face-000" and texIndex "03", this gives "tex-f-face-000-03", loaded
        // from "tex/tex-f-face-000/tex-f-face-000-03".
        string texName = "tex-" + avatorName + "-" + texIndex;

        // Skips the load when the first material already shows a texture with that name.
        if (partMesh.materials[0].GetTexture("_MainTex") != null
            && partMesh.materials[0].GetTexture("_MainTex").name == texName) return;

        string texPath = "tex/tex-" + avatorName + "/" + texName;

        UnityEngine.Texture mainTex = g_ResourceScript.LoadResource(texPath) as UnityEngine.Texture;

        partMesh.materials[0].SetTexture("_MainTex", mainTex);
    }

    public virtual void LoadAvatorTable(string partName, string meshSerial, string texIndex)
    {
        // Loads or swaps one skinned part. When the part already holds this mesh path, only the
        // texture changes. Otherwise a fresh prefab is loaded and registered, bound to the doll
        // and textured. A failed load returns early and leaves any existing part untouched.
        string avatorName = GetAvatorName(partName, meshSerial);

        if (avatorName == null) return;

        string meshName = "char/char-" + avatorName;
        cAvatorPart partData;

        if (g_AvatorPartTable.ContainsKey(partName))
        {
            partData = (cAvatorPart)g_AvatorPartTable[partName];

            if (partData.m_MeshName == meshName)
            {
                ChangeMeshMaterial(partName, meshSerial, texIndex);
                return;
            }
        }

        partData = new cAvatorPart();

        partData.m_MeshName = meshName;
        partData.m_PartObj = g_ResourceScript.LoadResourceAsGameObject(meshName);

        if (partData.m_PartObj == null)
        {
            partData.m_MeshName = null;
            partData = null;

            return;
        }

        partData.m_PartMesh = (UnityEngine.SkinnedMeshRenderer)partData.m_PartObj.GetComponentInChildren(typeof(UnityEngine.SkinnedMeshRenderer));
        // The source copy is hidden so only the doll's renderer draws this mesh.
        partData.m_PartMesh.enabled = false;

        AddAvatorTable(partName, partData);
        ChangeMeshMaterial(partName, meshSerial, texIndex);
    }

    private void SetWeaponVisibled(UnityEngine.GameObject weaponObj, UnityEngine.Transform parentBone)
    {
        // The weapon hangs from the hand bone's parent at that parent's position, with the hand's
        // rotation turned 180 degrees about Y.
        weaponObj.transform.parent = parentBone.parent;
        weaponObj.transform.position = parentBone.parent.position;
        weaponObj.transform.rotation = parentBone.rotation * UnityEngine.Quaternion.Euler(0, 180, 0);
    }

    private void SetWeaponMaterial(string partName, string meshSerial, string texIndex)
    {
        if (!g_AvatorPartTable.ContainsKey(partName)) return;

        cAvatorPart partData = (cAvatorPart)g_AvatorPartTable[partName];

        // Same steps as ChangeMeshMaterial, but on the plain MeshRenderer found under the part's
        // own object.
        UnityEngine.MeshRenderer partMesh = (UnityEngine.MeshRenderer)partData.m_PartObj.GetComponentInChildren(typeof(UnityEngine.MeshRenderer));

        string avatorName = GetAvatorName(partName, meshSerial);

        if (avatorName == null) return;

        string texName = "tex-" + avatorName + "-" + texIndex;

        if (partMesh.materials[0].GetTexture("_MainTex") != null
            && partMesh.materials[0].GetTexture("_MainTex").name == texName) return;

        string texPath = "tex/tex-" + avatorName + "/" + texName;

        UnityEngine.Texture mainTex = g_ResourceScript.LoadResource(texPath) as UnityEngine.Texture;

        partMesh.materials[0].SetTexture("_MainTex", mainTex);
    }

    public virtual void SetWeapon(string partName, string meshSerial, string texIndex)
    {
        // Weapons stay separate objects attached at the hand rather than being merged onto the
        // doll's bones. Part "weapon" with serial "003" loads "equip/equip-a-weapon-003". If that
        // load returns null, the previous weapon stays.
        string avatorName = GetAvatorName(partName, meshSerial);

        if (avatorName == null) return;

        string weaponName = "equip/equip-" + avatorName;
        cAvatorPart partData;

        if (g_AvatorPartTable.ContainsKey(partName))
        {
            partData = (cAvatorPart)g_AvatorPartTable[partName];

            if (partData.m_MeshName == weaponName)
            {
                SetWeaponMaterial(partName, meshSerial, texIndex);
                return;
            }
        }

        partData = new cAvatorPart();
        partData.m_MeshName = weaponName;
        partData.m_PartObj = g_ResourceScript.LoadResourceAsGameObject(weaponName);

        if (partData.m_PartObj == null) return;

        AddAvatorPart(partName, partData);
        SetWeaponVisibled(partData.m_PartObj, g_WeaponPosHandR);
        SetWeaponMaterial(partName, meshSerial, texIndex);
    }

    public virtual void InitialSuit(string meshSerial, string texIndex, bool showHead)
    {
        // SetSuit runs before the suit is loaded. On a first call no suit renderer exists yet, so
        // SetEquitVisibled skips it, and the renderer AddComponent then creates starts enabled.
        g_isShowHead = showHead;
        SetSuit();
        LoadAvatorTable("suit", meshSerial, texIndex);
    }

    public virtual void SetSuit()
    {
        // Acts only once until BreakArmor or ReleaseAvatorDoll resets the flag. Face and hair stay
        // visible when g_isShowHead is set.
        if (!g_isEquipSuit)
        {
            if (!g_isShowHead)
            {
                SetEquitVisibled("face", false);
                SetEquitVisibled("hair", false);
            }

            SetEquitVisibled("armor", false);
            SetEquitVisibled("shoes", false);
            SetEquitVisibled("suit", true);
            g_isEquipSuit = true;
        }
    }

    public virtual bool IsEquipSuit()
    {
        // Reads the renderer table: true once any suit renderer exists since the last release,
        // whether or not it is currently shown.
        return (g_SMRTable.ContainsKey("suit") == true) ? true : false;
    }

    private void SetEquitVisibled(string part, bool visible)
    {
        // Parts that have no doll renderer yet are ignored.
        if (g_SMRTable.ContainsKey(part))
        {
            UnityEngine.SkinnedMeshRenderer partSMR = (UnityEngine.SkinnedMeshRenderer)g_SMRTable[part];
            partSMR.enabled = visible;
        }
    }

    public virtual void BreakArmor()
    {
        bool check = true;

        // Undoes SetSuit only when it had applied. Armor and shoes are then loaded with serial
        // "999" and texture "01" whatever the suit state.
        if (g_isEquipSuit == check)
        {
            if (!g_isShowHead)
            {
                SetEquitVisibled("face", true);
                SetEquitVisibled("hair", true);
            }

            SetEquitVisibled("armor", true);
            SetEquitVisibled("shoes", true);
            SetEquitVisibled("suit", false);
            g_isEquipSuit = false;
        }

        LoadAvatorTable("armor", "999", "01");
        LoadAvatorTable("shoes", "999", "01");
    }

    /// <summary>
    /// Also overwrites the cached sex with the stored preference, "f" when nothing has been saved
    /// (as the store's hair list assumes).
    /// </summary>
    public virtual string GetAvatorSexy()
    {
        g_AvatorSexy = UnityEngine.PlayerPrefs.GetString("UserAvatorSexy", "f");
        return g_AvatorSexy;
    }

    public virtual void SetAvatorSexy(string sexy)
    {
        g_AvatorSexy = sexy;
    }

    public virtual string InitialAvatorDoll()
    {
        string hairTex = null;
        string serial = null;
        string avatorCode = null;

        // Cleared while parts load, so IsReady reports false during the rebuild.
        g_isReady = false;

        ReleaseAvatorDoll();

        switch (GetAvatorSexy())
        {
            case "f":
                avatorCode = g_AvatorSexy;

                // Random.Range with ints excludes the maximum: face texture is "01" to "04", hair
                // serial "000" or "001", and hair texture "01" to "04". One possible code is
                // "f-03-001-02". Both branches follow the same steps.
                serial = SerialGeneral(1, 5, 2);
                avatorCode += "-" + serial;
                LoadAvatorTable("face", "000", serial);

                serial = SerialGeneral(0, 2, 3);
                hairTex = SerialGeneral(1, 4, 2);
                avatorCode += "-" + serial + "-" + hairTex;
                LoadAvatorTable("hair", serial, hairTex);

                break;

            default:
                avatorCode = g_AvatorSexy;

                serial = SerialGeneral(1, 5, 2);
                avatorCode += "-" + serial;
                LoadAvatorTable("face", "000", serial);

                serial = SerialGeneral(0, 2, 3);
                hairTex = SerialGeneral(1, 4, 2);
                avatorCode += "-" + serial + "-" + hairTex;
                LoadAvatorTable("hair", serial, hairTex);
                break;
        }

        g_isReady = true;
        return avatorCode;
    }

    public virtual void SetAvatorDoll(string avatorCode)
    {
        g_isReady = false;

        ReleaseAvatorDoll();

        // Expects exactly the four fields InitialAvatorDoll returns: sex, face texture, hair
        // serial and hair texture. A wrong field count or a sex other than "f" or "m" falls back
        // to a new random doll, whose code is not returned.
        string[] codeFields = avatorCode.Split("-"[0]);

        if (codeFields.Length != 4)
        {
            InitialAvatorDoll();
            return;
        }

        switch (codeFields[0])
        {
            case "f":
            case "m":
                g_AvatorSexy = codeFields[0];
                break;
            default:
                InitialAvatorDoll();
                return;
        }

        // Face always uses serial "000"; only its texture varies.
        LoadAvatorTable("face", "000", codeFields[1]);
        LoadAvatorTable("hair", codeFields[2], codeFields[3]);

        g_isReady = true;
    }

    private string SerialGeneral(int codeMin, int codeMax, int digits)
    {
        string serial = null;

        // Zero-pads to the digit count. For (0, 2, 3), a roll of 1 becomes "1" and then "001".
        // Longer numbers are not trimmed.
        serial = (UnityEngine.Random.Range(codeMin, codeMax)).ToString();

        while (serial.Length < digits)
        {
            serial = "0" + serial;
        }

        return serial;
    }

    private void ReleaseAvatorDoll()
    {
        // For each part with a renderer, the loaded source is dropped and the doll child found at
        // path "AvatorBone/" plus the part name is destroyed. A missing child is logged and
        // skipped. The renderer table is cleared only after the loop.
        foreach (string part in g_SMRTable.Keys)
        {
            DelAvatorPart(part);

            UnityEngine.GameObject target = UnityEngine.GameObject.Find("AvatorBone/" + part);

            if (target == null)
            {
                UnityEngine.Debug.Log("could not find avator part " + part);
                continue;
            }

            UnityEngine.Object.Destroy(target);
        }

        g_SMRTable.Clear();
        ReleaseWeapon();

        g_isEquipSuit = false;

        // Frees assets that no longer have references once the parts are destroyed.
        UnityEngine.Resources.UnloadUnusedAssets();
    }

    public virtual void ReleaseWeapon()
    {
        DelAvatorPart("weapon");
    }

    public virtual void Awake()
    {
        // Both values must be cached before any part loads: every load and bone rebind depends on
        // them.
        g_ResourceScript = (ResourceScript)g_ResourceMgr.GetComponent("ResourceScript");
        g_Hips = g_Target.GetComponentsInChildren(typeof(UnityEngine.Transform));
    }

    public virtual bool IsReady()
    {
        return g_isReady;
    }

    public virtual UnityEngine.Transform GetAvatorDoll()
    {
        return g_Target;
    }

    public virtual void InitialPlayerProperty()
    {
        // Zeroes every stored attack and defence field.
        g_PlayerAtkProperty.m_AddAtk = 0;
        g_PlayerAtkProperty.m_AddDamage = 0;
        g_PlayerAtkProperty.m_ItemProb = 0;
        g_PlayerAtkProperty.m_MobProb = 0;
        g_PlayerAtkProperty.m_AddCritical = 0;
        g_PlayerAtkProperty.m_AddCriticalDamage = 0;
        g_PlayerAtkProperty.m_AddHitCount = 0;
        g_PlayerAtkProperty.m_AddMoney = 0;
        g_PlayerAtkProperty.m_AddEnergy = 0;
        g_PlayerAtkProperty.m_AddStun = 0;
        g_PlayerAtkProperty.m_AddAtkBonus = 0;

        g_PlayerDefProperty.m_AddDef = 0;
        g_PlayerDefProperty.m_DelBlock = 0;
        g_PlayerDefProperty.m_AddSlide = 0;
        g_PlayerDefProperty.m_DelBreak = 0;
    }

    /// <summary>
    /// Plain accessors that store each value as given, with no clamping or checks.
    /// </summary>
    public virtual void SetAtkPropertyDamage(int iDamage) { g_PlayerAtkProperty.m_AddDamage = iDamage; }
    public virtual int GetAtkPropertyDamage() { return g_PlayerAtkProperty.m_AddDamage; }
    public virtual void SetAtkPropertyItemProb(int iItemProb) { g_PlayerAtkProperty.m_ItemProb = iItemProb; }
    public virtual int GetAtkPropertyItemProb() { return g_PlayerAtkProperty.m_ItemProb; }
    public virtual void SetAtkPropertyMobProb(int iMobProb) { g_PlayerAtkProperty.m_MobProb = iMobProb; }
    public virtual int GetAtkPropertyMobProb() { return g_PlayerAtkProperty.m_MobProb; }
    public virtual void SetAtkPropertyCritical(int iCritical) { g_PlayerAtkProperty.m_AddCritical = iCritical; }
    public virtual int GetAtkPropertyCritical() { return g_PlayerAtkProperty.m_AddCritical; }
    public virtual void SetAtkPropertyCriticalDamage(int iCriticalDamage) { g_PlayerAtkProperty.m_AddCriticalDamage = iCriticalDamage; }
    public virtual int GetAtkPropertyCriticalDamage() { return g_PlayerAtkProperty.m_AddCriticalDamage; }
    public virtual void SetAtkPropertyHit(int iHit) { g_PlayerAtkProperty.m_AddHitCount = iHit; }
    public virtual int GetAtkPropertyHit() { return g_PlayerAtkProperty.m_AddHitCount; }
    public virtual void SetAtkPropertyMoney(int iMoney) { g_PlayerAtkProperty.m_AddMoney = iMoney; }
    public virtual int GetAtkPropertyMoney() { return g_PlayerAtkProperty.m_AddMoney; }
    public virtual void SetAtkPropertyEnergy(int iEnergy) { g_PlayerAtkProperty.m_AddEnergy = iEnergy; }
    public virtual int GetAtkPropertyEnergy() { return g_PlayerAtkProperty.m_AddEnergy; }
    public virtual void SetAtkPropertyStun(int iStun) { g_PlayerAtkProperty.m_AddStun = iStun; }
    public virtual int GetAtkPropertyStun() { return g_PlayerAtkProperty.m_AddStun; }
    public virtual void SetAtkPropertyBonus(int iAtkBonus) { g_PlayerAtkProperty.m_AddAtkBonus = iAtkBonus; }
    public virtual int GetAtkPropertyBonus() { return g_PlayerAtkProperty.m_AddAtkBonus; }

    public virtual void SetDefPropertyBlock(int iBlock) { g_PlayerDefProperty.m_DelBlock = iBlock; }
    public virtual int GetDefPropertyBlock() { return g_PlayerDefProperty.m_DelBlock; }
    public virtual void SetDefPropertySlide(int iSlide) { g_PlayerDefProperty.m_AddSlide = iSlide; }
    public virtual int GetDefPropertySlide() { return g_PlayerDefProperty.m_AddSlide; }
    public virtual void SetDefPropertyBreak(int iBreak) { g_PlayerDefProperty.m_DelBreak = iBreak; }
    public virtual int GetDefPropertyBreak() { return g_PlayerDefProperty.m_DelBreak; }

    public AvatorScript()
    {
    }

    public virtual void Main()
    {
    }
}
