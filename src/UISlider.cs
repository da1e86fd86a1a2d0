/*
 * Drives a horizontally scrolled strip of checkpoint buttons for level selection. Start reads from
 * preferences which checkpoints are unlocked and where they spawn, then sets up each UISelectLevel
 * or shows a lock sprite. It also starts a repeating hover blink. While _selecting is true, Update
 * maps the strip's scroll offset to the current checkpoint index and shows the lit or unlit light
 * for it. DisableObject, called by UISelectLevel on a touch, ends this and swaps the level
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UISlider : MonoBehaviour
{
    public GameObject _activeLightLevel;
    public GameObject _activeLightLevelHover;
    public GameObject _inactiveLightLevel;
    public GameObject _inactiveLightLevelHover;
    public GameObject[] chkPoints;
    public GameObject[] _enableLevel;
    public GameObject[] _disableLevel;
    public Sprite lockSprite;

    private int totalImg;
    private int currenImg;
    private float posXcontainer;
    private bool _stateHoverLight = true;
    private bool _activeHoverLight = true;
    private bool _selecting = true;

    private bool[] _checkBool;
    private Vector3[] _checkVector;

    // Use this for initialization
    void Start()
    {
        totalImg = chkPoints.Length;
        posXcontainer = GetComponent<RectTransform>().localPosition.x;
        // Both arrays are requested with length totalImg, so the loop below indexes them in step
        // with chkPoints.
        _checkBool = PlayerPrefsX.GetBoolArray("LevelBool", false, totalImg);
        _checkVector = PlayerPrefsX.GetVector3Array("CheckVector", new Vector3(0, 0, 0), totalImg);
        if (chkPoints.Length > 0)
        {
            for (int i = 0; i < chkPoints.Length; i++)
            {
                if (_checkBool[i])
                {
                    // Unlocked checkpoints pass their saved spawn point, their index and index +
                    // 1.
                    chkPoints[i].GetComponent<UISelectLevel>().Initialize(_checkVector[i], i, i + 1);
                    chkPoints[i].GetComponent<UISelectLevel>().Activate(true);
                }
                else
                {
                    chkPoints[i].GetComponent<Image>().sprite = lockSprite;
                    chkPoints[i].GetComponent<UISelectLevel>().Activate(false);
                }
            }
        }
        // Blinks the hover light every half second after a one-second delay.
        InvokeRepeating("ActiveActualHoverLight", 1,0.5f);

    }

    // Update is called once per frame
    void Update()
    {
        if (_selecting)
        {
            VerifyLevelLight();
            GetNearCheckPoint();
        }
    }

    #region Specific Functions
    void GetNearCheckPoint()
    {
        float posXactual = GetComponent<RectTransform>().localPosition.x;
        // Mathf.Sign returns 1 for zero, so only scrolling left past the start changes the index.
        // At rest, currenImg keeps its value, which is 0 at first.
        float sign = Mathf.Sign(posXactual - posXcontainer);
        float distance = posXactual - posXcontainer;
        //Este float es usado para ampliar el rango cuando se elejan los levels
        float rangeMargin = 130;

        for (int i = 0; i < totalImg; i++)
        {
            // Each index owns a 260-unit window centred on 260 * i. Example: an offset of -300
            // gives 300, which lies between 130 and 390, so currenImg becomes 1.
            if (sign < 0 && (260) * i - rangeMargin < -1 * distance && -1 * distance < 260 * (i + 1) - rangeMargin)
            {
                currenImg = i;
            }
        }
    }


    public void VerifyLevelLight()
    {
        // Every frame, this shows the lit light for an unlocked checkpoint and the unlit one for a
        // locked checkpoint.
        if (currenImg >= 0)
            if (_checkBool[currenImg])
                ActiveLevelLight();
            else
                DeactiveLevelLight();
    }
    void ActiveLevelLight()
    {
        _activeLightLevel.SetActive(true);
        // _stateHoverLight tells the blink which hover light, lit or unlit, to toggle.
        _stateHoverLight = true;
        _inactiveLightLevel.SetActive(false);
        _inactiveLightLevelHover.SetActive(false);
    }
    void DeactiveLevelLight()
    {
        _activeLightLevel.SetActive(false);
        _activeLightLevelHover.SetActive(false);
        _inactiveLightLevel.SetActive(true);
        _stateHoverLight = false;
    }
    void ActiveActualHoverLight()
    {
        if (_selecting)
        {
            if (_stateHoverLight)
            {
                if (_activeHoverLight)
                    _activeLightLevelHover.SetActive(false);
                else
                    _activeLightLevelHover.SetActive(true);
            }
            else
            {
                if (_activeHoverLight)
                    _inactiveLightLevelHover.SetActive(false);
                else
                    _inactiveLightLevelHover.SetActive(true);
            }
            // Flipping after each call makes the chosen hover light alternate on and off between
            // calls.
            _activeHoverLight = !_activeHoverLight;
        }
    }

    public void DisableObject()
    {
        _selecting = false;
        _activeLightLevel.SetActive(false);
        _activeLightLevelHover.SetActive(false);
        _inactiveLightLevel.SetActive(false);
        _inactiveLightLevelHover.SetActive(false);

        if (_enableLevel.Length > 0)
        {
            for (int i = 0; i < _enableLevel.Length; i++)
            {
                // Null entries in _enableLevel are skipped.
                if(_enableLevel[i])
                _enableLevel[i].SetActive(true);
            }
        }
        if (_disableLevel.Length > 0)
        {
            for (int i = 0; i < _disableLevel.Length; i++)
            {
                _disableLevel[i].SetActive(false);
            }
        }
            
    }
    #endregion
}
