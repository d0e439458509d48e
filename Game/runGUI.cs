/*
 * Keeps the whole state of one run in a Unity component: boot energy, experience and level, money,
 * distance, boss HP, achievement counters, a six-slot boss-class queue, wanted missions and
 * assorted UI switches. Gameplay code changes values through the Adjust, Set and Damage methods,
 * and each change ORs a bit from Flags into updateFlag. A display reads that mask with
 * GetUpdateFlag and clears it with SetUpdateFlag. Update runs the camera shake, boot-energy drain
 * and timed UI images, but only after SetStartTimerEnabled(true). Panels that live on bossClassObj
 * and wantedCamera are reached through SendMessage, so a missing receiver method is silently
 * ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Awake calls Initial, so every field below starts from its reset value. Initial can be called
/// again to restart a run, but it leaves boot energy, the money cap and the immortal switch
/// untouched.
/// </summary>
public class runGUI : MonoBehaviour {

    public static class Flags{
        /// <summary>
        /// Each flag is a distinct bit, so several pending changes can be packed into one int and
        /// tested with a bitwise AND.
        /// </summary>
        public static readonly int FLAG_NONE		= 0x00000000;
	    public static readonly int FLAG_LV			= 0x00000001;
	    public static readonly int FLAG_MONEY		= 0x00000002;
	    public static readonly int FLAG_BOSSHP		= 0x00000004;
	    public static readonly int FLAG_COLLECT		= 0x00000008;
	    public static readonly int FLAG_ATK			= 0x00000010;
	    public static readonly int FLAG_DEF			= 0x00000020;
	    public static readonly int FLAG_CLASS		= 0x00000040;
	    public static readonly int FLAG_DISTANCE	= 0x00000080;
	    public static readonly int FLAG_SHOES		= 0x00000100;
	    public static readonly int FLAG_EXP			= 0x00000200;
	    public static readonly int FLAG_BIKE		= 0x00000400;
	    public static readonly int FLAG_SHOSE		= 0x00000800;
	    public static readonly int FLAG_CONTROL		= 0x00001000;

	    /// <summary>
	    /// Combines all thirteen bits above, from 0x1 to 0x1000, which gives 0x1FFF. LoadActData
	    /// uses it to mark every value as changed at once.
	    /// </summary>
	    public static readonly int FLAG_ALL         = FLAG_LV |FLAG_MONEY|FLAG_BOSSHP|FLAG_COLLECT|
			    		    FLAG_ATK |FLAG_DEF	 |FLAG_CLASS  |FLAG_DISTANCE|
							    FLAG_SHOES | FLAG_EXP | FLAG_BIKE | FLAG_SHOSE| FLAG_CONTROL;
    }

    //----power-bar-------------------
	public int pBootEnergy;
    /// <summary>
    /// Upper clamp for pBootEnergy in AdjustBootEnergy. SetMaxBootEnergy also refills the energy to
    /// this value.
    /// </summary>
    public int pMaxBootEnergy;
    public int pExpBar;      //takefrom 0 for 100
    public int pMaxExp;
    /// <summary>
    /// Money counts up from a baseline of 10000000 set by Initial and ClearMoney. The wanted money
    /// target and the SetGoldbag cap use the same offset.
    /// </summary>
    public int pMoney;
    public int pLv;
	/// <summary>
	/// Distance counts up from a baseline of 1000000. GetAge and the distance wanted targets
	/// subtract or add this baseline.
	/// </summary>
	public int pDistance;
    public int pAtk;
	public int pDef;
    public int bPower;
    public int bHp;
    /// <summary>
    /// Starts at 1 rather than 0, so GetBossHp can divide by it before SetBossMaxHp is ever called.
    /// </summary>
    public int bMaxHp;
    public float cameraShakeTime = 0.5f;
    //--playAct data---------------------
    private int classCode;
    private int nextJobLv;
    private int criticalNum;
    /// <summary>
    /// Multiplier applied in AdjustMoney only while moneyMagKey is on. Initial resets it to 1, and
    /// AddMoneyMagnification adds to it.
    /// </summary>
    private int moneyMagnification;
    private int shoes;
    private int shoesHeal;
    /// <summary>
    /// Countdown in seconds. Each time it runs out, ShoesTime drains one boot energy and restarts
    /// it at 2.
    /// </summary>
    private float cutTime;
    /// <summary>
    /// How long, in seconds, the shoe-damage image stays shown after ShoesDamage.
    /// </summary>
    private float shoesTime;
    /// <summary>
    /// How long, in seconds, the shoe-bonus image stays shown. It is restored to 2 each time the
    /// image closes.
    /// </summary>
    private float bonusTime;
    private float playTime;
    /// <summary>
    /// Kept parallel to pEvent, so index i of both lists describes the same event, with the age at
    /// which it happened.
    /// </summary>
    private List<int> pEventAge;
    private List<string> pEvent;
    private List<string> pAchievementData;
    /// <summary>
    /// Used as a first-in, first-out queue: AddStoryGID appends and GetStoryGID removes from the
    /// front.
    /// </summary>
    private List<int> pStoryList;
    //----achievement-------
    
    private int aLv;
    private int aAge;
    private int aMobs;
    private int aBoss;
    /// <summary>
    /// Stored with a 1000 offset to match criticalNum, which StartTouchScreen also starts at 1000.
    /// GetHitTimes removes the offset.
    /// </summary>
    private int aHit;
	private int pDrop;
    private int pBarricades;
    private int pEventTimes;
    private float fBikeDistance;
    private bool stageClear;
    private int  aWeaponGID;
    private string aAvatorCode;
    //--sound-------
    public Transform moneyDing;
    private AudioSource moneySE;
    public Transform itemDing;
    private AudioSource itemSE;
    public Transform hitDing;
    private AudioSource hitSE;
    public Transform levelupDing;
    private AudioSource levelupSE;
    public Transform storyDing;
    private AudioSource storySE;
    public Transform speedupDing;
    private AudioSource speedupSE;
    public Transform pritefenDing;
    private AudioSource pritefenSE;
    //--switch-----
    private bool startTimer;
    private bool showToolWin;
    private bool achievementGUI;
    private bool shoesDamage;
    private bool shoesBonus;
    private bool clearGame;
    private bool touchScreen;
    private bool moneyMagKey;
    private bool bossHpBar;
    private bool keyImmor;
    private bool keyNewbie;
    private bool newbieControl;
    private bool newbieTouch;
    private bool getCollectD;
    private bool getCollectO;
    private bool getCollectP;
    private bool getCollectA;
    private bool getCollectBG;
    private bool getEventBall;
    private bool hintScreen;
    private bool vipBonus;
    //--shooking-----
    private float cameraShakeElapsed;
    /// <summary>
    /// Offset applied on the last shake frame. The next frame negates it to move the camera back.
    /// </summary>
    private Vector3 cameraShakeDiff;
    /// <summary>
    /// Toggles every shake frame. While true, the next frame must undo the last offset, even if the
    /// shake time has already run out.
    /// </summary>
    private bool cameraRecover;
    
    //--BossClass----
    private int[] bossClassList;
    /// <summary>
    /// Receiver of the SendMessage calls that show and hide the run, rush, clearing and continue
    /// panels and that mirror the boss-class queue.
    /// </summary>
    public GameObject bossClassObj;
    /// <summary>
    /// How many more random boss classes ShiftBossClass may still draw. After that, new slots are
    /// filled with 0.
    /// </summary>
    private int bossCount;
    //---coin--------
    private int pMoneyMax;
    private float pMoneyBonus;
    //---inn ---
    private int useINNGID;
    //--wanted--
    private int wantedBonus;
    private int wantedBonusTotal;
    private int wantedType;
    /// <summary>
    /// Kept as an absolute value. SetWantedSys adds the current counter or baseline, so
    /// CheckWantedComplete can compare it directly with the live value.
    /// </summary>
    private int wantedTarget;
    private bool isMajor;
    public GameObject wantedCamera;
    //--data--
    private string pDataPatch;
    /// <summary>
    /// Bits from Flags that have changed since a consumer last called SetUpdateFlag. The Adjust and
    /// Set methods only ever add bits to it.
    /// </summary>
    private int updateFlag;
    private bool isCalcCalories;
    private int curStage;
//--main-----

    public void OpenMainGUI(int iMode){
        // Mode 0 shows the run panel and mode 1 the rush panel. Any other value does nothing.
        switch(iMode){
            case 0:
                if(bossClassObj){
                    bossClassObj.SendMessage("ShowRunGUI", true, SendMessageOptions.DontRequireReceiver);
                }
                break;
                
            case 1:
                if(bossClassObj){
                    bossClassObj.SendMessage("ShowRushGUI", bossClassObj, SendMessageOptions.DontRequireReceiver);
                }
                break;
        }
    }
    public void CloseMainGUI(){
        if(bossClassObj){
            bossClassObj.SendMessage("ShowRunGUI", false, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void OpenFinishGUI()
    {
        Debug.Log("OpenFinishGUI");
        if(bossClassObj){
            bossClassObj.SendMessage("ShowClearingUI", true, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void CloseFinishGUI()
    {
        if(bossClassObj){
            bossClassObj.SendMessage("ShowClearingUI", false, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void OpenContinueGUI()
    {
        if(bossClassObj){
            bossClassObj.SendMessage("ShowContinueUI", bossClassObj, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OpenAchievementGUI()
    {
        achievementGUI = true;
    }
    public void CloseAchievementGUI()
    {
        achievementGUI = false;
    }
    private void OpenShoesImage()
    {
        shoesDamage = true;
    }
    public void CloseShoesImage()
    {
        shoesDamage = false;
    }
    public void ClearGame()
    {
        clearGame = true;
    }

    /// <summary>
    /// Resets the tap counter to its 1000 base. From here each CalculateCritical call adds one to
    /// criticalNum.
    /// </summary>
    public void StartTouchScreen(){
        touchScreen = true;
        hintScreen = false;
        criticalNum = 1000;
    }
    /// <summary>
    /// Keeps the best tap count seen so far. For example, 37 taps leave criticalNum at 1037 and
    /// raise aHit to 1037. A later session with 20 taps (1020) leaves aHit unchanged.
    /// </summary>
    public void StopTouchScreen(){
        touchScreen = false;
        if(aHit < criticalNum){
        	aHit = criticalNum;
        }
    }
    
    public void CloseTouchScreen()
    {
        hintScreen = true;
    }
    
    public void StartMoneyMagnification(){
        moneyMagKey = true;
    }
    public void StopMoneyMagnification(){
        moneyMagKey = false;
    }

    public void ShowBossHpBar(){
        bossHpBar = true;
    }
    public void CloseBossHpBar(){
        bossHpBar = false;
    }

    public void ShowShoesBonus(int energy)
    {
        // Zero energy returns early, so no heal is applied and the bonus image is not shown.
        if(energy == 0){
            return;
        }
        shoesHeal = energy;
        AdjustBootEnergy(shoesHeal);
        shoesBonus = true;
    }
    
    public void CloseShoesBouns()
    {
        shoesBonus = false;
    }
    
    public void OpenGodChoice()
    {
        keyImmor = true;
    }
    
    public void CloseGodChoice()
    {
        keyImmor = false;
    }
    
    public void OpenNewbieMark()
    {
        keyNewbie = true;
    }
    
    public void CloseNewbieMark()
    {
        keyNewbie = false;
    }
    
    public void OpenNewbieControl()
    {
        newbieControl = true;
    }
    public void CloseNewbieControl()
    {
        newbieControl = false;
    }
    
    public void OpenNewbieTouch()
    {
        newbieTouch = true;
    }
    public void CloseNewbieTouch()
    {
        newbieTouch = false;
    }

    public void GetCollect_D()
    {
        getCollectD = true;
        updateFlag |= Flags.FLAG_COLLECT;
    }
    public void GetCollect_O()
    {
        getCollectO = true;
        updateFlag |= Flags.FLAG_COLLECT;
    }
    public void GetCollect_P()
    {
        getCollectP = true;
        updateFlag |= Flags.FLAG_COLLECT;
    }
    public void GetCollect_A()
    {
        getCollectA = true;
        updateFlag |= Flags.FLAG_COLLECT;
    }
    
    /// <summary>
    /// Resets all four letter flags, marks the collect display as changed and plays the pritefen
    /// sound if one is set.
    /// </summary>
    public void ClearAllCollect()
    {
        getCollectD = false;
        getCollectO = false;
        getCollectP = false;
        getCollectA = false;
        updateFlag |= Flags.FLAG_COLLECT;
        if (pritefenSE){
            pritefenSE.Play ();
        }
    }
    
    public void OpenCollectBG()
    {
        getCollectBG = true;
    }
    
    public void CloseCollectBG()
    {
        getCollectBG = false;
    }

    public void OpenEventBoard()
    {
        getEventBall = true;
    }
    
    public void CloseEventBoard()
    {
        getEventBall = false;
    }

    /// <summary>
    /// The damage value goes to AdjustBootEnergy unchanged, so its sign decides whether energy goes
    /// up or down. The image then stays up for the 2 seconds timed by CheckShoes.
    /// </summary>
    public void ShoesDamage(int damage)
    {
        OpenShoesImage();
        shoes = damage;
        shoesTime = 2f;
        AdjustBootEnergy(shoes);
    }

    /// <summary>
    /// Counts bonusTime down through TimeSchemed while the bonus image is up. At zero or below it
    /// restores 2 seconds and hides the image.
    /// </summary>
    private void ShoesBonus(){
        if(!shoesBonus){
            return;
        }
        bonusTime = TimeSchemed(bonusTime);
        if(bonusTime > 0) {
            return;
        }
        bonusTime =2;
        CloseShoesBouns();
    }
    //---main------
    public void Awake(){
        // Initial runs first. Each sound transform is optional, and a missing one leaves its
        // AudioSource null, which every Play helper checks for.
        Initial();
        if (moneyDing){
            moneySE = moneyDing.GetComponent<AudioSource> ();
        }
        if (itemDing){
            itemSE = itemDing.GetComponent<AudioSource> ();
        }
        if (hitDing){
            hitSE = hitDing.GetComponent<AudioSource> ();
        }
        if (levelupDing){
            levelupSE = levelupDing.GetComponent<AudioSource> ();
        }
        if (storyDing){
            storySE = storyDing.GetComponent<AudioSource> ();
        }
        if (speedupDing){
            speedupSE = speedupDing.GetComponent<AudioSource> ();
        }
        if (pritefenDing){
            pritefenSE = pritefenDing.GetComponent<AudioSource> ();
        }
    }
    /// <summary>
    /// Resets the run's counters and switches to their starting values, draws a new boss-class
    /// queue and frees unused assets.
    /// </summary>
    public void Initial () {
        pMaxExp = 100;
        pExpBar = 0;
        pLv = 0;
        pDistance = 1000000;
        pMoney = 10000000;
        pAtk = 1;
        pDef =  20 ;
        pDrop = 0;
        pBarricades = 0;
        pEventTimes = 0;
        fBikeDistance = 0.0f;
        pEventAge = new List<int> ();
        pEvent = new List<string> ();
        // The story list is reused and emptied, while the two event lists are replaced with new
        // instances.
        if (pStoryList != null) {
            pStoryList.Clear();
        } else {
            pStoryList = new List<int> ();
        }
        // A countdown already in progress keeps its value. Only a zero value is replaced with 2
        // seconds.
        if(cutTime == 0){
            cutTime = 2;
        }
        if(bonusTime == 0){
            bonusTime = 2;
        }
        //--playAct----
        bHp =  0;
        bMaxHp = 1;
        classCode = 0;
        // With pLv reset to 0, the first class change becomes possible at level 10.
        nextJobLv = pLv + 10;
        moneyMagnification = 1;
        //---switch---
        startTimer = false;
        showToolWin = false;
        achievementGUI = false;
        shoesDamage = false;
        shoesBonus = false;
        clearGame =false;
        touchScreen = false;
        moneyMagKey = false;
        bossHpBar = false;
        keyNewbie = false;
        newbieControl = false;
        newbieTouch =false;
        hintScreen = false;
        //---view---
        cameraShakeTime = 0.5f;
        cameraShakeElapsed = 0;
        cameraShakeDiff = Vector3.zero;
        cameraRecover = false;
        //---wanted-
        wantedBonus = 0;
        wantedBonusTotal =0;
        wantedType = 0;
        wantedTarget = 0;
        isMajor = false;
        //--playAct
        InitialBossClass();
        playTime = 0;
        stageClear = false;
        //--achievement---
        aAge = 0;
        aMobs = 0;
        aBoss = 0;
        // 1000 is the zero point of the offset hit counter, so GetHitTimes returns 0 here.
        aHit =1000;
        aWeaponGID = 0;
        aAvatorCode = string.Empty;
        //--collect word---
        getCollectD = false;
        getCollectO = false;
        getCollectP = false;
        getCollectA = false;
        getCollectBG = false;
        //--data--
        isCalcCalories = false;
        updateFlag = Flags.FLAG_NONE;
        // The wanted and message panel is dropped here, so ShowPlayMsg and CheckWantedComplete do
        // nothing until LoadActData finds it again.
        wantedCamera = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // This only ever turns vipBonus on. A stored value other than 1 leaves whatever value the
        // field had before.
        if(PlayerPrefs.GetInt("Run_playerVIP", 0) == 1){
            vipBonus = true;
        }
    }
	
	void Start () {
	}
	
	/// <summary>
	/// Nothing advances until SetStartTimerEnabled(true). The steps run in this order: shake,
	/// damage-image timer, energy drain, bonus-image timer, then play time.
	/// </summary>
	void Update () {
        if(!startTimer){
            return;
        }
        ShakeProcess();
        CheckShoes();
        ShoesTime();
        ShoesBonus();
        
        playTime += Time.deltaTime;
	}

    /// <summary>
    /// Counts down only while the damage image is shown and hides it once the time drops below
    /// zero.
    /// </summary>
    private void CheckShoes(){
        if(!shoesDamage){
            return;
        }
        shoesTime = shoesTime - Time.deltaTime;
        if (shoesTime < 0) {
            shoesDamage = false;
            return;
        }
    }
    /// <summary>
    /// Runs every frame while the timer is on, so boot energy drops by one about every 2 seconds.
    /// DelBootEnergy stops it at 0.
    /// </summary>
    private void ShoesTime()
    {
        if (cutTime > 0) {
            cutTime = cutTime - Time.deltaTime;
            return;
        }
        cutTime = 2;
        DelBootEnergy(1);
    }
    
    /// <summary>
    /// Subtracts the frame time only from a positive value. Zero or negative values come back
    /// unchanged, so the caller decides when to reset.
    /// </summary>
    private float TimeSchemed(float times){
        if(times > 0) {
            times = times - Time.deltaTime; 
            return times;
        }
        return times;
    }
    
    public void SetGodLevel(int lv){
        // Adds lv to the current level rather than setting it, and marks the level display as
        // changed.
        pLv += lv;
        updateFlag |= Flags.FLAG_LV;
    }
    
    public void SetGodAge(int age){
        // GetAge recomputes aAge from distance, so a value set here lasts only until the next
        // GetAge call.
        aAge = age;
    }
    
    public void SetGodAtk(int atk){
        pAtk = atk;
    }
    
    public void SetGodDef(int def){
            pDef =  def;
    }
    
    public void AdjustAge(int age){
        aAge = aAge + age;
    }
    
    public void AdjustKillMobs(int mob){
        aMobs = aMobs + mob;
    }

    /// <summary>
    /// Each call shifts the boss-class queue by exactly one slot, whatever count is passed.
    /// </summary>
    public int AdjustKillBoss(int boss){
        aBoss = aBoss + boss;
        ShiftBossClass();
        return aBoss;
    }
    
    
    /// <summary>
    /// The result is clamped to the range 0 to pMaxBootEnergy. For example, with a maximum of 100,
    /// energy 90 plus 25 gives 100, and energy 10 minus 25 gives 0.
    /// </summary>
    public void AdjustBootEnergy(int adj){
        pBootEnergy = pBootEnergy + adj;
        updateFlag |= Flags.FLAG_SHOES;
        if ( pBootEnergy > pMaxBootEnergy ) {
            pBootEnergy = pMaxBootEnergy;
        } else if ( pBootEnergy < 0 ){
            pBootEnergy =0;
        }
    }
    
    /// <summary>
    /// The level-up threshold is the literal 99, not pMaxExp. On level-up the bar resets to 0 and
    /// any overflow is lost. For example, 95 plus 10 gives one level and a bar of 0. At most one
    /// level is gained per call.
    /// </summary>
    public bool AdjustExpPoint(int ePoint)
    {
        pExpBar = pExpBar + ePoint;
        updateFlag |= Flags.FLAG_EXP;
        if (pExpBar > 99)
        {
            pLv = pLv + 1;
            pExpBar = 0;
            updateFlag |= Flags.FLAG_LV;
            if (levelupSE){
                levelupSE.Play ();
            }
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// The VIP doubling comes first, then the magnification. For example, 5 coins with VIP and a
    /// magnification of 3 add 30. Negative amounts are applied without a lower bound.
    /// </summary>
    public void AdjustMoney(int money)
    {
        if(money == 0){
            return;
        }
        if(vipBonus){
           money = money * 2;
        }
        if (GetMoneyMagKey()){
            pMoney = pMoney + money * GetMoneyMagnification();
        } else {
            pMoney = pMoney + money;
        }
        // pMoneyMax is set only by SetGoldbag. Before that call it holds the int default of 0, so
        // any gain here would set money to 0.
        if (pMoneyMax < pMoney) {
            pMoney = pMoneyMax;
        }
        updateFlag |= Flags.FLAG_MONEY;
        if (moneySE){
            moneySE.Play ();
        }
    }
    
    /// <summary>
    /// Resets to the baseline, which counts as zero money earned, not to a literal zero.
    /// </summary>
    public void ClearMoney(){
        pMoney = 10000000;
        updateFlag |= Flags.FLAG_MONEY;
    }

    public void AdjustDistance(int pDistancePoint)
    {
        if (pDistancePoint == 0) {
            return;
        }
        pDistance = pDistance + pDistancePoint;
        updateFlag |= Flags.FLAG_DISTANCE;
    }
    
    public void AdjustAtk(int atk)
    {
        pAtk = pAtk + atk;
        updateFlag |= Flags.FLAG_ATK;
    }
    
    public void AdjustDef(int def)
    {
        pDef = pDef + def;
        updateFlag |= Flags.FLAG_DEF;
    }
    
    /// <summary>
    /// Records the age at the moment of the event, which GetAge derives from the current distance.
    /// </summary>
    public void AdjustEvent(string rpgEvent){
        pEventAge.Add(GetAge());
        pEvent.Add(rpgEvent);
        pEventTimes++;
    }
    
    public void AdjustDrop(int drop){
        pDrop = pDrop + drop;
    }
        
    public void AdjustBarricades(int barricades){
        pBarricades = pBarricades + barricades;
    }    
    
    public int CalculatePower()
    {
        return pAtk + pDef;
    }
    public int CalculateBossPower()
    {
        return bPower;
    }


    /// <summary>
    /// Adds one touch-screen hit and starts a camera shake for each call.
    /// </summary>
    public void CalculateCritical()
    {
        criticalNum++;
        OpenShake();
    }
    
    public void OpenShake() {
        // A pending undo step is kept, so the next frame takes the last offset back before a new
        // random offset is chosen. Calling again mid-shake only extends the duration.
        cameraShakeElapsed = cameraShakeTime;
    }
    
    /// <summary>
    /// Runs while shake time remains or an undo step is pending. Odd frames move the transform by a
    /// random offset, and even frames move it back by the same amount, so the position returns to
    /// where it started.
    /// </summary>
    private void ShakeProcess(){
        if(cameraShakeElapsed <= 0 && !cameraRecover){
            return;
        }
        cameraShakeElapsed -= Time.deltaTime;
        if(!cameraRecover){
            // These use the integer overload of Random.Range, whose upper bound is excluded, so
            // each axis moves by -1 or 0.
            cameraShakeDiff.x = UnityEngine.Random.Range(-1, 1);
            cameraShakeDiff.y = UnityEngine.Random.Range(-1, 1);
            cameraShakeDiff.z = UnityEngine.Random.Range(-1, 1);
        } else {
            cameraShakeDiff.x = -cameraShakeDiff.x;
            cameraShakeDiff.y = -cameraShakeDiff.y;
            cameraShakeDiff.z = -cameraShakeDiff.z;
        }
        cameraRecover = !cameraRecover;
        // Translate uses the transform's own local axes by default.
        transform.Translate(cameraShakeDiff.x, cameraShakeDiff.y, cameraShakeDiff.z);
    }

    public void PlayItemSE(){
        if (itemSE){
            itemSE.Play ();
        }
    }
    
    public void PlayhitSE(){
        if (hitSE){
            hitSE.Play ();
        }
    }
    
    public void PlayStorySE(){
        if (storySE){
            storySE.Play ();
        }
    }

    public void PlaySpeedUpSE(){
        if (speedupSE){
            speedupSE.Play ();
        }
    }

    //--set/get-------
    
    public int GetUpdateFlag(){
        // Consumers test bits against Flags and then clear the ones they handled through
        // SetUpdateFlag.
        return updateFlag;
    }
    
    /// <summary>
    /// Replaces the whole mask. Passing FLAG_NONE acknowledges every pending change at once.
    /// </summary>
    public void SetUpdateFlag(int flag){
        updateFlag = flag;
    }

    public void PlayerLevelUp() {
        pLv++;
        updateFlag |= Flags.FLAG_LV;
        if (levelupSE)
        {
            levelupSE.Play();
        }
    }

    public int GetPlayerLevel() {
        return pLv;
    }

    public int GetBootEnergy()    {
        return pBootEnergy;
    }

    /// <summary>
    /// Never goes below 0, and returns the energy that remains.
    /// </summary>
    public int DelBootEnergy(int iDmg)
    {
        if ( pBootEnergy < iDmg ) {
            pBootEnergy = 0;
        } else {
            pBootEnergy = pBootEnergy - iDmg;
        }
        updateFlag |= Flags.FLAG_SHOES;
        return pBootEnergy;
    }

    public int GetMaxBootEnergy()    {
        return pMaxBootEnergy;
    }

    /// <summary>
    /// Sets the maximum and refills energy to it in one step.
    /// </summary>
    public void SetMaxBootEnergy(int iEnergy) {
        pMaxBootEnergy = iEnergy;
        pBootEnergy = pMaxBootEnergy;
        updateFlag |= Flags.FLAG_SHOES;
    }

    public void SetShowToolWin(bool isShowToolWin) {
        showToolWin = isShowToolWin;
    }

    public bool GetShowToolWin() {
        return showToolWin;
    }

    public void SetStartTimerEnabled(bool isEnabled) {
        startTimer = isEnabled;
    }

    /// <summary>
    /// Converts the 0 to 99 bar into a fraction. For example, 45 gives 0.45.
    /// </summary>
    public float GetExpBar() {
        return pExpBar / 100.0f;
    }

    public int GetMaxExp()    {
        return pMaxExp;
    }

    public int GetMoney() {
        return pMoney;
    }

    public bool GetAchievementGUI() {
        return achievementGUI;
    }

    public int GetAtk() {
        return pAtk;
    }

    public int GetDef() {
        return pDef;
    }

    public bool GetClearGame() {
        return clearGame;
    }

    public bool GetCheckShoes() {
        return shoesDamage;
    }

    public int GetShoesDamage() {
        return shoes;
    }

    public bool GetTouchScreen() {
        return touchScreen;
    }

    public int GetCritical() {
        return criticalNum;
    }

    public int GetMoneyMagnification() {
        return moneyMagnification;
    }
    
    public void AddMoneyMagnification(int iMag) {
        moneyMagnification = moneyMagnification + iMag;
    }

    public bool GetMoneyMagKey() {
        return moneyMagKey;
    }

    public bool GetBossHpBar() {
        return bossHpBar;
    }
    
    /// <summary>
    /// Fraction of boss HP left. bMaxHp starts at 1, which keeps this at 0 before any boss is set.
    /// </summary>
    public float GetBossHp() {
        return (float)bHp / (float)bMaxHp;
    }

    public int GetBossCurHp()
    {
        return bHp;
    }

    /// <summary>
    /// Damage larger than the remaining HP floors it at 0 and hides the bar. Damage exactly equal
    /// to the remaining HP takes the else branch, so HP reaches 0 but the bar stays shown.
    /// </summary>
    public int DamageBossHp(int iHp) {
        if (bHp < iHp) {
            CloseBossHpBar();
            bHp = 0;
        } else {
            bHp = bHp - iHp;
        }
        updateFlag |= Flags.FLAG_BOSSHP;
        return bHp;
    }

    /// <summary>
    /// Starts a boss at full HP and shows its bar.
    /// </summary>
    public int SetBossMaxHp(int iMaxHp) {
        ShowBossHpBar();
        bMaxHp = iMaxHp;
        bHp = iMaxHp;
        updateFlag |= Flags.FLAG_BOSSHP;
        return bMaxHp;
    }

    public void SetBikeDistance(float fDistance) {
        fBikeDistance = fDistance;
        updateFlag |= Flags.FLAG_BIKE;
    }

    public bool GetShoesBonus() {
        return shoesBonus;
    }
    
    public int GetShoesHeal() {
        return shoesHeal;
    }

    public float GetBikeDistance() {
        return fBikeDistance;
    }

    public List<int> GetEventAge() {
        return pEventAge;
    }

    public List<string> GetEvent() {
        return pEvent;
    }

    /// <summary>
    /// Has a side effect: each true result moves the threshold up by 10. For example, at level 25
    /// the first call returns true (threshold 10 becomes 20), the second returns true (20 becomes
    /// 30) and the third returns false.
    /// </summary>
    public bool IsJobUpAbled() {
        if (pLv < nextJobLv) {
            return false;
        } else {
            nextJobLv = nextJobLv + 10;
            return true;
        }
    }

    public int GetClassCode() {
        return classCode;
    }

    public void SetClass(int iClass) {
        classCode = iClass;
        updateFlag |= Flags.FLAG_CLASS;
    }

    /// <summary>
    /// Recomputes the age from distance each time it is called. For example, a distance of 1002000
    /// gives 2000 / 200 + 10 = 20. At the baseline distance the age is 10.
    /// </summary>
    public int GetAge() {
        aAge = (GetDistance() - 1000000)/200+10;
        return aAge;
    }

    public int GetKillMobs() {
        return aMobs;
    }

    public int GetKillBoss() {
        return aBoss;
    }

    /// <summary>
    /// Removes the 1000 offset, giving the best tap count stored by StopTouchScreen.
    /// </summary>
    public int GetHitTimes() {
        return aHit - 1000;
    }

    public int GetDistance() {
        return pDistance;
    }

    public bool GetImmortal() {
        return keyImmor;
    }

    public int GetEventTimes() {
        return pEventTimes;
    }
    
    public int GetDropHole() {
        return pDrop;
    }
    
    public int GetBarricades() {
        return pBarricades;
    }
    
    public void SetWeapon(int iGID) {
        aWeaponGID = iGID;
    }
    
    public int GetWeapon() {
        return aWeaponGID;
    }
    
    public void SetAvatorCode(string avatorCode) {
        aAvatorCode = avatorCode;
    }
    
    public string GatAvatorCode() {
        return aAvatorCode;
    }

    public bool GetNewbieMark() {
        return keyNewbie;
    }
    
    public bool GetNewbieControl() {
        return newbieControl;
    }
    
    public bool GetNewbieTouch() {
        return newbieTouch;
    }

    /// <summary>
    /// The cap is stored on the same 10000000 baseline as pMoney, so iMoneyMax is how much can be
    /// earned on top of the start.
    /// </summary>
    public void SetGoldbag(int iMoneyMax, float fMoneyBonus) {
        pMoneyMax = iMoneyMax + 10000000;
        pMoneyBonus = fMoneyBonus;
    }

    /// <summary>
    /// True only when money sits exactly at the cap that AdjustMoney clamps to.
    /// </summary>
    public bool CheckMoney() {
        if (pMoney == pMoneyMax) {
            return true;
        } else {
            return false;
        }
    }
    
    public float GetMoneyBonus() {
        return pMoneyBonus;
    }

    public void SetINNGID(int GID) {
        useINNGID = GID;
    }

    public int GetINNGID() {
        return useINNGID;
    }

    /// <summary>
    /// Marks every value as changed so the display redraws all of it, then looks up the wanted
    /// panel on the "_actData_" object if that object exists.
    /// </summary>
    public void LoadActData(){
        updateFlag = Flags.FLAG_ALL;
        GameObject actData = GameObject.Find("_actData_");
        if(actData){
            var actDataScript = actData.GetComponent<DataActScript>();
            if(actDataScript){
                wantedCamera = actDataScript.GetWantedSysObj();
            }
        }
    }

    /// <summary>
    /// Turns a relative target into an absolute one. For example, type 1 with target 3 after 2 boss
    /// kills stores 5. Types 3, 4 and 999 add the fixed start baseline instead of the current
    /// value.
    /// </summary>
    public void SetWantedSys(int iType, int iBonus, int iTarget, bool isSetMajor) {
        wantedType = iType;
        wantedBonus = iBonus;
        wantedTarget = iTarget;
        isMajor = isSetMajor;
        switch (wantedType) {
            case 0:
                //do nothing
                break;
            case 1:
                wantedTarget += GetKillBoss();
                break;
            case 2:
                wantedTarget += GetKillMobs();
                break;
            case 3:
                wantedTarget += 10000000;         //Start Money
                break;
            case 4:
                wantedTarget += 1000000;         //Start Distance
                break;
            case 5:
                // For type 5, CheckWantedComplete compares this value with the player level, which
                // starts at 0. CamWantedScript already counts the current level into the target.
                break;
            //Rush
            case 999:
                wantedTarget +=  1000000;     //-Rush Start Distance
                break;
        }
    }
    
    /// <summary>
    /// Sets up the rush mission only until the mission has been completed once. Target 230 becomes
    /// a distance of 1000230, which is 230 past the start.
    /// </summary>
    public void SetRushWantedSys() {
        int iStage = PlayerPrefs.GetInt("Immortal_opened", 0);
        if(iStage != 0){
            return;
        }
        SetWantedSys(999, 0, 230, false);
    }
    
    public int GetWantedType() {
        return wantedType;
    }

    public bool isMajorWanted() {
        return isMajor;
    }

    public int GetWantedBonus() {
        return wantedBonusTotal;
    }

    /// <summary>
    /// Returns true only when a major mission has just been completed. Completing a minor one still
    /// adds its bonus and shows its panel, but returns false.
    /// </summary>
    public bool CheckWantedComplete() {
        bool isComplete =false;
        switch (wantedType) {
            // Type 0 means no mission is active.
            case 0:
                return false;;
            case 1:
                if (wantedTarget <= GetKillBoss()) {
                    isComplete =true;
                }
                break;
            case 2:
                if (wantedTarget <= GetKillMobs()) {
                    isComplete =true;
                }
                break;
            case 3: 
                if (wantedTarget <= GetMoney()) {
                    isComplete =true;
                }
                break;
            case 4:
                if (wantedTarget <= GetDistance()) {
                    isComplete =true;
                }
                break;
            case 5:
                if (wantedTarget <= GetPlayerLevel()) {
                    isComplete =true;
                }
                break;
            //case rush ---
            case 999:
                //-Rush Distance
                    if (wantedTarget <= GetDistance()) {
                        isComplete =true;
                    }
             break;
        }
        if (isComplete) {
            wantedBonusTotal += wantedBonus;
            if(wantedCamera){
                wantedCamera.active = true;
                if(wantedType == 999){
                   PlayerPrefs.SetInt("Immortal_opened", 1);
                   wantedCamera.SendMessage("ShowMsg", 1,SendMessageOptions.DontRequireReceiver);
                } else {
                    wantedCamera.SendMessage("ShowCompleted", wantedCamera, SendMessageOptions.DontRequireReceiver);
                }
            }
            // Type 6 matches no case, so every later call finds nothing to complete, and the bonus
            // is never added twice.
            wantedType = 6;
            if(isMajor){
                return true;
            }
        }
        return false;
    }

//--Boss Class---
    private void InitialBossClass() {
        // The array is reused after the first call. Every slot gets a class from 1 to 3, because
        // the integer Random.Range excludes 4.
        if (bossClassList == null) {
            bossClassList = new int[6];
        }
        for(int i=0; i<6; i++){
            bossClassList[i] = UnityEngine.Random.Range(1,4);
        }
        
        bossCount =6;
        if(bossClassObj){
            bossClassObj.SendMessage("InitialBossClass", bossClassObj, SendMessageOptions.DontRequireReceiver);
        }
        
    }
    
    /// <summary>
    /// Drops the front slot and moves the rest forward. A new random class is added only while
    /// bossCount is above 0, and after that the back slot becomes 0.
    /// </summary>
    private void ShiftBossClass() {
        if (bossClassList == null) {
            return;
        }
        for (int i = 0; i < 5; i++) {
            bossClassList[i] = bossClassList[i+1];
        }
        if (0 < bossCount){
            bossClassList[5] = UnityEngine.Random.Range(1,4);
            bossCount--;
        } else {
            bossClassList[5] = 0;
        }
        if(bossClassObj){
            bossClassObj.SendMessage("ShiftBossClass", bossClassObj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Indexes past the end of the queue return 0, the same value as an empty slot.
    /// </summary>
    public int GetBossClass(int Indx) {
        if (bossClassList == null) {
            return 0;
        }
        if ( bossClassList.Length <= Indx) {
            return 0;
        }
        return bossClassList[Indx];
    }
 
    /// <summary>
    /// Six classes are already queued, so only the rest are counted. For example, 10 bosses leave 4
    /// more draws. With fewer than 6, the count goes negative and every later shift adds 0.
    /// </summary>
    public void SetBossCount(int iBossCount) {
        if(iBossCount < 0 ){
            iBossCount = 0;
        }
        bossCount = iBossCount - 6;
        if(bossClassObj){
            bossClassObj.SendMessage("SetBossCount", iBossCount, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Does nothing until Initial has created the list.
    /// </summary>
    public void AddStoryGID(int iGID) {
        if(pStoryList == null){
            return;
        }
        pStoryList.Add(iGID);
    }

    /// <summary>
    /// Returns the oldest queued id and removes it. An empty queue returns 0, so 0 also means
    /// nothing is waiting.
    /// </summary>
    public int GetStoryGID(){
        int getGID;
        if(pStoryList == null){
            return 0;
        }
        if(pStoryList.Count == 0){
            return 0;
        }
        getGID = pStoryList[0];
        pStoryList.RemoveAt(0);
        return getGID;
    }

    public bool GetCollectWordD(){
        return getCollectD;
    }
    public bool GetCollectWordO(){
        return getCollectO;
    }
    public bool GetCollectWordP(){
        return getCollectP;
    }
    public bool GetCollectWordA(){
        return getCollectA;
    }
    public bool GetCollectBoard(){
        return getCollectBG;
    }

    public bool GetEventBall(){
        return getEventBall;
    }
    
    /// <summary>
    /// Works out max(aBoss - 4, 0) / 2 + 1 with integer division. For example, 9 kills give 5 / 2 +
    /// 1 = 3, and 3 kills give 1. The result is also saved through AddBonus.
    /// </summary>
    public int AddKillBossBonus(){
        int bonus = aBoss - 4;
        if(bonus < 0){
            bonus = 0;
        }
        bonus =  (bonus / 2) + 1;
        AddBonus(bonus);
        return bonus;
    }

    /// <summary>
    /// The total is kept in PlayerPrefs as a decimal string under the current game name. Without a
    /// stored game name, nothing is saved.
    /// </summary>
    public void AddBonus(int iBonus){
        string gamename = PlayerPrefs.GetString("GameName", "NoGameData");
        if(gamename != "NoGameData"){
            int bonus = 0;
            string bonusStr = PlayerPrefs.GetString(gamename+"_playerBonus");
            if(bonusStr != string.Empty){
                bonus = int.Parse(bonusStr);
            }
            bonus += iBonus;
            PlayerPrefs.SetString(gamename+"_playerBonus", "" + bonus);
        }
    }
    
    /// <summary>
    /// Returns 0 when no game name or no bonus has been stored yet.
    /// </summary>
    public int GetBonus(){
        string gamename = PlayerPrefs.GetString("GameName", "NoGameData");
        int bonus = 0;
        if(gamename != "NoGameData"){
            string bonusStr = PlayerPrefs.GetString(gamename+"_playerBonus");
            if(bonusStr != string.Empty){
                bonus = int.Parse(bonusStr);
            }
        }
        return bonus;
    }


    /// <summary>
    /// playTime is counted in seconds, so this returns minutes.
    /// </summary>
    public float GetPlayTime(){
        return playTime / 60;
    }
    
    public void SetCalcCalories(bool enabled){
        isCalcCalories = enabled;
    }
    
    public bool GetCalcCalories(){
        return isCalcCalories;
    }
    
    /// <summary>
    /// Activates the wanted panel and passes the message type to it, but only after LoadActData has
    /// found the panel.
    /// </summary>
    public void ShowPlayMsg(int iType){
        if(wantedCamera){
            wantedCamera.active = true;
            wantedCamera.SendMessage("ShowMsg", iType, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void SetPlayStage(int iStage){
        curStage = iStage;
    }
    
    public int GetPlayStage(){
        return curStage;
    }

    public void SetStageClear(bool isClear){
        stageClear = isClear;
    }
    
    public bool isStageClear(){
        return stageClear;
    }

    public bool GetCloseTouchScreean(){
        return hintScreen;
    }
}

/// <summary>
/// Groups integer attack modifiers. As a struct it is copied on assignment, so changing a copy does
/// not change the original.
/// </summary>
public struct stAtkProperty
{
	public int m_AddAtk;
	public int m_AddDamage;
	public int m_ItemProb;
	public int m_MobProb;
	public int m_AddCritical;
	public int m_AddCriticalDamage;
	public int m_AddHitCount;
	public int m_AddMoney;
	public int m_AddEnergy;
	public int m_AddStun;
	public int m_AddAtkBonus;
};

/// <summary>
/// Groups integer defence modifiers, with the same copy-on-assignment behaviour as stAtkProperty.
/// </summary>
public struct stDefProperty
{
	public int m_AddDef;
	public int m_DelBlock;
	public int m_AddSlide;
	public int m_DelBreak;
};
