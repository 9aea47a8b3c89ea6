/*
 * Queues web requests and runs them one at a time. PageOpen appends a request to the pool, and
 * FixedUpdate takes the head of the queue when nothing is in flight. PageRun builds the query URL,
 * schedules TimeWaiting and starts the WWWRuner coroutine. The coroutine posts the form, parses
 * the reply into an NWResult, calls OnLoaded and cancels the timer, while TimeWaiting stops the
 * coroutine and reports a timeout instead. isRunning is set true only in WWWRuner and gates the
 * queue, and the public runtime fields keep the state of the last request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ICWebPage : MonoBehaviour {

	//功能GO
	public string	Function;
	//地址
	public	string	URL;
	//运行时
	[Header("运行时-------------------------")]
	public bool	isRunning;	//是否运行中
	public string	ReqestedURL;
	public float	LastDelay;	//延迟时间
	public	int 	CountOf;	//重复计数
	public	ICWebState	State;
	public string	ResultText;
	public string	ResultError;
	public SELSATIX.Web.NWResult WebResult;

	private List<ICWebRequester> mReqPool = new List<ICWebRequester>();
	private ICWebRequester mRunning;


	// Use this for initialization
	void Start () {
		
		
	}
	//固定帧函数
	void FixedUpdate(){
		// The queue waits while a request is in flight. isRunning is cleared at the end of
		// WWWRuner, in TimeWaiting and in StopNowWWW.
		if (isRunning)
			return;
		
		//首先讲经停止所有协程
		StopAllCoroutines ();
		
		// Requests are served first in, first out, at most one per fixed step.
		if (mReqPool.Count > 0) {
			ICWebRequester req = mReqPool[0];
			mReqPool.RemoveAt(0);
			PageRun( req );
		}
	}
	
	/// <summary>
	/// 执行次页面
	/// </summary>
	void PageRun(ICWebRequester _req){
		// With an empty URL the dequeued request is dropped and its OnLoaded is never called.
		if (string.IsNullOrEmpty (URL))
			return ;
		//先将所有InVoke 取消
		CancelInvoke ();
		StopAllCoroutines ();
		
		//开始启动运行 增加随机数
		string rand = ((int)Time.time).ToString();
		//sp
		string sp = string.IsNullOrEmpty(ICWebCenter.CENTER.SP)? "GMP" : ICWebCenter.CENTER.SP;
		//key
		string key = ICWebCenter.CENTER.KEY;
		
		string md = "YOUR_MD_CODE";
		// _time is whole seconds since startup, so Time.time 12.7 gives _time=12. _sp falls back
		// to GMP when the center has no SP.
		string url = string.Format("{0}?_time={1}&_sp={2}&_md={3}",URL, rand, sp, md );
		_req.FullURL = url;
		
		// A MaxWait under one second is replaced by four seconds, so the timeout is at least one
		// second.
		float anxieous = ICWebCenter.CENTER.MaxWait;
		if (anxieous < 1.0f) {
			anxieous = 4.0f;
		}
		//开始等待
		mRunning = _req;
		Invoke ("TimeWaiting", anxieous);
		//启动协程
		StartCoroutine (WWWRuner( _req ));
				
	}
	/// <summary>
	/// 时间到
	/// </summary>
	void TimeWaiting(){
		// A timeout reports an NWResult with code 1 and "TimeOut" to the running request's
		// callback, then frees the queue.
		ICWebRequester _req = mRunning;
		//停止保存协程
		StopAllCoroutines ();
		//首先回调
		if (_req != null && _req.OnLoaded != null) {
			_req.OnLoaded.Invoke(_req.FullURL, new SELSATIX.Web.NWResult( 1, "TimeOut" ));
		}
		
		BDebug.Log( BDebug.DebugType.dtError, 3, "[ICWebPage ...WWWTimeOver]:" + _req.ToString(),this.gameObject );
		State = ICWebState.plTimeOver;
		isRunning = false;
	}
	
	/// <summary>
	/// 增加执行,执行完成后将会自动将INSTANCE返还
	/// </summary>
	public	int PageOpen(ICWebRequester _req){
		// Nothing runs here. The request waits in the pool until FixedUpdate finds the page idle,
		// and the return value is 1 in every case.
		BDebug.Log( BDebug.DebugType.dtLog, 3, "[ICWebPage ...AddPageRequest]" + _req.ToString(), this.gameObject );
		//增加请求
		mReqPool.Add(_req);
		return 1;
	}
	//强制中断
	void StopNowWWW(){
		// This abort path is reached when the requester no longer needs to continue. It cancels
		// both the download and the timeout and calls no callback.
		StopAllCoroutines ();
		CancelInvoke ();
		BDebug.Log( BDebug.DebugType.dtError, 3, "[ICWebPage ...WWW Canceled ]:",this.gameObject );
		
		State = ICWebState.plCancel;
		isRunning = false;
	}
	/// <summary>
	/// 协程运行WWW
	/// </summary>
	IEnumerator WWWRuner(ICWebRequester _req){
		
		BDebug.Log( BDebug.DebugType.dtLog, 3, "[ICWebPage ...WWWRuner]" + _req.ToString(), this.gameObject );
		
		//开始启动
		isRunning = true;
		
		// timeA is the starting time used for LastDelay.
		float timeA = Time.time;
		CountOf ++;
		State = ICWebState.plLoading;
		ResultText = string.Empty;
		//启动WWW
		WWWForm form = new WWWForm ();
		// ACC is sent as both _account and _acc. A caller pair with key _acc is skipped below so
		// that it cannot add a second _acc.
		form.AddField ("_account", ICWebCenter.CENTER.ACC);
		form.AddField ("_acc", ICWebCenter.CENTER.ACC);
		form.AddField ("_nicky", ICWebCenter.CENTER.NICKY );
		form.AddField ("_userid", ICWebCenter.CENTER.MZUserId );
		//增加请求值域
		if (_req.Params != null && _req.Params.Length > 1) {
			// Params is read as key, value pairs, so five entries give two pairs and the last
			// entry is ignored. Pairs with an empty key are skipped.
			for (int i = 0; i < _req.Params.Length / 2; i++) {
				if ( ! string.IsNullOrEmpty( _req.Params[i * 2] ) ){
					string key = _req.Params[i*2];
					string val = _req.Params[i*2+1];
					if ( ! string.IsNullOrEmpty(key) && key != "_acc" ){
						form.AddField( key, val );
					}
				}
			}
		}
		yield return 1;
		
		//设置位置
		ReqestedURL = _req.FullURL;
		WWW www = new WWW (_req.FullURL, form);
		// The download is polled every 0.2 s. If the requester no longer needs the result, the
		// request is aborted without a callback.
		while (!www.isDone) {
			
			//判断是否需要继续
			if ( ! _req.NeedToContinue ){
				StopNowWWW();
				yield break;
			}
			
			yield return new WaitForSeconds(0.2f);

		}
		yield return 1;
		
		//返回错误
		ResultError = www.error;
		//返回内容
		ResultText = www.text;		
		
		string resultStr = string.Empty;
		// Success needs no error, non-empty text, and a non-null NWResult from FromString, since
		// the is test fails on null. Only success calls OnLoaded with the parsed result.
		if (string.IsNullOrEmpty (www.error)) {
			
			if (!string.IsNullOrEmpty (www.text)) {
				resultStr = www.text;
				
				//变换结果
				WebResult = SELSATIX.Web.NWResult.FromString( resultStr, '\n' );
				if ( ! ( WebResult is SELSATIX.Web.NWResult ) ){
					State = ICWebState.plFaild;
				}
				else{
					State = ICWebState.plSuccess;
					//回调
					if (_req.OnLoaded != null) {
						_req.OnLoaded.Invoke (_req.FullURL, WebResult);				
					}
				}
			} else {
				State = ICWebState.plFaild;
			}
		} else {
			State = ICWebState.plFaild;
		}
		//失败也回调
		if (State == ICWebState.plFaild && _req.OnLoaded != null) {
			_req.OnLoaded.Invoke (_req.FullURL, new SELSATIX.Web.NWResult( 1, ResultError ));
		}
		
		yield return 1;
		
		//取消定时器
		CancelInvoke ();
		
		float timeB = Time.time;
		// LastDelay is in milliseconds, so a start at 3.0 s and an end at 4.25 s give 1250.
		LastDelay = (timeB - timeA) * 1000;
		
		if ( State == ICWebState.plFaild ){
			BDebug.Log( BDebug.DebugType.dtError, 3, "[ICWebPage ...WWWRunerEnd]:" + ResultText+ "::" + _req.ToString(), this.gameObject );
		}
		else{
			BDebug.Log( BDebug.DebugType.dtSuccess, 3, "[ICWebPage ...WWWRunerEnd]:" + _req.ToString(), this.gameObject );
		}
		//开始启动
		isRunning = false;
		
	}
}
