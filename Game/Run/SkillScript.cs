/*
 * Triggers the player's equipped skills during a run. Start caches helper scripts from the
 * RunPGMainScript on the main camera and reads three skill IDs from PlayerPrefs, so it must run
 * before UseSkill. UseSkill turns the chosen slot's ID into one of thirteen skill routines with a
 * level-dependent strength. Most routines load an effect prefab through ResourceScript and pass it
 * to ShowSkillEffect, which attaches it to the avatar doll and starts its removal timer.
 * BombMouse, MonsterAttack and MoneyAttack run as coroutines that spawn objects and wait while
 * their ItemPositionScript moves them.
 */
using UnityEngine;
using System.Collections;

public class SkillScript : MonoBehaviour {
		private RunPGMainScript g_MainScript;
		private runGUI g_GuiScript; 
		private ActionScript g_ActionScript;
		private ResourceScript g_ResourceScript;
		private AvatorScript g_AvatorScript;
		
		public GameObject g_AvatorDoll;
		public GameObject g_GuiCamera;
		/// <summary>
		/// Holds one skill ID per slot, and UseSkill indexes it by slot number. InitialPlayerSkill
		/// fills it. A value of 0 matches no case in UseSkill, so using that slot does nothing.
		/// </summary>
		private int[] g_PlayerSkill = new int[3];

		// Use this for initialization
		public virtual void Start () {
				// reference to globle script
				g_MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
				// With no main script, the helper references stay null and every slot stays 0.
				// UseSkill then returns at its own null check.
				if ( ! g_MainScript ) return ;
				// reference to script
				g_GuiScript = g_MainScript.GetGuiScript();
				g_ActionScript = g_MainScript.GetActionScript();
				g_ResourceScript = g_MainScript.GetResourceScript();
				g_AvatorScript = g_MainScript.GetAvatorScript();
				
				InitialPlayerSkill();
		}

