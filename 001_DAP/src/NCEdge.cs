using UnityEngine;

//攻击类型

/// <summary>
/// 攻击检测器
/// </summary>
[RequireComponent (typeof(Collider))]
[RequireComponent (typeof(Rigidbody))]
public class NCEdge : NCBase {

	
	/// <summary>
	/// 命中时死亡
	/// </summary>
	public	Transform HitDeadOwner;
	
	/// <summary>
	/// 攻击数据
	/// </summary>
	public	NCAttData	Combat;
	
	/// <summary>
	/// 攻防
	/// </summary>
	public	NCATT	ATT{
		get{
			if( CombatOwner != null ){
				return CombatOwner.QueryATT( Combat );
			}
			return Combat.ATT;
		}
	}

	//刚体
	protected Rigidbody	mRigi;
	
	protected override void Awake () {	
		base.Awake ();
		
		
		
		mRigi = this.gameObject.GetComponent<Rigidbody>();
		if (mRigi == null) {
			mRigi = this.gameObject.AddComponent<Rigidbody>();
		}
		if (mRigi != null) {
			mRigi.isKinematic = true;
		}

	}
				
	//碰撞计数
	private int _hitcount;
	/// <summary>
	/// 死亡前的击中次数
	/// </summary>
	public int HitDeadCount = 1;
	
	
	void OnEnable(){
		// Each activation restores the full hit count.
		_hitcount = HitDeadCount;
	}
	

	/// <summary>
	/// 碰撞器碰撞时
	/// </summary>
	/// <param name="collider">Collider.</param>
	void OnTriggerEnter(Collider collider) {
			
		GameObject targetObject = collider.gameObject;		
		//用于判断的组件
		NCBody body = targetObject.GetComponent<NCBody> ();
		//如果非可用主体
		if (body == null)
			return ;		
		//判断能否战斗		
		if (!CanCombatWith (body) )
			return ;
		//防御
		NCDenf denf = body.DENF;	
		//命中表述
		//对方计算是否命中
		MCHurt	hurt = new MCHurt(ATT, denf );
		
		// The attacker's owner is asked first; the target is hit only if that allows it.
		if( QueryCombat( hurt, body.CombatOwner ) ){
			//通知对方 自己对对方的攻击
			body.QueryCombat ( hurt, CombatOwner );
		}
		//将弹道的Hit计数相减,用尽时隐藏
		if (-- _hitcount <= 0) {
 			if(HitDeadOwner != null){
				HitDeadOwner.gameObject.SetActive(false );
			}
		}
	}
	/// <summary>
	/// 询问是否可以击中我
	/// </summary>
	/// <returns>The combat.</returns>
	/// <param name="_who">询问者.</param>
	public override bool QueryCombat(MCHurt _hurt, ICombatOwner _who){
		if( CombatOwner != null ){
			return CombatOwner.QueryHitSome( _hurt, _who );
		}
		return base.QueryCombat( _hurt, _who );
	}
}
