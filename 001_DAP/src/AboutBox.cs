using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AboutBox : UIBoxBase
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCloseBtnClick()
    {
		Debug.Log("about Close");
       
    }
}