		virtual public void UseSkill (int iSkillIndx) {
				if ( ! g_MainScript ) return ;
				// Skills fire only in the Run stage and only while the game is not passed.
				if ( g_MainScript.GetStageIndex() != GameStage.Run ) return ;
				
				if ( g_MainScript.IsGamePass() ) return ;
				// A slot index of 3 or more is ignored.
				if ( g_PlayerSkill.Length <= iSkillIndx ) return ;
				int iSkillID = 0;
				
				// Only Normal mode uses the slot's stored ID. Every other mode always fires 5020,
				// the first shield level, whatever the slot holds.
				if ( g_MainScript.GetGameMode() == GameMode.Normal ) { 
				    iSkillID = g_PlayerSkill[iSkillIndx];
				} else { 
				    iSkillID = 5020;
				}
				// The tens part of an ID picks the skill and the last digit, 0 to 8, picks its
				// level. For example, 5034 gives BigJump(80) and 5127 gives Harem(4, 3, 3). IDs
				// that are not listed, such as those ending in 9, fall through and do nothing.
				switch ( iSkillID ) { 
						// skill magnet
						case 5010: SuperMagnet(4.0f); break;
						case 5011: SuperMagnet(5.0f); break;
						case 5012: SuperMagnet(6.0f); break;
						case 5013: SuperMagnet(7.0f); break;
						case 5014: SuperMagnet(9.0f); break;
						case 5015: SuperMagnet(10.0f); break;
						case 5016: SuperMagnet(11.0f); break;
						case 5017: SuperMagnet(12.0f); break;
						case 5018: SuperMagnet(14.0f); break;
						// skill shield
						case 5020: SuperShield(3.0f); break;
						case 5021: SuperShield(3.5f); break;
						case 5022: SuperShield(4.0f); break;
						case 5023: SuperShield(4.5f); break;
						case 5024: SuperShield(5.0f); break;
						case 5025: SuperShield(5.5f); break;
						case 5026: SuperShield(6.0f); break;
						case 5027: SuperShield(6.5f); break;
						case 5028: SuperShield(7.0f); break;
						// big jump
						case 5030: BigJump(40.0f); break;
						case 5031: BigJump(50.0f); break;
						case 5032: BigJump(60.0f); break;
						case 5033: BigJump(70.0f); break;
						case 5034: BigJump(80.0f); break;
						case 5035: BigJump(90.0f); break;
						case 5036: BigJump(100.0f); break;
						case 5037: BigJump(110.0f); break;
						case 5038: BigJump(120.0f); break;
						// bomb mouse
						case 5040: StartCoroutine(BombMouse(100.0f)); break;
						case 5041: StartCoroutine(BombMouse(120.0f)); break;
						case 5042: StartCoroutine(BombMouse(140.0f)); break;
						case 5043: StartCoroutine(BombMouse(160.0f)); break;
						case 5044: StartCoroutine(BombMouse(180.0f)); break;
						case 5045: StartCoroutine(BombMouse(200.0f)); break;
						case 5046: StartCoroutine(BombMouse(220.0f)); break;
						case 5047: StartCoroutine(BombMouse(240.0f)); break;
						case 5048: StartCoroutine(BombMouse(260.0f)); break;
						// heal book
						case 5050: HealBook(50); break;
						case 5051: HealBook(60); break;
						case 5052: HealBook(70); break;
						case 5053: HealBook(80); break;
						case 5054: HealBook(90); break;
						case 5055: HealBook(100); break;
						case 5056: HealBook(110); break;
						case 5057: HealBook(120); break;
						case 5058: HealBook(130); break;
						// wind power
						case 5060: WindPower(3.0f); break;
						case 5061: WindPower(4.0f); break;
						case 5062: WindPower(5.0f); break;
						case 5063: WindPower(6.0f); break;
						case 5064: WindPower(7.0f); break;
						case 5065: WindPower(8.0f); break;
						case 5066: WindPower(9.0f); break;
						case 5067: WindPower(10.0f); break;
						case 5068: WindPower(11.0f); break;
						// monster attack
						case 5070: StartCoroutine(MonsterAttack(6)); break;
						case 5071: StartCoroutine(MonsterAttack(7)); break;
						case 5072: StartCoroutine(MonsterAttack(8)); break;
						case 5073: StartCoroutine(MonsterAttack(9)); break;
						case 5074: StartCoroutine(MonsterAttack(10)); break;
						case 5075: StartCoroutine(MonsterAttack(11)); break;
						case 5076: StartCoroutine(MonsterAttack(12)); break;
						case 5077: StartCoroutine(MonsterAttack(13)); break;
						case 5078: StartCoroutine(MonsterAttack(14)); break;
						// absorb
						case 5080: Absorb(10.0f); break;
						case 5081: Absorb(12.0f); break;
						case 5082: Absorb(14.0f); break;
						case 5083: Absorb(16.0f); break;
						case 5084: Absorb(18.0f); break;
						case 5085: Absorb(20.0f); break;
						case 5086: Absorb(22.0f); break;
						case 5087: Absorb(24.0f); break;
						case 5088: Absorb(26.0f); break;
						// big hand
						case 5090: BigHand(10.0f); break;
						case 5091: BigHand(12.0f); break;
						case 5092: BigHand(14.0f); break;
						case 5093: BigHand(16.0f); break;
						case 5094: BigHand(18.0f); break;
						case 5095: BigHand(20.0f); break;
						case 5096: BigHand(22.0f); break;
						case 5097: BigHand(24.0f); break;
						case 5098: BigHand(26.0f); break;
						// money attack
						case 5100: StartCoroutine(MoneyAttack(80)); break;
						case 5101: StartCoroutine(MoneyAttack(85)); break;
						case 5102: StartCoroutine(MoneyAttack(90)); break;
						case 5103: StartCoroutine(MoneyAttack(95)); break;
						case 5104: StartCoroutine(MoneyAttack(100)); break;
						case 5105: StartCoroutine(MoneyAttack(105)); break;
						case 5106: StartCoroutine(MoneyAttack(110)); break;
						case 5107: StartCoroutine(MoneyAttack(115)); break;
						case 5108: StartCoroutine(MoneyAttack(120)); break;
						// fly into air
						case 5110: Fly(2.0f); break;
						case 5111: Fly(2.5f); break;
						case 5112: Fly(3.0f); break;
						case 5113: Fly(3.5f); break;
						case 5114: Fly(4.0f); break;
						case 5115: Fly(4.5f); break;
						case 5116: Fly(5.0f); break;
						case 5117: Fly(5.5f); break;
						case 5118: Fly(6.0f); break;
						// the big young harem
						case 5120: Harem(1, 1, 1); break;
						case 5121: Harem(2, 1, 1); break;
						case 5122: Harem(2, 2, 1); break;
						case 5123: Harem(2, 2, 2); break;
						case 5124: Harem(3, 2, 2); break;
						case 5125: Harem(3, 3, 2); break;
						case 5126: Harem(3, 3, 3); break;
						case 5127: Harem(4, 3, 3); break;
						case 5128: Harem(4, 4, 3); break;
						// big body
						case 5130: Big(2.0f); break;
						case 5131: Big(2.5f); break;
						case 5132: Big(3.0f); break;
						case 5133: Big(3.5f); break;
						case 5134: Big(4.0f); break;
						case 5135: Big(4.5f); break;
						case 5136: Big(5.0f); break;
						case 5137: Big(5.5f); break;
						case 5138: Big(6.0f); break;
				}
		}

