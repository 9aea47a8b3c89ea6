using UnityEngine;
using System;

//通过检测抛出可用的攻击目标

[Serializable]
public class NCAttData{
	//攻击类型
	[Header("攻击力相关")]
	public NCATTMode	CM; 
	//点数
	public	float	Point;
	//暴击强制
	public	bool	ForceCRT;
	
	[Header("Buff相关")]
	//仿FX的Buff
	public	string	BuffInfo;
	//Buff系数,它的含义
	public	float	BuffFactor ;
	
	//临时方法
	public NCATT ATT{
		get{
			// Uses Point alone with no boost, so cmt is zero and the hit is never critical.
			return new NCATT( Point, 0 );
		}
	}
}

/// <summary>
/// 攻击力
/// </summary>
[Serializable]
public class NCATT{
	//攻击
	public	float	att;
	//增幅
	public	float	cmt;
	
	//无参
	public NCATT() {}
	//构造
	public NCATT(float _att, float _cmt){
		att = _att;
		cmt = _cmt;
	}
	//获取最终攻击力
	public float ATT{
		get{
			// cmt is a fraction, so att 100 with cmt 0.5 gives 150.
			return att * (1.0f + cmt );
		}
	}
}

//防御状态
[Serializable]
public class NCDenf{
	public float denf;
	
	public NCDenf(){
		denf = 0;
	}
	//防御百分比
	public float DD{ get{
			// Reduction runs from 5% at zero defence toward 95%; denf 2000 gives 0.05 + 0.45 =
			// 50%.
			return 0.05f + 0.9f * denf / (2000 + denf);
		}
	}
}

//命中表
public class MCHurt{
		
	//血量变化
	public	float	HP;
	
	//暴击
	public	bool	IsCrt;
	
	//暴击
	public	float	HRH;
	

	//创建
	public	MCHurt( NCATT _att, NCDenf _denf ){
		//先造成可能的伤害
		HP = (_att.ATT * (1 - _denf.DD)) * UnityEngine.Random.Range (0.9f, 1.1f);				
		//判断是否暴击
		IsCrt = _att.cmt > 0;		
		
	}
	
	public override string ToString ()
	{
		if (!IsCrt ) {
			return HP.ToString();
		}
		else{
			return HP.ToString();
		}
	}
	
}
