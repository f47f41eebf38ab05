/*
 * Holds inspector-assigned sprites, one field per perk, and has no behaviour.
 */
using UnityEngine;

public class PerkInfo : MonoBehaviour {
	public Sprite decoySprite;
	public Sprite shieldSprite;
	public Sprite slowMotionSprite;
	public Sprite upgradedLaserSprite;
	public Sprite refilHealthSprite;
	public Sprite jammerSprite;
}