		/// <summary>
		/// Returns without doing anything if the effect or the doll is missing. Parenting the
		/// effect to the doll keeps it following the avatar. Position and rotation are copied so
		/// the effect starts exactly on the doll.
		/// </summary>
		private void ShowSkillEffect (GameObject skillEffectObj, float effectTime) {
				if ( ! skillEffectObj) return ;
				if ( ! g_AvatorDoll ) return ;
				
				// attach effect to avator's doll
				skillEffectObj.transform.parent = g_AvatorDoll.transform ;
				skillEffectObj.transform.position = g_AvatorDoll.transform.position ;
				skillEffectObj.transform.rotation = g_AvatorDoll.transform.rotation ;
				
				// start the effect timer
				SkillEffectScript SkillEffectScript = (SkillEffectScript) skillEffectObj.GetComponent("SkillEffectScript");
				// SkillEffectScript counts effectTime down each frame and destroys the object at
				// zero. It pauses while the game is passed. An effect object without this
				// component is left attached.
				if ( SkillEffectScript ) SkillEffectScript.StartEffect(effectTime);
		}

		////////////////////////////////////////////////////////////
		// code start
		// 1. skill - magnet
		void SuperMagnet (float fSkillTime) {
				if ( g_AvatorDoll ) {
					// show skill effect
					GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Magnet");
					ShowSkillEffect(skillEffectObj, fSkillTime);
				}
		}

		// 2. skill - shield
		void SuperShield (float fSkillTime) {
				if ( g_AvatorDoll ) {
					// show skill effect
					GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_shield");
					ShowSkillEffect(skillEffectObj, fSkillTime);
				}
		}

		// 3. skill - big jump
		void BigJump (float fSpeed) {
				if ( g_ActionScript && g_AvatorDoll ) {
					g_ActionScript.BigJump();
					// Passes the level's speed and 1.0f to SetMoveSpeedUp. The effect shown always
					// lasts 1.0 second, whatever the level.
					g_MainScript.SetMoveSpeedUp(fSpeed, 1.0f);
					
					// show skill effect
					GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_BigJump");
					ShowSkillEffect(skillEffectObj, 1.0f);
				}
		}

		// 4. skill - explode the mouse (special)
		IEnumerator BombMouse(float fDistance) {
				// Spawns a single bomb mouse at the doll's pose. The coroutine does not finish
				// until WalktoForwardAndDestroy has run with fDistance.
				if ( g_ResourceScript && g_AvatorDoll ) { 
						// show skill effect
						GameObject SkillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Other");
						ShowSkillEffect(SkillEffectObj, 2.0f);

						// load skill mob
						string resSkillMobName = "skill/SkillBombMouse";
						GameObject SkillMobObj = g_ResourceScript.LoadResourceAsGameObject(resSkillMobName);
						if ( SkillMobObj ) { 
								// position
								SkillMobObj.transform.position = g_AvatorDoll.transform.position;
								SkillMobObj.transform.rotation = g_AvatorDoll.transform.rotation;
								// Readies the player's attack, the same call MobEncounterScript
								// makes when the player touches a monster trigger.
								if ( g_ActionScript ) g_ActionScript.SetPrepareAttack();
								
								// simulate physical
								ItemPositionScript itemScript = (ItemPositionScript) SkillMobObj.GetComponent( "ItemPositionScript" );
								if ( itemScript ) yield return StartCoroutine(itemScript.WalktoForwardAndDestroy(fDistance));
						}
				}
		}
		
		// 5. skill - heal
		void HealBook (int iDef) {
				if ( g_GuiScript ) {
						// create the shoes as initial value
						if ( g_GuiScript.GetDef() == 0 ) {
								g_MainScript.InitialPlayerShoes(false);
						}
						// def up
						g_GuiScript.AdjustDef(iDef);
						g_MainScript.ShowInfo(1, iDef);
						
						// show skill effect
						GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Heal");
						ShowSkillEffect(skillEffectObj, 2.0f);
				}
		}
		
		// 6. skill - mocha wind
		void WindPower (float fSkillTime) {
				if ( g_AvatorDoll ) {
					// show skill effect
					GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_wind");
					ShowSkillEffect(skillEffectObj, fSkillTime);
				}
		}
		
		// 7. skill - monster attack, make monster from 9000 to 9003 (special)
		IEnumerator MonsterAttack(int iMonster) {
				if ( g_ResourceScript && g_AvatorDoll ) {
						// show skill effect
						GameObject SkillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Other");
						ShowSkillEffect(SkillEffectObj, 2.0f);
						
						// load monster 
						for ( int Indx = 0; Indx < iMonster; Indx++) {
								// Random.Range with int bounds excludes its maximum, so this
								// builds one of skill/90000 to skill/90003.
								string resMobName = "skill/9000" + Random.Range(0,4).ToString();
								GameObject MobObj = g_ResourceScript.LoadResourceAsGameObject(resMobName);
								// A prefab that fails to load is skipped without a retry, so fewer
								// than iMonster monsters can appear.
								if ( MobObj == null ) continue ;
								
								// position
								MobObj.transform.position = g_AvatorDoll.transform.position;
								if ( g_ActionScript ) g_ActionScript.SetPrepareAttack();
								
								// let monster fly
								ItemPositionScript itemPosScript = (ItemPositionScript) MobObj.GetComponent("ItemPositionScript");
								// Each flight is awaited before the loop continues. The monsters
								// therefore launch one after another, for example six in turn for
								// 5070, and not all at once.
								if ( itemPosScript ) yield return StartCoroutine(itemPosScript.FlytoForwardAndDestroy());
						}
				}
		}

