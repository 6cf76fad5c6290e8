/*
 * A MonoBehaviour with no methods, holding a GameScene reference and a flag.
 */
using UnityEngine;

public class ShowPage : MonoBehaviour {

	public GameScene gameScene;
	public bool isFirst;
}
