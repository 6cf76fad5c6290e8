/*
 * Wires NGUI yes, no and close buttons to optional callbacks and closes the popup after each, by
 * destroying or deactivating it. While enabled, it can freeze the game by setting timeScale to 0
 * and pausing all DOTween tweens. If time was already stopped, it leaves time alone on disable so
 * an outer pause is not undone.
 */
using UnityEngine;
using DG.Tweening;


public class UIPopup : MonoBehaviour {
	

	
	public UIEventListener yesButton;
	public UIEventListener noButton;
	public UIEventListener closeButton;

	public delegate bool checkBeforeClose();

	public delegate void OnYesClick (GameObject g);
	public OnYesClick OnYesCallback;
	public delegate void OnNoClick (GameObject g);
	public OnYesClick OnNoCallback; 
	public delegate void OnCloseClick (GameObject g);
	public OnCloseClick OnCloseCallback;


	public checkBeforeClose checkBeforeCloseCallback;

	public bool objectdestoy = false;

	private bool alreadyTimePaused;
	public bool doTimeStopOnActive=true;

	void Awake()
	{
		
		// Assigning onClick replaces any handler already on these listeners.
		if(yesButton){yesButton.onClick = onYesClicked;}
		if(noButton){noButton.onClick = onNoClicked;}
		if(closeButton){closeButton.onClick = onCloseClicked;}


	}

	public void OnEnable()
	{
	

	
					if(!doTimeStopOnActive)
					{
						

						return;
					}
					
					if ( Time.timeScale > 0) {
	
							alreadyTimePaused =false;
							Time.timeScale =0;
						DG.Tweening.DOTween.PauseAll();
				}else {
					
					
					alreadyTimePaused =true;
		}
		
	}
	
	public void OnDisable()
	{
		
		if(alreadyTimePaused || !doTimeStopOnActive)
		return;
		
		
		// Time resumes at 1, not at whatever non-zero scale ran before.
		Time.timeScale=1;
		DG.Tweening.DOTween.PlayAll();


		

	}


	void onYesClicked(GameObject go)
	{
	
		if(OnYesCallback!=null)
		{ OnYesCallback(this.gameObject);}
		
		OnFinished();


	}
	
	void onNoClicked(GameObject go)
	{
		if(OnNoCallback!=null)
		{ OnNoCallback(this.gameObject);}
		OnFinished();

	}


	public void onCloseClicked(GameObject go)
	{
	
	
		if(OnCloseCallback!=null)
		{ OnCloseCallback(this.gameObject);}
		
		OnFinished();



	}






	public void OnFinished()
	{
		if(checkBeforeCloseCallback!=null)
		{
			// A check returning true vetoes the close; the popup closes only when the check
			// returns false.
			if(!checkBeforeCloseCallback())
			{
				if(objectdestoy)
					Destroy(gameObject);
				
				else gameObject.SetActive(false);
			}
		}else if(objectdestoy)
			Destroy(gameObject);
		else gameObject.SetActive(false);


	}
	




	
}
