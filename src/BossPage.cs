/*
 * A MonoBehaviour with no methods, holding a GameScene reference and an int.
 */
using UnityEngine;

public class BossPage : MonoBehaviour {

	public GameScene gameScene;
	public int bossType;
}