		// 8. skill absorb 
		void Absorb (float fSkillTime) {
				if ( g_AvatorDoll ) {
					// show skill effect
					GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_AbsorbHP");
					ShowSkillEffect(skillEffectObj, fSkillTime);
				}
		}

		// 9. skill - big hand
		void BigHand (float fSkillTime) {
				if ( g_AvatorDoll ) {
					// show skill effect
					GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Hand");
					ShowSkillEffect(skillEffectObj, fSkillTime);
				}
		}

		// 10. skill - money attack, make money attack (special)
		IEnumerator MoneyAttack(int iPower) {
				if ( g_ResourceScript && g_AvatorDoll ) {
						// load magic effect
						GameObject SkillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Eagle");
						if ( SkillEffectObj ) {
								// position
								if ( g_ActionScript ) g_ActionScript.SetPrepareAttack();
								SkillEffectObj.transform.position = g_AvatorDoll.transform.position;
								SkillEffectObj.transform.rotation = g_AvatorDoll.transform.rotation;
								
								// simulate move control
								ItemPositionScript itemScript = (ItemPositionScript) SkillEffectObj.GetComponent( "ItemPositionScript" );
								if ( itemScript ) yield return StartCoroutine(itemScript.MoneyAttack(iPower));
						}
				}
		}
		
		// 11. skill - fly into air
		void Fly (float fTime) {
				if ( g_ActionScript && g_AvatorDoll ) {
						// The same fTime drives both the flight in ActionScript and the life of
						// the effect shown, so both last equally long.
						g_ActionScript.Fly(fTime);
					
						// show skill effect
						GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Other");
						ShowSkillEffect(skillEffectObj, fTime);
				}
		}
		
		// 12. skill - the big young harem
		void Harem (int iDef1, int iDef2, int iDef3) {
				if ( g_AvatorDoll && g_MainScript && g_AvatorScript ) {
						// load harem game object
						string resHaremName = "skill/SkillEffect_Harem_" + g_AvatorScript.GetAvatorSexy();
						GameObject SkillHaremObj = g_ResourceScript.LoadResourceAsGameObject( resHaremName );
						ShowSkillEffect(SkillHaremObj, 2.0f);
						
						// set def value
						ItemHaremScript ItemHaremScript = (ItemHaremScript) SkillHaremObj.GetComponent("ItemHaremScript");
						// The three levels' partner defence values come straight from UseSkill.
						// For example, 5122 gives 2, 2 and 1.
						if ( ItemHaremScript ) ItemHaremScript.SetPartnerDef(iDef1, iDef2, iDef3);
						
						// add to g_Stunts
						g_MainScript.SetStunts(SkillHaremObj);
				}
		}
		
		// 13. skill - big body
		void Big (float fTime) {
				if ( g_ResourceScript && g_AvatorDoll ) {
						// make the body as big as possible
						g_AvatorDoll.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
						
						// show skill effect
						GameObject skillEffectObj = g_ResourceScript.LoadResourceAsGameObject("skill/SkillEffect_Big");
						ShowSkillEffect(skillEffectObj, fTime);
				}
		}
		
		/// <summary>
		/// Reads the comma-separated "UseSkill" preference into the three slots. An empty value
		/// becomes "0,0,0", and missing tokens become 0, so "5034,5120" fills the slots with 5034,
		/// 5120 and 0. Extra tokens past the third are ignored. A token that is not an integer
		/// makes int.Parse throw.
		/// </summary>
		private void InitialPlayerSkill () {
				// get value from PlayerPrefs	
				string strUseSkill = PlayerPrefs.GetString("UseSkill");
				if ( strUseSkill == string.Empty ) strUseSkill = "0,0,0";
				// ","[0] is the single character ',' passed to Split.
				string[] tokenSkill = strUseSkill.Split(","[0]);
				for (int Indx = 0; Indx < g_PlayerSkill.Length; Indx++ ) { 
						if ( tokenSkill.Length <= Indx ) 
								g_PlayerSkill[Indx] = 0;
						else 
								g_PlayerSkill[Indx] = int.Parse(tokenSkill[Indx]);
				}
		}

		public virtual void Main () {}
}
