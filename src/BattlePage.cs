/*
 * A MonoBehaviour with no behaviour of its own, only three public fields.
 */
using UnityEngine;

public class BattlePage : MonoBehaviour {

	public GameScene gameScene;
	public int temType;
	public NewsPage newsPage;
}
