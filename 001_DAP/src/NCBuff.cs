using UnityEngine;

/// <summary>
/// Buff 通用检测器
/// </summary>
public class NCBuff : MonoBehaviour {

	public	string	Buff;
	
	public float	Life;
	
	protected NCProperty Owner;
	
	[Header("runtime")]
	public int BuffID;
	
	// Use this for initialization
	
	void Start () {
		
		Owner = GetComponentInParent<NCProperty>();
		
		if (Owner == null) {
			return ;		
		}
		
		// An id of zero or below is treated as not added, so Over then only destroys the object.
		BuffID = Owner.Add ( Buff );
		//定时 
		Invoke( "Over", Life );
	}
	
	//结束
	protected void Over(){
		if (Owner != null && BuffID > 0) {
			Owner.Remove(BuffID);
		}

		//直接销毁掉提身
		Destroy (this.gameObject);
	}
}
