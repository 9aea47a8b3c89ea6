/*
 * Downloads one URL as text and reports a success flag and the text through a callback. Load
 * starts the Loader coroutine and schedules TimeWait at MaxWait + 0.2 s as a backstop. Each ending
 * of Loader cancels that Invoke before calling back, and if TimeWait fires first it stops the
 * coroutine and reports failure.
 */
using UnityEngine;
using System.Collections;

//等待响应

public class ICWebText : MonoBehaviour {
	public	string	URL;
	public	string	Text;
	
	public	int		WebDelay;
	
	public	ICWebState	WS;
	public	CALLBACKWebLoad	mOnLoaded;
	
	public	float	MaxWait = 3.0f;
	
	/// <summary>
	/// 加载文件
	/// </summary>
	public void Load(string _url, CALLBACKWebLoad _onload){
		URL = _url;
		mOnLoaded = _onload;
		if( ! string.IsNullOrEmpty( URL ) ){
			StartCoroutine( Loader() );
		}
		// The timer is scheduled even for an empty URL, so the callback still receives false after
		// the wait.
		Invoke( "TimeWait", MaxWait + 0.2f);
	}
	
	private void TimeWait(){
		StopAllCoroutines();
		if( mOnLoaded != null )
			mOnLoaded( false, string.Empty );
	}
	/// <summary>
	/// 持协成加载
	/// </summary>
	/// <returns>The loader.</returns>
	IEnumerator Loader(){
			
		WS = ICWebState.plLoading;
		BDebug.Log( BDebug.DebugType.dtLog, 3, "[ICWebText ...Loader]:" + URL,this.gameObject );
			
		float timeA = Time.time;
		WWW www = new WWW( URL );
			
		// Yielding the WWW suspends the coroutine until the download finishes, so the loop below
		// normally finds isDone already true.
		yield return www;
		while( ! www.isDone ){
			if( Time.time - timeA > MaxWait ){
				if( mOnLoaded != null )
					mOnLoaded( false, string.Empty );
					
				//强制取消销毁Invoke
				this.CancelInvoke();
					
				
				BDebug.Log( BDebug.DebugType.dtError, 3, "[ICWebText ...Loader  TimeOver]:" + URL,this.gameObject );
				WS = ICWebState.plTimeOver;
				yield break;
			}
			yield return 0;
		}
		if( www.isDone && string.IsNullOrEmpty( www.error) ){
			
			WS = ICWebState.plSuccess;
			// A response without error but with empty text is reported as false, with the Text
			// field passed unchanged.
			if( ! string.IsNullOrEmpty( www.text ) ){
				Text = www.text;
				
				//强制取消销毁Invoke
				this.CancelInvoke();
				
				BDebug.Log( BDebug.DebugType.dtSuccess, 3, "[ICWebText ...Loader  ]:" + URL,this.gameObject );
				if( mOnLoaded != null )	mOnLoaded( true,  Text );
			}
			else{
				//强制取消销毁Invoke
				this.CancelInvoke();
				
				BDebug.Log( BDebug.DebugType.dtSuccess, 3, "[ICWebText ...Loader  Text is null]:" + URL,this.gameObject );
				if( mOnLoaded != null )	mOnLoaded( false,  Text );
			}
			yield return 0;
				
				
		}else{
			WS = ICWebState.plFaild;
			//强制取消销毁Invoke
			this.CancelInvoke();
				
			if( mOnLoaded != null )	mOnLoaded( false,  Text );
			
		}
			
		// WebDelay is the load time in whole milliseconds.
		WebDelay = (int) ((Time.time - timeA) * 1000);
			
		yield return 1;
	}
}
