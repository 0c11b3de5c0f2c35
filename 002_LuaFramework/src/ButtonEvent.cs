/*
 * Gives a button a one-off click cooldown: once isClick is set to false, Update counts the delay
 * down each frame and sets isClick back to true when it runs out.
 */
using UnityEngine;

public class ButtonEvent : MonoBehaviour {

    float _delayClickTime = 0.5f;

    public float delayClickTime
    {
        set
        {
            _delayClickTime = value;
        }
    }


    bool _isClick = true;

    public bool isClick
    {
        get
        {
            return _isClick;
        }
        set
        {
            _isClick = value;
        }
    }



	/// <summary>
	/// The countdown is never reset here, so a later cooldown only lasts as long as whatever is
	/// left in _delayClickTime unless delayClickTime is set again first.
	/// </summary>
	void Update () {

        if (isClick)
        {
            return;
        }
        if (_delayClickTime <= 0)
        {
            _isClick = true;
        }
        else
        {
            _isClick = false;
        }
        _delayClickTime -= Time.deltaTime;
    }
}
