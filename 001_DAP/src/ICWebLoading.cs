/*
 * Animates a loading indicator in which two images swing out and back in turn, while a text bar is
 * stretched between them. Each image is pulled back toward the origin by an acceleration
 * proportional to the square of its x offset. When the moving image crosses zero it is pinned
 * there and the other image is launched at speed v. Start must run before the first Update so that
 * VL holds the opening push to the left.
 */
using UnityEngine;

using UnityEngine.UI;


public class ICWebLoading : MonoBehaviour {
	public Image Left;
	public Image Right;
	public Text Loading;
	
	public	float	da;
	public	float	v;
	protected Vector3 VL;
	protected Vector3 VR;
	// Use this for initialization
	void Start () {
		VL = Vector3.left * v;
		VR = Vector3.zero;
	}
	// Update is called once per frame
	void Update () {
		float x = Left.transform.localPosition.x;
		// The acceleration is x² times da, so its size does not depend on the side Left is on, and
		// the sign comes from Vector3.right. For example, da 2 and x -10 give 200 units/s² pulling
		// toward zero.
		float a = x * x * da;
		VL = VL + Vector3.right * a * Time.deltaTime;
		Left.transform.localPosition = Left.transform.localPosition + VL * Time.deltaTime;
		
		x = Right.transform.localPosition.x;
		a = x * x * da;
		VR = VR + Vector3.left * a * Time.deltaTime;
		Right.transform.localPosition = Right.transform.localPosition + VR * Time.deltaTime;
		
		// When one image swings back past zero, its velocity is handed off as a fresh launch of
		// the other image at speed v, so the two images alternate.
		if( Left.transform.localPosition.x > 0 )
		{
			Left.transform.localPosition = Vector3.zero;
			VR = Vector3.right * v;
			VL = Vector3.zero;
		}
		if( Right.transform.localPosition.x < 0 )
		{
			Right.transform.localPosition = Vector3.zero;
			VL = Vector3.left * v;
			VR = Vector3.zero;
		}
	}
	
	void LateUpdate(){
		// The text starts 10 units left of Left, and its width is the gap between the images plus
		// 20.
		Loading.transform.localPosition = Left.transform.localPosition + Vector3.left * 10;
		Loading.rectTransform.sizeDelta = new Vector2(20 + Vector3.Distance(Left.transform.localPosition,Right.transform.localPosition), 20);
	}
}
