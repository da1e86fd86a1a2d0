/*
 * Puts this object's Image back to the sprite kept as its normal one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeSprite : MonoBehaviour {

	public Sprite _normalSprite;

	public void TurnNormal () {
		GetComponent<Image>().sprite = _normalSprite;
	}
}
