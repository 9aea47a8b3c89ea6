/*
 * Shows the end-of-guide dialog with a pop-in scale tween, and its button either starts the next
 * guide step or loads the level scene, depending on whether the stored GuideLevel (default 1) is
 * above 4. The canClick flag ignores clicks while a scale tween is still running.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GuideCompleteBox : ISingleton<GuideCompleteBox> {

	public GameObject uiBox;
	public GameObject mask;
	public Text buttonTxt;

	bool canClick = false;




	public void ShowBox(){
		int nowID = PlayerPrefs.GetInt("GuideLevel",1);
		if(nowID > 4){
			buttonTxt.text = "StartGame";
		}else{
			buttonTxt.text = "NextGuide";
		}


		canClick = false;
		mask.SetActive(true);
		uiBox.SetActive(true);
		uiBox.transform.localScale = Vector3.zero;
		uiBox.transform.DOScale(1f,0.4f).SetEase(Ease.OutBack).OnComplete(()=>{
			canClick = true;
		});
	}


	public void HideBox(){
		canClick = false;
		uiBox.transform.DOScale(0f,0.4f).SetEase(Ease.InBack).OnComplete(()=>{
			mask.SetActive(false);
			uiBox.SetActive(false);
			canClick = true;
		});
	}


	public void OnClickNextGuide(){
		if(!canClick)
			return;
		HideBox();

		int nowID = PlayerPrefs.GetInt("GuideLevel",1);
		if(nowID > 4){

			NBSceneLoader.Instance.LoadScene("sc_Level",()=>{
				// The scene load counts as finished only once BD.Instance exists; LevelStart then
				// runs on it.
				return BD.Instance != null;
			},()=>{
				BD.Instance.LevelStart();
			});

		}else{
			ISingleton<GuideController>.Instance.StartGuide(nowID);
		}
	}


}
