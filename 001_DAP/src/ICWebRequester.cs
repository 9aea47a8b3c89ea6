/*
 * Describes one web call: a function name, a flat key/value parameter list, a callback and the
 * owning GameObject. Ids are sequential from a shared static counter, and the first id is 9001.
 * ICWebPage fills in FullURL.
 */
using UnityEngine;

public class ICWebRequester  {
	private static int REQUESTNO = 9000;
	
	public	int		WRID;
	public	string	Function;
	public	string[]Params;
	public	ICWebCallBack	OnLoaded;
	public	GameObject Owner;
	public	string	FullURL;
	
	public	ICWebRequester(){
	}
	
	public ICWebRequester(string _function, ICWebCallBack _onloaded, GameObject _owner, params string[] _params) {
		WRID = ++ REQUESTNO;
		Function = _function;
		OnLoaded = _onloaded;
		Owner = _owner;
		Params = _params;
	}
	
	public bool NeedToContinue{
		get{
			// A request with no callback always continues. A request with a callback stops once
			// its owner is destroyed or inactive in the hierarchy.
			if( OnLoaded == null )
				return true;
			if( Owner == null || !Owner.activeInHierarchy )
				return false;
			return true;
		}
	}
	
	public override string ToString ()
	{
		return string.Format ("WebRequester:{0}:\t{1}", WRID, Function );
	}
	
}
