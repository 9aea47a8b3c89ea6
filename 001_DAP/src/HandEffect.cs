/*
 * Bobs hanIcon up 10 units and back over 0.6 seconds, repeating while startPlay is true; isPlay
 * prevents overlapping tweens.
 */
using UnityEngine;
using DG.Tweening;


public class HandEffect : MonoBehaviour
{
	public Transform hanIcon;
	public bool startPlay;
	float oldy;
	private bool isPlay;

	void Start ()
	{
		oldy = hanIcon.position.y;
	}
	

	void Update ()
	{
		if(!startPlay)
		{
			return;
		}
		
		if(!isPlay)
		{
			isPlay = true;
			hanIcon.transform.DOMoveY(oldy + 10, 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(()=>{
				isPlay = false;
			});
		}
	}
}
