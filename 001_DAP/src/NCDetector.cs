/*
 * Senses combat units inside a trigger sphere of radius Range. It keeps a hostile target list and
 * a friendly list, each free of duplicates and cleared on enable and disable. Entries are added
 * only on trigger entry and never removed on exit. Instead, GetBy and GetPos drop targets that are
 * dead or farther than 1.2 × Range from the owner. GetBy returns the first remaining target, the
 * nearest one or a random one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻击检测器,碰撞后会计算出对手是谁
/// </summary>
[RequireComponent (typeof(SphereCollider))]
[RequireComponent (typeof(Rigidbody))]
public class NCDetector : NCBase {
	
	
	protected SphereCollider	mSphereCollider;
	protected	Rigidbody	mRigi;
	
	
	/// <summary>
	/// 检测范围
	/// </summary>
	public float Range = 10;
	
	protected	List<ICombatOwner> mTargets = new List<ICombatOwner>();
	protected	List<ICombatOwner> mFriends = new List<ICombatOwner>();
	
	
	// Use this for initialization
	
	protected override void Awake () {
		
		base.Awake ();
		
		mSphereCollider = GetComponent<SphereCollider> ();
		// Range is copied into the sphere only here, so changing it later does not resize the
		// sphere.
		mSphereCollider.radius = Range;
		
		mSphereCollider.isTrigger = true;
		
		mRigi = this.gameObject.GetComponent<Rigidbody>();
		if (mRigi == null) {
			mRigi = this.gameObject.AddComponent<Rigidbody>();
		}
		if (mRigi != null) {
			// The body is kinematic, so trigger events fire without physics moving the detector.
			mRigi.isKinematic = true;
		}
		
		_last = Time.time;
	}
	void OnEnable(){
		Reset ();
	}
	void OnDisable(){
		Reset ();
	}
	
	/// <summary>
	/// 重设
	/// </summary>
	public	void	Reset(){
		mTargets.Clear ();
		mFriends.Clear ();	
	}
	
	//碰撞时,所有
	private float _last;
	
	//碰撞计数
	public int DCount;
	
	/// <summary>
	/// 碰撞后
	/// </summary>
	void OnTriggerEnter(Collider collision) {
		NCBody targetBody = collision.GetComponent<NCBody>();
		
		// Colliders with no NCBody, or whose body has no owner, are ignored.
		if (targetBody == null || targetBody.CombatOwner == null)
			return;		
			
		
		//判断是否为对方,获取目标ICombatGhost
		if ( CanCombatWith( targetBody ) ) {
			if( ! mTargets.Contains( targetBody.CombatOwner ) )
				mTargets.Add( targetBody.CombatOwner );
		}
		else{
			if( ! mFriends.Contains( targetBody.CombatOwner ) )
				mFriends.Add( targetBody.CombatOwner );
		}
	}
	
	/// <summary>
	/// 获取目标
	/// </summary>
	/// <param name="tm">Tm.</param>
	public ICombatOwner GetBy(NCTargetMode tm){
		// DCount records the target count before any pruning.
		DCount = mTargets.Count;
		switch (tm) {
		case NCTargetMode.tmCurrent:
		case NCTargetMode.tmTopest:
			return GetTop ();
		case NCTargetMode.tmNearest:
			return GetNeast ();
		case NCTargetMode.tmAny:
			return GetAny ();
		}
		// tmCurrent behaves like tmTopest, and any other mode falls back to the first target.
		return	GetTop ();
	}
	
	//最上
	ICombatOwner	GetTop(){
		Clean ();
		if (mTargets.Count > 0) {
			return mTargets [0];
		}
		return null;
	}
	//最近
	ICombatOwner	GetNeast(){
		if (mTargets.Count < 1)
			return null;
		float min = float.MaxValue;
		ICombatOwner ret = null;
		
		//剔除无用对象
		for (int i=mTargets.Count - 1; i >= 0; i-- ) {			
			ICombatOwner _target = mTargets[i];
			
			if( ! CheckOne( _target ) )
			{		
				mTargets.RemoveAt( i );	
				continue;
			}
										
			float dis = Vector3.Distance(_target.transform.position, CombatOwner.transform.position );
			
			if( dis < min ){
				ret = _target;
				min = dis;
			}
		}
		return ret;
	}
	//任意
	ICombatOwner	GetAny(){
		Clean ();
		if (mTargets.Count < 1)
			return null;
		return mTargets[ UnityEngine.Random.Range(0, mTargets.Count) ];
	}
	//对于目标判断
	private bool	CheckOne(ICombatOwner _target){		
		if (_target == null)
			return false;
		if (! _target.OwerLived)
			return  false;
		
		// The limit is wider than the sphere: with Range 10, a target is kept until it is more
		// than 12 units from the owner.
		if (Vector3.Distance( _target.transform.position, CombatOwner.transform.position ) > Range * 1.2f) {
			return  false;
		}
		return true;
	}
	//清理无效目标
	private void	Clean(){
		if (mTargets.Count <= 0)
			return;
		//剔除无用对象
		for (int i=mTargets.Count - 1; i >= 0; i-- ) {			
			ICombatOwner _target = mTargets[i];
			
			
			if( ! CheckOne( _target ) )
			{		
				mTargets.RemoveAt( i );	
				continue;
			}
		}
	}
	/// <summary>
	/// 获取目标点
	/// </summary>
	public	Vector3	GetPos(){
		Clean ();
		// With no targets the point is 2 units ahead of the detector.
		if (mTargets.Count < 1)
			return transform.position + transform.forward * 2.0f;
		
		// Three random picks are averaged, but B and C are replaced by A when they lie more than 1
		// unit from it. For example, A (0,0,0), B (5,0,0) and C (0,0,0.6) give (0,0,0.2).
		Vector3 TA = mTargets[ Random.Range( 0, mTargets.Count) ].transform.position;
		Vector3 TB = mTargets[ Random.Range( 0, mTargets.Count) ].transform.position;
		if( Vector3.Distance(TA, TB) > 1.0f ){
			TB = TA ;
		}
		Vector3 TC = mTargets[ Random.Range( 0, mTargets.Count) ].transform.position;
		if( Vector3.Distance(TA, TC) > 1.0f ){
			TC = TA ;
		}
		return (TA + TB + TC ) / 3.0f;
	}
}
