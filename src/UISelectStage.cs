/*
 * Moves this panel to x 90 when a nonzero StartCount was saved; otherwise, with the default of 0,
 * it sits at x 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectStage : MonoBehaviour {

	void Start () {

        if (PlayerPrefs.GetInt("StartCount", 0) == 0)
            GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
        else
            GetComponent<RectTransform>().localPosition = new Vector2(90, 0);

    }
}
