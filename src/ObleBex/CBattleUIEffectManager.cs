/*
 * Pools the battle's floating UI effects and plays passive-skill particle effects. Play and
 * PlayPassiveBuff reuse the first idle effect of the right type, or create and pool a new one.
 * Update advances playing effects and clears each one once its Update reports it finished. MemCnt
 * tracks how many effects are in use. Initialize has to run before the other methods because it
 * creates the list, and Realese destroys every pooled effect and zeroes the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ObleBex{
	class CBattleUIEffectManager{
		/// <summary>
		/// Mixed pool; each method picks its own effect type out of it with an as-cast.
		/// </summary>
		ArrayList		MemUIEffectList;
		/// <summary>
		/// Effects in use: incremented on each Play and decremented when Update clears a finished
		/// one.
		/// </summary>
		private int		MemCnt;
		private static CBattleUIEffectManager	MemMyInstance;

		private CBattleUIEffectManager(){			
		}
		
		/// <summary>
		/// Lazily creates the single instance on first access.
		/// </summary>
		public static CBattleUIEffectManager GetInstance{
			get{
				if(MemMyInstance == null){
					MemMyInstance = new CBattleUIEffectManager();
				}
				return MemMyInstance;
			}
		}
		
		
		public void Initialize(){
			MemUIEffectList = new ArrayList();
		}
		
		public void Realese(){
			
			if(MemUIEffectList == null){
				return;
			}
			for( int i = 0 ; i < MemUIEffectList.Count ; i++){
				var turnEffect = MemUIEffectList[i] as IBattleUIEffect;
				if(turnEffect == null){
					continue;
				}
				
				turnEffect.Destroy();
			}
			
			MemUIEffectList.Clear();

			MemCnt = 0;
		}
		

		public void Update(){
			for( int i = 0 ; i < MemUIEffectList.Count ; i++){
				var turnEffect = MemUIEffectList[i] as IBattleUIEffect;
				if(turnEffect == null){
					continue;
				}
				
				if(turnEffect.IsPlaying() == false){
					continue;
				}
				
				// A true result means the effect finished; clearing it makes it idle, so Play can
				// reuse it.
				if(turnEffect.Update() == false){
					continue;
				}
				
				turnEffect.Clear();
				MemCnt--;
			}
		}
		
		public void Play(eDamageState effectState_,Transform targetobj_,string value_){
			

			for( int i = 0 ; i < MemUIEffectList.Count ; i++){
				var UIEffect = MemUIEffectList[i] as CUIBTEffectDamageData;
				if(UIEffect == null){
					continue;
				}
				
				if(UIEffect.IsPlaying() == true){
					continue;
				}
				
				UIEffect.Initalize(targetobj_,value_,effectState_);

				MemCnt++;
				return;
			}
			
			// No idle damage effect was found. If Create fails, the new effect is destroyed and is
			// neither pooled nor counted.
			var effectxml = new CUIBTEffectDamageData();
			if(effectxml.Create(targetobj_,value_,effectState_) == false){
				effectxml.Destroy();
				return;
			}

			MemCnt++;
			MemUIEffectList.Add(effectxml);
		}

		/// <summary>
		/// Same reuse-or-create pattern as Play, for passive-buff effects.
		/// </summary>
		public void PlayPassiveBuff(Vector3 position_,Dictionary<string,CPassiveSkill.eTargetTeam> skillList_){
			
			
			for( int i = 0 ; i < MemUIEffectList.Count ; i++){
				var UIEffect = MemUIEffectList[i] as CUIBTEffectDataPassiveBuff;
				if(UIEffect == null){
					continue;
				}
				
				if(UIEffect.IsPlaying() == true){
					continue;
				}
				
				UIEffect.Initalize(position_,skillList_);
				
				MemCnt++;
				return;
			}
			
			var effectxml = new CUIBTEffectDataPassiveBuff();
			if(effectxml.Create(position_,skillList_,eDamageState.End) == false){
				effectxml.Destroy();
				return;
			}
			
			MemCnt++;
			MemUIEffectList.Add(effectxml);
		}



		/// <summary>
		/// Scans living units of bufftype_'s team in list_ for passive skills, then chooses who
		/// gets the player or enemy passive effect.
		/// </summary>
		public void PassiveEffect(List<CZoneBattle> list_,CPassiveSkill.eTargetTeam bufftype_){


			bool			isAllEnemyPassive = false;
			bool			isAllPlayerPassive = false;
			List<CZoneBattle>	oneTargetList = new List<CZoneBattle>();
			List<CZoneBattle>	allTargetList = new List<CZoneBattle>();
			
			foreach(var sortData in list_){
				
				if(sortData.MemObjectData == null){
					continue;
				}
				if( sortData.GetTotalHP() <= 0){
					continue;
				}
				
				// Compares the two enums by their numeric values.
				if( (int)sortData.MemTeam != (int)bufftype_){
					continue;
				}
				
				for( int k = 0 ; k < sortData.MemMyPassiveSkillList.Count ; k++){
					
					CPassiveSkill	myskill	= sortData.MemMyPassiveSkillList[k] as CPassiveSkill;
					
					if(myskill.MemTargetScope == CPassiveSkill.eTargetScope.ALL){
						if(myskill.MemTargetTeam == CPassiveSkill.eTargetTeam.ENEMY){
							isAllEnemyPassive = true;
						}
						if(myskill.MemTargetTeam == CPassiveSkill.eTargetTeam.PLAYER){
							isAllPlayerPassive = true;
						}
					}else{
						// Added once per non-all skill, so a unit with two such skills is listed
						// twice and gets two effects.
						oneTargetList.Add(sortData);
					}
				}
				
				// Scanning stops once both all-scope flags are set; later units are not added to
				// the single list.
				if(isAllPlayerPassive == true && isAllEnemyPassive == true){
					break;
				}
			}
			
			// An all-player passive replaces the single list with every living object on
			// bufftype_'s team, which the loop below fills in.
			if(isAllPlayerPassive){ 
				oneTargetList.Clear();
			}
			
			foreach(CZoneBattle sortData in AllObjectManager.GetInstance.MemObjectList.Values){
				if(sortData.MemObjectData == null){
					continue;
				}
				if(sortData.GetTotalHP() <= 0){
					continue;
				}
				
				// An all-enemy passive gives the enemy effect to every living object not on
				// bufftype_'s team.
				if(isAllEnemyPassive == true && (int)sortData.MemTeam != (int)bufftype_){
					allTargetList.Add(sortData);
				}
				
				if(isAllPlayerPassive == true && (int)sortData.MemTeam == (int)bufftype_){
					oneTargetList.Add(sortData);
				}
			}
			
			foreach( var sortdata in allTargetList){
				
				PassiveEffectPlay(sortdata.MemGameObject.transform,eBattleTeam.ENEMY);
			}
			
			foreach( var sortdata in oneTargetList){
				
				PassiveEffectPlay(sortdata.MemGameObject.transform,eBattleTeam.MY);
			}
		}

		/// <summary>
		/// The team only chooses between the two effect names.
		/// </summary>
		private void PassiveEffectPlay(Transform position_,eBattleTeam team_){
			GameObject	passiveEffect = null;
			
			if(team_ == eBattleTeam.MY){
				passiveEffect = CBaseSingleTon<EffectManager>.GetInstance.PlayNormal("hfx-common-passive01",position_.gameObject);
			}else{
				passiveEffect = CBaseSingleTon<EffectManager>.GetInstance.PlayNormal("hfx-common-passive02",position_.gameObject);
			}

			
			if(null != passiveEffect){
				// The spawned effect removes itself after 1.2 seconds.
				passiveEffect.AddComponent<SelfDestructer>();
				passiveEffect.GetComponent<SelfDestructer>().selfDestructTime = 1.2f;
			}
		}

		/// <summary>
		/// Pool size, counting both idle and playing effects.
		/// </summary>
		public int GetUIEffectListCount(){
			return MemUIEffectList.Count;
		}

		public int GetUIEffectListUsedCount(){
			return MemCnt;
		}
	}
	
	/// <summary>
	/// Shared fields for UI effects: a delay time and the label the effect drives, both unset at
	/// construction.
	/// </summary>
	public class CUIBTEffectBaseData{
		protected float		MemDelayTime;
		protected UILabel	MemEffectBattleUI;
		
		public CUIBTEffectBaseData(){
			MemDelayTime	= 0;
			MemEffectBattleUI	= null;
		}
	}	
}
