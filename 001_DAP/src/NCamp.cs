using UnityEngine;

/// <summary>
/// Decides friendliness by camp. Two camps are friends only when they are equal and are ctSand or
/// ctEnemy, so ctNaan, and a null unit in the overload taking units, are never friendly.
/// </summary>
public static class NCamp  {
	
	///阵营
	public enum CampType : int{
		ctNaan = 0,
		ctSand = 1 ,//英雄
		ctEnemy = 3 ,//野怪
	}
	
	/// <summary>
	/// 阵营,用于敌,友判断
	/// </summary>
	public static bool CampFriend(CampType p1, CampType p2){
		if (p1 == CampType.ctSand || p1 == CampType.ctEnemy)
			return p1 == p2;
		return false;
	}
	/// <summary>
	/// 阵营
	/// </summary>
	public static bool CampFriend(ICombatOwner _u1, ICombatOwner _u2){
		if (_u1 == null || _u2 == null)
			return false;
		return CampFriend (_u1.OwerCamp, _u2.OwerCamp);
	}
}
