/*
 * Combines a flat Point with a fractional Factor, and the effective value is Point × (1 + Factor).
 * Addition sums points and factors separately, so bonuses stack before the factor is applied.
 * Implicit conversions build one from a "point,factor" string or a float and read it back as a
 * float. StrToAT maps short attribute codes to NCAnnexType without regard to case.
 */
using UnityEngine;
using System.Collections.Generic;


//计算临时类,根据增益进行最终增益系数计算

/// <summary>
/// 附加点数.用于累加临时数据-汇聚数据  (* Addon )
/// </summary>
[System.Serializable]
public struct NCAnnex{
	
	public float	Point;
	public float	Factor;
	
	
	public NCAnnex(float p, float f){
		Point = p;
		Factor = f;
	}
	
	public float Value{
		get{
			// For example, Point 100 and Factor 0.25 give 125.
			return Point * (1.0f + Factor);
		}
	}
	//==============转换部分==============
	//转换Id
	private static Dictionary<string, int	> dg;
	
	public override string ToString ()
	{
		return string.Format ("{0},{1}",Point ,Factor );
	}
	//用于匹配转换
	public static implicit operator NCAnnex(string annex){
		// "12.5" gives (12.5, 0) and "abc,0.3" gives (0, 0.3), because a part that fails TryParse
		// is left at 0.
		string[] strs = annex.Split (new char[]{','});
		
		float p = 0;
		float f = 0;
		if (strs.Length > 0)
			float.TryParse (strs [0], out p);
		if (strs.Length > 1) {
			float.TryParse(strs[1], out f );
		}
		return new NCAnnex (p, f);
	}
	
	//单数
	public static implicit operator NCAnnex(float p){
		return new NCAnnex (p, 0);
	}
	//输出
	public static implicit operator float(NCAnnex AX){
		return AX.Value;
	}
	
	public static NCAnnex Enmpty{
		get{ return new NCAnnex(); }
	}
	/// <summary>
	/// Adding (100, 0.1) and (20, 0.2) gives (120, 0.3), worth 156, while the two values apart are
	/// 110 + 24 = 134.
	/// </summary>
	public static NCAnnex operator + (NCAnnex A, NCAnnex B){
		return new NCAnnex (){
			Point = A.Point + B.Point,
			Factor = A.Factor + B.Factor
		};
	}
	//new
	public static NCAnnex NewPoint(float p){
		return new NCAnnex(){ Point = p, Factor = 0 }; 
	}
	public static NCAnnex NewFactor(float f){
		return new NCAnnex(){ Point = 0, Factor = f }; 
	}
	//akastr
	public static NCAnnexType StrToAT(string _s){
		switch (_s.ToLower ()) {
		case "ms": return NCAnnexType.ms;
		case "hs": return NCAnnexType.hs;
		case "hp": return NCAnnexType.hp;
		case "rehp": return NCAnnexType.rehp;
		case "ep": return NCAnnexType.ep;
		case "rep": return NCAnnexType.rep;
		case "att": return NCAnnexType.att;
		case "crt": return NCAnnexType.crt;
		case "cmt": return NCAnnexType.cmt;
		case "hrh": return NCAnnexType.hrh;
		case "denf": return NCAnnexType.denf;
		case "dodg": return NCAnnexType.dodg;
		case "brier": return NCAnnexType.brier;
		case "mf": return NCAnnexType.mf;
		case "lhp": return NCAnnexType.lhp;
		}
		// Any unrecognised code maps to atNULL.
		return NCAnnexType.atNULL;
	}
}
