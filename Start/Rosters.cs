// The scene rosters: what the Unity scenes held, by the names the code finds them and the
// project scripts they carry, plus the inspector values and references the code reads from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Start
{
    public static class Rosters
    {
        /// <summary>The scene the player loads first: the roots that live for the whole run, then the menu.</summary>
        public const string First = "Start";

        // One line per object: "path: Script Script | field=value; field=@object path".
        // A field is set on every script of the object that has it.
        // "@path" points at another object of the scene (as GameObject, Transform or the field's script type);
        // "field=+Widget" makes a child object named after the field holding that widget (a label, a sprite);
        // "field=+Widget[N]" an array of N such children (field0..), "+[N]" of N plain objects;
        // "field=+Texture2D[N]" an array of N blank assets of a type that is not a component (images);
        // "tag=T" tags the object; "active=false" leaves it inactive (set last, after every link);
        // "field=" a reference the scene left empty (the code then finds the object by name);
        // "[01-18]" in a path makes one object per number: the line is repeated with 01, 02, … in its place.
        // A template the code instantiates (a list row, a prompt) sits under an inactive holder: only its copies are live.
        // A root named "Main Camera" is tagged MainCamera and given a Camera by the engine stand-in.

        // The roots kept by StaticObjScript from the first scene on: FlowClearScript deletes them before the
        // Store, GoBackMenu brings them back. The Menu and the acts reach them through Camera.mainCamera (the
        // Menu's stage and arena buttons make the doll and set the mode and stage before an act loads). What
        // links them stands under them; the pause and hint cameras hide themselves, so their roots stay
        // findable by FlowClearScript.
        const string Kept = @"
_LoadMenu_: Camera StaticObjScript
GUI: Camera StaticObjScript SceneMainUIScript CamClearingScript CamGUIScript | mainCamera=@Main Camera; streetManager=@StreetManager; loadMenuGO=@_LoadMenu_; playerDataGO=@GUI/PlayerData; continueGO=@GUI/ContinueUI; icnBossClass=+UISprite[6]; m_btnSkillList=@GUI/BtnSkill0,@GUI/BtnSkill1,@GUI/BtnSkill2; btnSkill=@GUI/BtnSkill0,@GUI/BtnSkill1,@GUI/BtnSkill2; m_barSkillList=+UIFilledSprite[3]; barSkill=@GUI/m_barSkillList0,@GUI/m_barSkillList1,@GUI/m_barSkillList2; imgSkill=+UISlicedSprite[3]; uiSPLv=+UISlicedSprite[4]; uiSPAtk=+UISlicedSprite[4]; uiSPDef=+UISlicedSprite[4]; labMoney=+UILabel; labLevel=+UILabel; labDistance=+UILabel; labKillMobs=+UILabel; labKillBoss=+UILabel
Main Camera: StaticObjScript RunPGMainScript runGUI ActionScript | g_streetMgr=@StreetManager; g_resourceMgr=@ResourceManager; g_avatorMgr=@AvatorManager; g_bloodManager=@BloodManager; g_AudioManager=@AudioManager; g_SkillManager=@SkillManager; g_FllowerManager=@FllowerManager; g_GUICamera=@GUI; g_TeachCamera=@TeachUI/Camera; g_BikeStartSignalCamera=@GUI/StartSignalUI; bossClassObj=@GUI
_flow_: StaticObjScript
StreetManager: StaticObjScript FrontWallScript FadeOutScript StreetSelectScript | g_BonusObj=@GUI/StageBonus
ResourceManager: StaticObjScript ResourceScript
AvatorManager: StaticObjScript AvatorScript | g_ResourceMgr=@ResourceManager; g_Target=@AvatorBone; g_WeaponPosHandR=@AvatorBone/Bip01 R Hand/Bip01 R Finger0
AvatorBone: StaticObjScript Animation BoxCollider LevelUpScript | tag=Player; g_Billboard=@LevelUp
AvatorBone/Bip01 R Hand/Bip01 R Finger0
BloodManager: StaticObjScript BloodDigitScript | g_BloodDigitImage=+Texture2D[10]
AudioManager: StaticObjScript AudioScript | _AudioSourceList=+AudioSource[2]
SkillManager: StaticObjScript SkillScript
FllowerManager: StaticObjScript FllowerScript
Directional light: StaticObjScript
LevelUp: StaticObjScript MeshRenderer
PassUI: StaticObjScript
PassUI/Camera: CamPassScript | m_MainCameraObj=@Main Camera; m_BtnContinue=@PassUI/Camera/BtnContinue; m_WeaponIconObj=+UISlicedSprite; m_WeaponNameObj=+UILabel; m_WeaponPropertyObj=+UILabel; m_ClassIconObj=+UISlicedSprite; m_ClassNameObj=+UILabel; m_ClassPropertyObj=+UILabel; m_AgeObj=+UILabel; m_DistanceObj=+UILabel; active=false
PassUI/Camera/BtnContinue: btnContinueScript | g_PassMenuCamera=@PassUI/Camera
TeachUI: StaticObjScript
TeachUI/Camera: CamTeachScript | m_MainObj=@Main Camera; active=false
TeachUI/Camera/BtnNext: BtnTeachScript | m_TeachScript=@TeachUI/Camera
GUI/StartSignalUI: CamStartSignalScript | _mainObj=@Main Camera; _texDigit=+Texture2D[4]; active=false
GUI/ContinueUI: ContinueScript | _MainObj=@Main Camera; _LabMoney=+UILabel; _BtnMoney=@GUI/ContinueUI/BtnMoney; _BtnBonus=@GUI/ContinueUI/BtnBonus; active=false
GUI/ContinueUI/BtnMoney: BoxCollider BtnContinueScript | _ContinueObj=@GUI/ContinueUI; _ButtonType=Continue_Money
GUI/ContinueUI/BtnBonus: BoxCollider BtnContinueScript | _ContinueObj=@GUI/ContinueUI; _ButtonType=Continue_Bonus
GUI/ContinueUI/BtnGiveUp: BtnContinueScript | _ContinueObj=@GUI/ContinueUI; _ButtonType=GiveUp
GUI/BtnPause: btnPassModesScript | g_PassMenuCamera=@PassUI/Camera
GUI/BtnSkill0: BoxCollider btnSkillScipt BtnUseSkillScript | g_SkillManager=@SkillManager; _GuiScript=@GUI; g_SkillIndx=0; _SkillIndx=0
GUI/BtnSkill1: BoxCollider btnSkillScipt BtnUseSkillScript | g_SkillManager=@SkillManager; _GuiScript=@GUI; g_SkillIndx=1; _SkillIndx=1
GUI/BtnSkill2: BoxCollider btnSkillScipt BtnUseSkillScript | g_SkillManager=@SkillManager; _GuiScript=@GUI; g_SkillIndx=2; _SkillIndx=2
GUI/BtnBack: BtnClearingScript btnStartModeScript | guiGO=@GUI
GUI/BtnStore: BtnClearingScript | guiGO=@GUI
GUI/BtnReplay: btnRetryScript BtnClearingScript | guiGO=@GUI
GUI/btnQuit: BtnClearingScript btnStartModeScript | guiGO=@GUI
GUI/btnQuit_Imm: BtnClearingScript btnStartModeScript | guiGO=@GUI
GUI/BtnBack_Imm: BtnClearingScript btnStartModeScript | guiGO=@GUI
GUI/BtnGod: BtnClearingScript btnStartModeScript | guiGO=@GUI
GUI/HistoryBtn: BtnClearingScript | guiGO=@GUI
GUI/PlayerDataBtn: BtnClearingScript | guiGO=@GUI
GUI/StageBonus: DataBonusScript | _labIcon=+UILabel; _spIcon=+UISprite; active=false
GUI/StageBonus/BtnBonus: BtnBonusScript | _bonusObj=@GUI/StageBonus
GUI/PlayerData: CamAchievementScript | achievementGO=+[1]; labUserName=+UILabel; labUserLevel=+UILabel; labUserAtk=+UILabel; labUserDef=+UILabel; labUserAchievement=+UILabel
";

        // An act scene's own objects; DataActScript hands its cameras and the player's shadow to the kept ones.
        const string ActObjects = @"
BossShadow
PlayerShadow: MeshRenderer
ClassJudgeUI: CamRouletteScript | _texSlotList=+UITexture[5]; _transSlotList=+[5]; _posSlotList=+[5]; _texRouletteList=+Texture2D[5]; _PlayerClassIconList=+Texture2D[4]; _BossClassIconList=+Texture2D[3]; active=false
WantedUI: CamWantedScript | active=false
WantedUI/BtnTarget_1: BtnWantedScript btnWantedModeScript | wantedCam=@WantedUI
WantedUI/BtnTarget_2: BtnWantedScript btnWantedModeScript | wantedCam=@WantedUI
_actData_ | _classJudgeCamera=@ClassJudgeUI; _wantedSysCamera=@WantedUI; _playerShadowObj=@PlayerShadow
";
        // An act scene that plays: its button's Start sets the run going. The quest board's scene has none.
        const string Act = ActObjects + "BtnStoryMode: btnStoryModeScript\n";

        /// <summary>
        /// The key is the scene name passed to EngineHost.Register and looked up again by
        /// SceneLinks. The roster texts are joined by plain string concatenation, so every fragment
        /// except the last must end with a newline. Links are only collected here and applied when
        /// SceneLinks wakes. A path's fields therefore meet whatever scripts its object carries at
        /// that point. The act scenes rely on this: they list _actData_'s links (in ActObjects)
        /// before the line that names its scripts.
        /// </summary>
        static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
        {
            [First] = @"
_storeData_: StaticObjScript DataStoreScript DataWeaponScript DataArmorScript DataShoesScript DataSkillScript DataItemsScript DataSuitScript DataRaffleScript DataPrizeScript DataAchievementScript
_gameData_: StaticObjScript PStoreData PUserData
_netObj_: StaticObjScript AppDaemon
" + Kept + "Loading: LoadingScript | g_LoadSceneName=Menu; g_StartAtPlane=StartAtLogin",
            ["Menu"] = @"
_Event_: FlowEventScript | _EventObjList=@_Event_/Prompts/RateUs
_Event_/Prompts | active=false
_Event_/Prompts/RateUs/BtnRate: BtnRateUsScript | _BtnType=Rate; _Bonus=20; _Root=@_Event_/Prompts/RateUs
_Event_/Prompts/RateUs/BtnRemind: BtnRateUsScript | _BtnType=ReMind; _Root=@_Event_/Prompts/RateUs
_Event_/Prompts/RateUs/BtnNever: BtnRateUsScript | _BtnType=Never; _Root=@_Event_/Prompts/RateUs
AppCloudUI: CamAppCloudScript | m_CamStart=@StartUI; m_CamMain=@MainUI; m_CamBonus=@BonusUI; m_ActRewardGO=@ActRewardUI; btnPopupOk=@AppCloudUI/btnPopupOk; btnRegOk=@AppCloudUI/BtnRegSend; btnRegCancel=@AppCloudUI/BtnRegCancel; m_btnStory=@StartUI/StartPlane/BtnStory; labPopup=+UILabel; labLog=+UILabel; labLoginAccount=+UILabel; labLoginPass=+UILabel; labRegAccount=+UILabel; labRegName=+UILabel; labRegPass=+UILabel; labChkPass=+UILabel; labChkAccount=+UILabel; labChkName=+UILabel
AppCloudUI/btnPopupOk: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=21
AppCloudUI/BtnLogin: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=11
AppCloudUI/BtnLoginOk: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=5
AppCloudUI/BtnRegister: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=2
AppCloudUI/BtnRegOk: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=3
AppCloudUI/BtnFacebook: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=31
AppCloudUI/BtnRegSend: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=4; active=false
AppCloudUI/BtnRegCancel: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=12; active=false
StartUI: SceneStartScript | m_CamAppCloud=@AppCloudUI; m_CamMain=@MainUI; m_startPlane=@StartUI/StartPlane; labCreateName=+UILabel
StartUI/StartPlane/BtnStart: BtnCreateScript | mainUICamera=@StartUI
StartUI/StartPlane/BtnCreate: BtnCreateScript | mainUICamera=@StartUI
StartUI/StartPlane/BtnStory: BtnAppCloudScript | m_AppCloudCamera=@AppCloudUI; flag=1
MainUI: CamMainUIScript | startCamera=@StartUI; stageCamera=@StageUI; numCountDown=+UILabel; btnStart=@MainUI/BtnStart; icnWeapon1=+UISlicedSprite; icnWeapon2=+UISlicedSprite; icnWeapon3=+UISlicedSprite; icnWeaponLv1=+UISlicedSprite; icnWeaponLv2=+UISlicedSprite; icnWeaponLv3=+UISlicedSprite; icnArmor1=+UISlicedSprite; icnArmor2=+UISlicedSprite; icnArmorLv1=+UISlicedSprite; icnArmorLv2=+UISlicedSprite; icnShoes=+UISlicedSprite; numPower1=+UISlicedSprite; numPower2=+UISlicedSprite; numMoney1=+UISlicedSprite; numMoney2=+UISlicedSprite; numMoney3=+UISlicedSprite; numMoney4=+UISlicedSprite; numMoney5=+UISlicedSprite; numMoney6=+UISlicedSprite; numMoney7=+UISlicedSprite; numBadge1=+UISlicedSprite; numBadge2=+UISlicedSprite; numBadge3=+UISlicedSprite; numBadge4=+UISlicedSprite; numBadge5=+UISlicedSprite; spUIGO=+UISlicedSprite; digitalGO=+UISlicedSprite; ImmortalGO=+UISlicedSprite
MainUI/txtUI
MainUI/BtnStart: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnStore: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnQuest: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnArena: btnAvatorCreaterScript btnModeScript BtnMainUIScript | g_AvatorCreaterFunc=1; g_GameMode=Rush; mainCamera=@MainUI
MainUI/BtnWp1: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnEq1: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnSk1: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnShoes: BtnMainUIScript | mainCamera=@MainUI
MainUI/BtnOption: BtnMainUIScript BtnOptionUIScript | mainCamera=@MainUI; m_OptionCamera=@OptionUI
MainUI/BtnManual: BtnMainUIScript BtnManualScript | mainCamera=@MainUI; manualCamera=@ManualUI
MainUI/BtnLeaveGame: BtnLeaveGameScript
StageUI: CamStageScript | btnStageList=@StageUI/BtnStage1,@StageUI/BtnStage2; icnLockList=+UISprite[2]
StageUI/BtnGoBack: BtnMainUIScript | mainCamera=@MainUI
StageUI/BtnStage1: BoxCollider btnAvatorCreaterScript btnModeScript btnActScript BtnStoryScript | g_AvatorCreaterFunc=1; g_ActStage=1; mainCamera=@MainUI; actName=Main; checkPlayed=true
StageUI/BtnStage2: BoxCollider
StageUI/Map
StageUI/BtnNavigationLeft: BtnNavigationLeftScript | spMap=@StageUI/Map; btnActGroup=+[9]
StageUI/TouchControl: TouchControlScript | _Content=@StageUI/Map
StageUI/PanelLeft: TouchPanelScript | _Dir=Left; _controler=@StageUI/TouchControl
StageUI/PanelRight: TouchPanelScript | _Dir=Forward; _controler=@StageUI/TouchControl
BonusUI: BonusScript | m_loginBonusGO=@BonusUI; m_todayBonusLab=+UILabel; m_todayBonusSp=+UISprite; m_labBonus=+UILabel[5]; m_spBonus=+UISprite[5]; m_spGots=+[5]; active=false
BonusUI/BtnBonusDay: BtnBonusDayScript | m_camBonusGO=@BonusUI
ActRewardUI: ActRewardScript | m_actRewardGO=@ActRewardUI; m_rewardRows=+[3]; m_labRewards=+UILabel[3]; m_spRewards=+UISprite[3]; m_spTypes=+UISprite[3]; active=false
ActRewardUI/BtnActReward: BtnActRewardScript | m_ActRewardGO=@ActRewardUI
OptionUI: CamOptionScript | m_MainUICamera=@MainUI; active=false
OptionUI/BtnMusic1: BtnMusicScript | m_OptionCamera=@OptionUI
OptionUI/BtnMusic2: BtnMusicScript | m_OptionCamera=@OptionUI
OptionUI/BtnSound1: BtnMusicScript | m_OptionCamera=@OptionUI
OptionUI/BtnSound2: BtnMusicScript | m_OptionCamera=@OptionUI
OptionUI/BtnVibrate: BtnMusicScript | m_OptionCamera=@OptionUI
OptionUI/BtnBack: BtnMusicScript | m_OptionCamera=@OptionUI
ManualUI: CamManualScript | MainUICam=@MainUI; txtPage=+[3]; BtnRight=@ManualUI/BtnRight; BtnLeft=@ManualUI/BtnLeft; active=false
ManualUI/BtnRight: BtnManualScript | manualCamera=@ManualUI
ManualUI/BtnLeft: BtnManualScript | manualCamera=@ManualUI
ManualUI/BtnBack: BtnManualScript | manualCamera=@ManualUI
",
            ["GoBackMain"] = "Loading: LoadingScript | g_LoadSceneName=Menu; g_StartAtPlane=UnKnown",
            ["GoBackMenu"] = Kept + "Loading: LoadingScript | g_LoadSceneName=Menu; g_StartAtPlane=StartAtProfile",
            ["PreAct"] = "Loading: FlowActScript",
            ["PreStore"] = "Loading: FlowClearScript",
            ["Store"] = @"
StoreMain: CamStoreMainScript | m_StoreCameraObj=@StoreBack; m_PageCameraObj=@WeaponUI; m_ArmorCameraObj=@ArmorUI; m_ShoesCameraObj=@ShoesUI; m_ItemsCameraObj=@ItemsUI; m_RaffleCameraObj=@RaffleUI; m_SkillCameraObj=@SkillUI; m_SuitCameraObj=@SuitUI; m_CloudCameraObj=@StoreCloudUI; m_AppCloudObj=; m_StoreBackObj=@StoreBG; m_FreeBadgeObj=@FreeBadgeUI; m_MergeCameraObj=@MergeUI; m_HairStyleCameraObj=@HairStyleUI; m_FashionCameraObj=@FashionUI; m_OnSaleBoardGO=+UISprite; m_PlayerMoneyObj=+UISprite[7]; m_PlayerBadgeObj=+UISprite[5]
StoreBack: CamStoreBackScript | m_MainCameraObj=@StoreMain; m_PlayerMoneyObj=+UISlicedSprite[5]; m_PlayerBonusObj=+UISlicedSprite[5]; m_GroupStoreObj=@StoreBack/Store; m_GroupSuitObj=@StoreBack/Suit; m_GroupMergeObj=@StoreBack/Merge; m_BtnStoreBuyObj=@StoreBack/Store/BtnBuyUp; m_BtnStoreExchangeObj=@StoreBack/Store/BtnExchange; m_BtnStoreEquipObj=@StoreBack/Store/BtnEquip; m_BtnStoreMergeObj=@StoreBack/Store/BtnMerge; m_BtnStoreChargeObj=@StoreBack/Store/BtnCharge; m_BtnSuitExchangeObj=@StoreBack/Suit/BtnExchange; m_BtnSuitEquipObj=@StoreBack/Suit/BtnEquip; m_BtnSuitChargeObj=@StoreBack/Suit/BtnCharge; m_BtnMergeConfirmMergeObj=@StoreBack/Merge/BtnConfirmMerge; active=false
StoreBG: StoreBGScript | BackSize=1; BackLen=2; BackWid=1
StoreBG/AllBackLogoGO
WeaponUI: CamStoreScript | storebkCamGO=@StoreBack; dialogCamGO=@WeaponSlotUI; icnWeapon=+UISlicedSprite[3]; icnWeaponLv=+UISlicedSprite[3]; BtnIcon=+UISprite[18]; ImgBG=+UISlicedSprite[18]; LabName=+UILabel[18]; LabLock=+UISlicedSprite[18]; ImgEquip=+[18]; active=false
WeaponUI/BtnItem[01-18]: BtnBuyScript | mainCam=@StoreMain
WeaponSlotUI | active=false
WeaponSlotUI/BtnSlot[1-3]: BtnBuyScript | mainCam=@StoreMain
WeaponSlotUI/BtnOK: BtnBuyScript | mainCam=@StoreMain
ArmorUI: CamArmorScript | storebkCamGO=@StoreBack; dialogCamGO=@ArmorSlotUI; icnArmor=+UISlicedSprite[2]; icnArmorLv=+UISlicedSprite[2]; BtnIcon=+UISprite[9]; ImgBG=+UISlicedSprite[9]; LabName=+UILabel[9]; LabLock=+UISlicedSprite[9]; ImgEquip=+[9]; active=false
ArmorUI/BtnItem[01-09]: BtnBuyScript | mainCam=@StoreMain
ArmorSlotUI | active=false
ArmorSlotUI/BtnSlot[1-2]: BtnBuyScript | mainCam=@StoreMain
ArmorSlotUI/BtnOK: BtnBuyScript | mainCam=@StoreMain
ShoesUI: CamShoesScript | storebkCamGO=@StoreBack; dialogCamGO=@ShoesSlotUI; icnShoes=+UISlicedSprite; BtnIcon=+UISprite[10]; ImgBG=+UISlicedSprite[10]; LabName=+UILabel[10]; ImgEquip=+[10]; active=false
ShoesUI/BtnItem[01-10]: BtnBuyScript | mainCam=@StoreMain
ShoesSlotUI | active=false
ShoesSlotUI/BtnSlot1: BtnBuyScript | mainCam=@StoreMain
ShoesSlotUI/BtnOK: BtnBuyScript | mainCam=@StoreMain
ItemsUI: CamItemScript | storebkCamGO=@StoreBack; BtnIcon=+UISprite[3]; ImgBG=+UISlicedSprite[3]; LabName=+UILabel[3]; active=false
ItemsUI/BtnItem[01-03]: BtnBuyScript | mainCam=@StoreMain
SkillUI: CamSkillScript | storebkCamGO=@StoreBack; dialogCamGO=@SkillSlotUI; icnSkill=+UISlicedSprite[3]; icnSkillLv=+UISlicedSprite[3]; BtnIcon=+UISprite[13]; ImgBG=+UISlicedSprite[13]; LabLock=+UISlicedSprite[13]; LabName=+UILabel[13]; ImgEquip=+[13]; active=false
SkillUI/BtnItem[01-13]: BtnBuyScript | mainCam=@StoreMain
SkillSlotUI | active=false
SkillSlotUI/BtnSlot[1-3]: BtnBuyScript | mainCam=@StoreMain
SkillSlotUI/BtnOK: BtnBuyScript | mainCam=@StoreMain
FashionUI | active=false
FashionUI/BtnSuit: BtnStoreEventScript | m_MainCameraObj=@StoreMain
FashionUI/BtnHair: BtnStoreEventScript | m_MainCameraObj=@StoreMain
SuitUI: CamSuitScript | storebkCamGO=@StoreBack; avatorGO=@AvatorManager; BtnIcon=+UISprite[11]; ImgBG=+UISlicedSprite[11]; ImgEquip=+[11]; LabName=+UILabel[11]; active=false
SuitUI/BtnItem[01-11]: BtnBuyScript | mainCam=@StoreMain
SuitUI/BtnItem0[1-9]: btnAvatorSuitScript | _AvatorManager=@AvatorManager; _SuitGID=70[1-9]1
HairStyleUI: CamHairStyleScript DataHairStyleScript btnAvatorHairStyleScript | _storebkCamGO=@StoreBack; _mainCamGO=@StoreMain; _avatorGO=@AvatorManager; _AvatorManager=@AvatorManager; _ItemObj=@Templates/HairItem; _parentPlane=@HairStyleUI; active=false
AvatorManager: AvatorScript | g_ResourceMgr=@ResourceManager; g_Target=@AvatorBone
ResourceManager: ResourceScript
AvatorBone
RaffleUI: CamRaffleScript | storebkCamGO=@StoreBack; dialogCamGO=@PrizeUI; weaponCamGO=@WeaponUI; armorCamGO=@ArmorUI; skillCamGO=@SkillUI; icnPrize=+UISlicedSprite; icnPrizeName=+UILabel; BtnIcon=+UISprite[11]; ImgBG=+UISlicedSprite[11]; LabLock=+UISlicedSprite[11]; LabName=+UILabel[11]; active=false
RaffleUI/BtnItem[01-11]: BtnBuyScript | mainCam=@StoreMain
PrizeUI | active=false
PrizeUI/BtnOK: BtnBuyScript | mainCam=@StoreMain
MergeUI: CamMergeScript | _storebkCamGO=@StoreBack; _mainCamGO=@StoreMain; _weaponCamGO=@WeaponUI; _armorCamGO=@ArmorUI; _skillCamGO=@SkillUI; _ItemObj=@Templates/MergeItem; _parentPlane=@MergeUI; active=false
Templates | active=false
Templates/HairItem: BtnStoreHairStyleScript BtnBuyScript | _Item=+UISprite; _Name=+UILabel; _Equip=+
Templates/MergeItem: BtnStoreItemScript BtnBuyScript | _Item=+UISprite; _Name=+UILabel; _NumList=+UISprite[2]
FreeBadgeUI: CamFreeBadgeScript | metapsObj=@Metaps; LabMsg=+UILabel; active=false
FreeBadgeUI/BtnOK: BtnBuyScript | mainCam=@StoreMain
Metaps: MetapsMain
StoreCloudUI: CamStoreAppCloudScript | m_WeaponCamGO=@WeaponUI; m_ArmorCamGO=@ArmorUI; m_StoreCamGO=@StoreBack; m_MainCamGO=@StoreMain; btnPopupOk=@StoreCloudUI/btnPopupOk; btnPopupCancel=@StoreCloudUI/btnPopupCancel; labPopup=+UILabel; labLoging=+UILabel; labLog=+UILabel; storeBtnProducts=@StoreCloudUI/Product1,@StoreCloudUI/Product2,@StoreCloudUI/Product3; active=false
StoreCloudUI/btnPopupOk: BtnStoreAppSwitchScript | m_AppCloudCamera=@StoreCloudUI; flag=21
StoreCloudUI/btnPopupCancel: BtnStoreAppSwitchScript | m_AppCloudCamera=@StoreCloudUI; flag=21
StoreCloudUI/Product[1-3]: BtnGameCloudBuy | cloudCam=@StoreCloudUI
StoreCloudUI/Product[1-3]/spItem01: UISprite
StoreCloudUI/Product[1-3]/spNum[1-4]: UISlicedSprite
StoreMain/BtnBack: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnWeapon: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnEquip: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnSkill: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnShoes: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnItem: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnMoney: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnFashion: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnSkin: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreMain/BtnFreeBadge: BtnStoreEventScript | m_MainCameraObj=@StoreMain
StoreBack/btnBack: BtnBuyScript | mainCam=@StoreMain
StoreBack/BtnMoneyRefresh: BtnBuyScript | mainCam=@StoreMain
StoreBack/Store/BtnBuyUp: BtnBuyScript BoxCollider | mainCam=@StoreMain
StoreBack/Store/BtnExchange: BtnBuyScript BoxCollider | mainCam=@StoreMain
StoreBack/Store/BtnEquip: BtnBuyScript BoxCollider | mainCam=@StoreMain
StoreBack/Store/BtnMerge: BtnBuyScript BoxCollider | mainCam=@StoreMain
StoreBack/Store/BtnCharge: BtnBuyScript | mainCam=@StoreMain
StoreBack/Suit/BtnBuyUp: BtnBuyScript | mainCam=@StoreMain
StoreBack/Suit/BtnExchange: BtnBuyScript BoxCollider | mainCam=@StoreMain
StoreBack/Suit/BtnEquip: BtnBuyScript BoxCollider | mainCam=@StoreMain
StoreBack/Suit/BtnCharge: BtnBuyScript | mainCam=@StoreMain
StoreBack/Merge/BtnConfirmMerge: BtnBuyScript BoxCollider | mainCam=@StoreMain
",
            ["Main"] = Act + "_actData_: ActBase Act1 DataActScript",
            ["Quest"] = ActObjects + "_actData_: ActBase ActDemo DataActScript\nQuestUICamera: CamQuestScript | GUIGO=@GUI; mainScript=@GUI; QuestListGO=@QuestUICamera/StorageGO/QuestListGO" + @"
QuestUICamera/StorageGO | active=false
QuestUICamera/StorageGO/QuestListGO: UIDragPanelContents
QuestUICamera/StorageGO/QuestListGO/LabMsg: UILabel
QuestUICamera/StorageGO/QuestListGO/LabCoin: UILabel
QuestUICamera/StorageGO/QuestListGO/LabBadge: UILabel
QuestUICamera/StorageGO/QuestListGO/LabUnlock: UILabel
QuestUICamera/StorageGO/QuestListGO/IconCoin
QuestUICamera/StorageGO/QuestListGO/IconXmark_1
QuestUICamera/StorageGO/QuestListGO/IconBadge
QuestUICamera/StorageGO/QuestListGO/IconXmark_2
QuestUICamera/StorageGO/QuestListGO/IconUnlock
QuestUICamera/StorageGO/QuestListGO/IconStamp
QuestUICamera/StorageGO/QuestListGO/BtnGet: BtnQuestListScript
QuestUICamera/BtnAdv: BtnQuestScript | questCamera=@QuestUICamera
QuestUICamera/BtnFight: BtnQuestScript | questCamera=@QuestUICamera
QuestUICamera/BtnEtc: BtnQuestScript | questCamera=@QuestUICamera
QuestUICamera/BtnBack: BtnQuestScript | questCamera=@QuestUICamera",
            ["Arena"] = Act + "_actData_: ActBase ActRush DataActScript\nArenaUI: CamArenaScript | mainCamera=@Main Camera" + @"
ArenaUI/BtnBrave: BtnArenaScript | arenaCamera=@ArenaUI
ArenaUI/BtnFriend: BtnArenaScript | arenaCamera=@ArenaUI
ArenaUI/BtnWorld: BtnArenaScript | arenaCamera=@ArenaUI
ArenaUI/BtnBack: BtnArenaScript | arenaCamera=@ArenaUI",
        };

        // Prefabs the code loads by path, with the project scripts it gets or that act on a hit, and the
        // values and tags those read ("path: Script | field=value; tag=T"); their art stays blank. A path ending
        // in "*" stands for every path it begins, a value "*" for the rest of the path there; "+[N]" makes N
        // child objects. Every street holds its points (Street).
        const string Prefabs = @"
street/*: WayPointScript
item/item-a-none-money: ItemPositionScript ItemMoneyScript
item/item-a-none-event: ItemPositionScript ItemStoryScript
item/item-a-none-levelup: ItemPositionScript ItemLevelUpScript
item/item-a-none-words-*: ItemPositionScript ItemPRITEFENScript | g_CollectWord=*
item/item-a-none-weapon-*: ItemPositionScript ItemWeaponScript | g_EquipGID=*
item/item-f-armor-*: ItemPositionScript ItemEquipScript | g_EquipGID=*
item/item-m-armor-*: ItemPositionScript ItemEquipScript | g_EquipGID=*
item/item-a-none-speed-*: ItemPositionScript ItemSpeedScript
item/item-a-none-block*: ItemPositionScript ItemBlockScript
item/item-a-rush-block-*: ItemPositionScript ItemBlockScript
mob/9000*: ItemPositionScript MobFlyScript | tag=Mob
mob/mob-bike: ItemPositionScript MobFlyScript | tag=Mob
mob/Empty_Mob: ItemPositionScript
mob/910*: BossEncounterScript
mob/mob-bike-boss: BossEncounterScript
skill/BossSkill_block: ItemPositionScript BossSkillScript | _SkillLocus=Fall; tag=BossSkill
skill/BossSkill_bullet: BossSkillScript | _SkillLocus=Line; tag=BossSkill
skill/BossSkill_mask: BossSkillScript | _SkillLocus=Mask; tag=BossSkill
skill/9000*: ItemPositionScript
skill/SkillBombMouse: ItemPositionScript | tag=Skill_Bomb
skill/SkillEffect_*: SkillEffectScript
skill/SkillEffect_Magnet: SkillEffectScript | tag=Skill_Magnet
skill/SkillEffect_shield: SkillEffectScript | tag=Skill_Shield
skill/SkillEffect_BigJump: SkillEffectScript | tag=Skill_BigJump
skill/SkillEffect_wind: SkillEffectScript | tag=Skill_Wind
skill/SkillEffect_AbsorbHP: SkillEffectScript | tag=Skill_AbsorbHP
skill/SkillEffect_Hand: SkillEffectScript | tag=Skill_Hand
skill/SkillEffect_Big: SkillEffectScript ItemBigScript | tag=Skil_Big
skill/SkillEffect_Eagle: ItemPositionScript
skill/SkillEffect_Harem_*: ItemHaremScript | _HaremPartner=+[3]
box/box_paper: BoxScript
box/box_wooden: BoxScript
box/box_silver: BoxScript
box/box_golden: BoxScript
box/box_Skill_Lv[1-3]: BoxScript
";

        // Inspector values per scene, applied by SceneLinks before the scene's scripts wake.
        internal static readonly Dictionary<string, List<string[]>> Links = new Dictionary<string, List<string[]>>();

        /// <summary>Registers every scene with the engine stand-in (EngineHost.Register).</summary>
        public static void Register()
        {
            // Links is rebuilt from nothing on each call; each scene's list is also replaced
            // below.
            Links.Clear();
            // Blank lines are dropped, "[a-b]" ranges are expanded, and each line is split at ':'
            // and '|' into path, scripts and fields. For example, "item/item-a-none-weapon-*:
            // ItemPositionScript ItemWeaponScript | g_EquipGID=*" gives three parts. Every prefab
            // line needs a ':', because prefab[1] is read unconditionally.
            foreach (string[] prefab in Prefabs.Split('\n', StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand).Select(l => l.Split(':', '|')))
            {
                // stem is the last path segment without its trailing '*', e.g.
                // "item-a-none-weapon-". A "*" value takes the characters of the instance's name
                // after the stem's length. An instance named "item-a-none-weapon-1011" therefore
                // gets g_EquipGID "1011", which Value then converts to the field's type.
                string path = prefab[0].Trim(), stem = path.Substring(path.LastIndexOf('/') + 1).TrimEnd('*');
                // Script names are resolved once, here, so an unknown name makes Register throw at
                // startup rather than when the prefab is first built.
                Type[] scripts = prefab[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(FindType).ToArray();
                // Each "name=value" pair is split at '=' and trimmed, so f[0] is the field and
                // f[1] the value. A line without '|' has no fields.
                string[][] fields = prefab.Length > 2 ? prefab[2].Split(';').Select(f => f.Split('=').Select(x => x.Trim()).ToArray()).ToArray() : new string[0][];
                // The callback captures this line's scripts, fields and stem, and dresses each
                // object it is handed.
                EngineHost.RegisterPrefab(path, go =>
                {
                    // Scripts go on first because SceneLinks.Apply looks for the field on the
                    // object's components and throws when none has it.
                    foreach (Type t in scripts) go.AddComponent(t);
                    // "tag" is not a field, so it is tested first. A "+[N]" value makes N plain
                    // children named field0…fieldN-1, parented to the instance and passed as a
                    // GameObject[] that Apply sets as is; "_HaremPartner=+[3]" gives
                    // _HaremPartner0, _HaremPartner1 and _HaremPartner2. Any other value is a
                    // string that Value converts.
                    foreach (string[] f in fields)
                        if (f[0] == "tag") go.tag = f[1];
                        else if (f[1].StartsWith("+[")) SceneLinks.Apply(go, f[0], Enumerable.Range(0, int.Parse(f[1].Trim('+', '[', ']')))
                            .Select(i => { GameObject child = new GameObject(f[0] + i); child.transform.parent = go.transform; return child; }).ToArray());
                        else SceneLinks.Apply(go, f[0], f[1] == "*" ? go.name.Substring(stem.Length) : f[1]);
                    // The check is on the component, not the path, so any prefab listing
                    // WayPointScript gets its points, and only after its own fields are set.
                    if (go.GetComponent(typeof(WayPointScript))) Street(go);
                });
            }
            // For each scene, a fresh link list is created, then the links object, then one
            // registration per roster line plus the extra children that "+" fields call for.
            foreach (KeyValuePair<string, string> scene in Scenes)
            {
                List<string[]> links = new List<string[]>();
                Links[scene.Key] = links;
                // SceneLinks finds this scene's list by stripping "_links_" from its own object's
                // name, so the name must be exactly "_links_" plus the key. It is registered
                // before the roster's objects.
                EngineHost.Register(scene.Key, "_links_" + scene.Key, typeof(SceneLinks));
                // The text is split on '\n' without dropping empty entries; the length check below
                // skips the blank lines.
                foreach (string raw in scene.Value.Split('\n').SelectMany(Expand))
                {
                    // Trim also removes a trailing carriage return, so lines written with CRLF
                    // endings still match.
                    string line = raw.Trim();
                    if (line.Length == 0) continue;
                    // parts[0] is "path: scripts" and parts[1], when present, the links. A line
                    // such as "_Event_/Prompts | active=false" has no ':' and registers an object
                    // with no scripts.
                    string[] parts = line.Split('|');
                    // The split is on ':', not on spaces, so paths with spaces such as "Main
                    // Camera" or "AvatorBone/Bip01 R Hand/Bip01 R Finger0" stay whole.
                    string[] head = parts[0].Split(':');
                    string path = head[0].Trim();
                    List<Type> scripts = new List<Type>();
                    if (head.Length > 1)
                        foreach (string name in head[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                            scripts.Add(FindType(name));
                    // The array may be empty; "MainUI/txtUI" and "StageUI/Map" become bare objects
                    // that other lines can point at.
                    EngineHost.Register(scene.Key, path, scripts.ToArray());
                    // Each pair is split at the first '=' only, and kv[1] must exist, so every
                    // pair needs an '='. "field=" yields an empty value, which Value turns into
                    // null.
                    if (parts.Length > 1)
                        foreach (string pair in parts[1].Split(';'))
                        {
                            // A non-string value never reaches here; only the prefab path passes
                            // GameObject arrays to Apply.
                            string[] kv = pair.Split('=', 2);
                            string field = kv[0].Trim(), value = kv[1].Trim();
                            // "+Widget[N]" is parsed by dropping '+' and the closing ']' and
                            // splitting at '['. "+UILabel[3]" gives ["UILabel","3"], "+[5]" gives
                            // ["","5"], "+UILabel" gives ["UILabel"] with count 0, and a lone "+"
                            // (Templates/HairItem's _Equip) gives one plain child.
                            if (value.StartsWith("+"))
                            {
                                string[] widget = value.Substring(1).TrimEnd(']').Split('[');
                                Type[] types = widget[0].Length > 0 ? new[] { FindType(widget[0]) } : new Type[0];
                                int count = widget.Length > 1 ? int.Parse(widget[1]) : 0;
                                // A type that is not a component, such as Texture2D, cannot be put
                                // on a child object. Its "+Texture2D[N]" text is kept as the link
                                // value for Value to build N blank instances, so such a value must
                                // carry "[N]".
                                if (types.Length > 0 && !typeof(Component).IsAssignableFrom(types[0])) { links.Add(new[] { path, field, value }); continue; }
                                // The value is rebuilt as "@child" references for SceneLinks to
                                // find by path. Math.Max makes one child when no count is given,
                                // named without an index.
                                value = "";
                                for (int i = 0; i < Math.Max(count, 1); i++)
                                {
                                    // With a count, children get an index suffix. BonusUI's
                                    // "m_labBonus=+UILabel[5]" registers BonusUI/m_labBonus0…4 and
                                    // the value "@BonusUI/m_labBonus0,@BonusUI/m_labBonus1,…".
                                    // GUI's "labMoney=+UILabel" registers just "GUI/labMoney".
                                    // Other lines may point at these names, as
                                    // barSkill=@GUI/m_barSkillList0 does.
                                    string child = path + "/" + field + (widget.Length > 1 ? i.ToString() : "");
                                    EngineHost.Register(scene.Key, child, types);
                                    value += (i > 0 ? ",@" : "@") + child;
                                }
                            }
                            // Links keep roster order; SceneLinks applies them in that order,
                            // except "active" ones, which it holds back.
                            links.Add(new[] { path, field, value });
                        }
                }
            }
        }

        // A street's points: a row of waypoints 10 units apart, each taking an item or a block, and its
        // enter and exit points at the ends. The job street holds the inn (StreetINNScript), a broken road or
        // a fall trap its gap (WayBreakScript).
        static void Street(GameObject street)
        {
            // Every street gets the same fixed layout of 12 waypoints, overwriting whatever the
            // fields gave these arrays.
            WayPointScript way = (WayPointScript)street.GetComponent(typeof(WayPointScript));
            way.g_WayPoints = new Transform[12];
            way.g_HasItem = new bool[12];
            way.g_HasBlock = new bool[12];
            for (int i = 0; i < 12; i++)
            {
                // WayPoint i sits at z = 10·(i+1), so WayPoint0 is at 10 and WayPoint11 at 120,
                // the same z as the exit point.
                way.g_WayPoints[i] = Point(street, "WayPoint" + i, 10 * (i + 1));
                // Every point is marked as able to take both an item and a block.
                way.g_HasItem[i] = way.g_HasBlock[i] = true;
            }
            way.g_EnterPoints = Point(street, "EnterPoint", 0);
            way.g_ExitPoints = Point(street, "ExitPoint", 120);
            // These are substring tests on the instance's name, so "-break" or "wayinn" anywhere
            // in the name adds the script.
            if (street.name.Contains("wayinn")) street.AddComponent(typeof(StreetINNScript));
            if (street.name.Contains("-break") || street.name.Contains("-falltrap")) street.AddComponent(typeof(WayBreakScript));
        }

        /// <summary>
        /// The point becomes a child object of the street.
        /// </summary>
        static Transform Point(GameObject street, string name, float z)
        {
            Transform point = new GameObject(name).transform;
            point.parent = street.transform;
            // The position is set after parenting, so z is measured along the street's own axis
            // from its origin.
            point.localPosition = new Vector3(0, 0, z);
            return point;
        }

        // A line whose path holds "[a-b]" becomes one line per number from a to b (zero-padded as a).
        static IEnumerable<string> Expand(string line)
        {
            // Only the path part (before '|') is searched, so counts in values such as
            // "+UILabel[3]" are never taken as ranges. Each pass expands the first range found,
            // and the recursion expands any further ones. "StoreCloudUI/Product[1-3]/spNum[1-4]"
            // becomes 12 lines.
            Match m = Regex.Match(line.Split('|')[0], @"\[(\d+)-(\d+)\]");
            if (!m.Success) return new[] { line };
            int from = int.Parse(m.Groups[1].Value), to = int.Parse(m.Groups[2].Value);
            // Replace acts on the whole line, so the same bracket text in a value follows the
            // path's number. "SuitUI/BtnItem0[1-9]: … _SuitGID=70[1-9]1" gives, for n=3,
            // "SuitUI/BtnItem03" with _SuitGID=7031. Numbers are padded to the width of a, so
            // "[01-18]" yields "01"…"18".
            return Enumerable.Range(from, to - from + 1).SelectMany(n => Expand(line.Replace(m.Value, n.ToString().PadLeft(m.Groups[1].Length, '0'))));
        }

        /// <summary>
        /// The lookup order is the game's assembly by plain name, then UnityEngine's with the
        /// "UnityEngine." prefix (Camera, BoxCollider, AudioSource, Texture2D), then UnityEngine's
        /// by plain name, then MetapsMain's assembly. A game type therefore wins over a Unity type
        /// of the same name. Assembly.GetType needs the namespace-qualified name and returns null
        /// when absent.
        /// </summary>
        internal static Type FindType(string name)
        {
            Type t = typeof(AppDaemon).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
                ?? typeof(GameObject).Assembly.GetType(name) ?? typeof(MetapsMain).Assembly.GetType(name);
            // A misspelt roster name fails here with the name in the message.
            if (t == null) throw new InvalidOperationException("roster names an unknown script: " + name);
            return t;
        }
    }

    /// <summary>
    /// First object of every scene: before the scene's scripts wake, sets the inspector values and
    /// references the roster lists (what the Unity scene file held), then removes itself.
    /// </summary>
    public class SceneLinks : MonoBehaviour
    {
        /// <summary>
        /// The held-back links are the "active" ones. GameObject.Find only returns active objects,
        /// so hiding any object before every link has run could make later lookups of it, or of its
        /// children, come back null.
        /// </summary>
        void Awake()
        {
            List<string[]> hidden = new List<string[]>();
            // The scene name comes from this object's own name, as registered by Rosters.Register.
            foreach (string[] link in Rosters.Links[gameObject.name.Substring("_links_".Length)])
                if (link[1] == "active") hidden.Add(link);
                else if (link[1] == "tag") GameObject.Find(link[0]).tag = link[2];
                else Apply(GameObject.Find(link[0]), link[1], link[2]);
            // These run last, in roster order. "Templates | active=false" is applied only after
            // Templates/HairItem's fields have been set through Find.
            foreach (string[] link in hidden) GameObject.Find(link[0]).SetActive(bool.Parse(link[2]));
            Destroy(gameObject);
        }

        internal static void Apply(GameObject go, string field, object value)
        {
            bool found = false;
            foreach (Component c in go.GetComponents(typeof(Component)))
            {
                FieldInfo f = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f == null) continue;
                // Non-string values, the children arrays built for prefabs, are assigned as they
                // are.
                f.SetValue(c, value is string ? Value((string)value, f.FieldType) : value);
                found = true;
            }
            // When no component on the object has the field, this throws with the object and field
            // names.
            if (!found) throw new InvalidOperationException(go.name + " has no field " + field);
        }

        static object Value(string value, Type type)
        {
            // An empty value, from "field=" such as the Store's "m_AppCloudObj=", leaves a null
            // reference.
            if (value.Length == 0) return null;
            // The value has the form "+Type[N]", kept by Register for non-component assets. The
            // field must be an array, and it receives N fresh instances; BloodManager's
            // g_BloodDigitImage=+Texture2D[10] gets ten.
            if (value.StartsWith("+"))
            {
                string[] asset = value.Substring(1).TrimEnd(']').Split('[');
                Array assets = Array.CreateInstance(type.GetElementType(), int.Parse(asset[1]));
                for (int i = 0; i < assets.Length; i++) assets.SetValue(Activator.CreateInstance(Rosters.FindType(asset[0])), i);
                return assets;
            }
            if (!value.StartsWith("@"))
                return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            // Only "@" lists reach this branch.
            // "btnStageList=@StageUI/BtnStage1,@StageUI/BtnStage2" is split at commas, and each
            // item is resolved with the element type, giving two entries. A single "@path" given
            // to an array field yields a one-element array.
            if (type.IsArray)
            {
                string[] items = value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], type.GetElementType()), i);
                return array;
            }
            // The path is looked up among active objects. When nothing is found, target is null,
            // which the Transform case dereferences.
            GameObject target = GameObject.Find(value.Substring(1));
            if (type == typeof(GameObject)) return target;
            if (type == typeof(Transform)) return target.transform;
            // For a script-typed field, the component of that type on the target is returned, e.g.
            // _GuiScript=@GUI yields GUI's component matching the field's declared type.
            return target.GetComponent(type);
        }
    }
}
