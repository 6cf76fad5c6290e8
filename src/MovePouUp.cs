/*
 * When enabled, moves the object 800 units up, or down if movedown is false, and then slides it
 * back to its place in 0.5 s with an overshooting ease.
 */
using UnityEngine;
using DG.Tweening;

public class MovePouUp : MonoBehaviour
{
	public bool movedown = true;
	
	void OnEnable()
	{
		Vector3 moveup = transform.localPosition;

		if(movedown)
		moveup.y+=800f;
		else moveup.y-=800f;
		
		transform.localPosition = moveup;

		if(movedown)
		{
			moveup.y-=800f;
		}
		else moveup.y+=800f;
		transform.DOLocalMoveY(moveup.y, 0.5f).SetEase(Ease.OutBack);
	}
}
