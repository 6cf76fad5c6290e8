/*
 * Spins the object about Z, using an endlessly looping tween that leaves X unchanged as a tick
 * that calls doRotate.
 */
using UnityEngine;
using DG.Tweening;

public class Rotator : MonoBehaviour {
	public int direction=1;
	public int speed=100;



	private void Start() {
		transform.DOLocalMoveX(transform.localPosition.x, 0.003f, false).SetLoops(-1).OnStepComplete(()=>{doRotate();});
	}



	private void doRotate() {
		// Each tick turns 0.01 × speed degrees, so speed 100 gives 1 degree.
		transform.rotation *= Quaternion.Euler (Vector3.forward * 0.01f * -1f* speed * direction);
		
	}
}
