/*
 * A part that can be struck, which hands its defence and the decision to take a hit to its combat
 * owner. Without an owner it returns a fresh NCDenf and accepts every hit.
 */
using UnityEngine;


/// <summary>
/// 被战斗要素
/// </summary>
[RequireComponent (typeof(Collider))]
public class NCBody : NCBase {
	
	/// <summary>
	/// 防御
	/// </summary>
	public NCDenf DENF { 
		get{
			if (CombatOwner != null)
				return CombatOwner.QueryDenf();
				
			return new NCDenf();
		}
	}
		
	protected override void Awake (){
		base.Awake ();
	}
	
	/// <summary>
	/// 询问是否可以被击中
	/// </summary>
	public override bool QueryCombat(MCHurt _hurt, ICombatOwner _who){
		if (CombatOwner != null) {
			return CombatOwner.QueryHitedFrom( _hurt, _who );
		}
			
		return true;
	}
}
