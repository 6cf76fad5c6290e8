/*
 * A MonoBehaviour with no methods, only public fields: a GameScene reference plus card and coupon
 * values.
 */
using UnityEngine;

public class ScoutPage : MonoBehaviour {

	public GameScene gameScene;
	public int cardType;
	public bool isCoupon;
	public int couponRank;
	public int couponFace;
	public string couponName;
	public string couponTitle;
	public int couponSkill;
	public bool isFirst;
	public bool isChanged;
}
