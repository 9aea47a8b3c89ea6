/*
 * Base for combat colliders. Awake forces the collider into a trigger and finds the nearest
 * IOwerRequest in the parents. CombatOwner and OwnerCamp are resolved through that request on
 * every access. Subclasses that override Awake must call base.Awake so these are set up.
 */
using UnityEngine;

//拥有阵营

[RequireComponent (typeof(Collider))]
public class NCBase : MonoBehaviour {
	
	
	//拥有者
	protected	IOwerRequest	mOwerRequest;
	
	
	/// <summary>
	/// 碰撞器
	/// </summary>
	protected	Collider mCollider;
	
	/// <summary>
	/// 战斗单位
	/// </summary>
	public ICombatOwner CombatOwner { 
		get{
			if (mOwerRequest != null)
				return mOwerRequest.GetOwer();
			return null;
		}
	}
	
	
	/// <summary>
	/// 当前拥有的阵营
	/// </summary>
	public NCamp.CampType OwnerCamp { 
		get{
			if (CombatOwner != null)
				return CombatOwner.OwerCamp;
			// A part with no owner gets ctNaan, which CampFriend never treats as friendly.
			return NCamp.CampType.ctNaan;
		}
	}
	
	protected virtual void  Awake () {
		mCollider = GetComponent<Collider>();
		if (mCollider != null)
			mCollider.isTrigger = true;
		//获取拥有者
		mOwerRequest = GetComponentInParent<IOwerRequest>();
		
	}
	
	/// <summary>
	/// 碰撞器是否打开
	/// </summary>
	public bool Opened{
		get{ 
			if (mCollider != null) {
				return mCollider.enabled;
			}
			return false;
		}
		set{
			if (mCollider != null) {
				mCollider.enabled = value;
			}	
		}
	}

	//判断当前是否可以进行战斗
	protected bool CanCombatWith(NCBase _other){
		// A hit is refused between parts of the same owner and between friendly camps. An
		// ownerless part skips the same-owner check.
		if (CombatOwner != null && CombatOwner == _other.CombatOwner)
			return false;
		if (NCamp.CampFriend (_other.OwnerCamp, OwnerCamp))
			return false;
		return true;
	}

	/// <summary>
	/// 询问是否可以被击中
	/// </summary>
	public virtual bool QueryCombat(MCHurt _hurt, ICombatOwner _who){
		return true;
	}
}
