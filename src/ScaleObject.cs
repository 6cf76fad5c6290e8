/*
 * On each enable, pops the object from 0.7 scale to full scale with an overshoot.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleObject : MonoBehaviour {


	void OnEnable()
	{
		transform.localScale = new Vector3(0.7f,0.7f,1f);
		transform.DOScale(Vector3.one,0.2f).SetEase(Ease.OutBack);
	}



}
