/*
 * Pulses a UI element's scale between 1 and maxScaleX every frame until stopEffect resets it to 1
 * and ends the pulse.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTextEffect : MonoBehaviour {

	#region Fields

    public float maxScaleX = 1.2f,maxScaleY = 1.2f;
    public Vector3 stepVector = new Vector3(0.01f,0.01f,0f);
    private bool _direction = true;

    private bool _doingEffect = true;

    #endregion

    #region Unity methods

    void Start () {
        _resetTransform();
	}

    void Update()
    {
        if (!_doingEffect) return;

        if (_direction)
        {
            // Grows or shrinks by stepVector once per frame, so the pulse speed depends on frame
            // rate.
            GetComponent<RectTransform>().localScale = GetComponent<RectTransform>().localScale + stepVector;
        }
        else
        {
            GetComponent<RectTransform>().localScale = GetComponent<RectTransform>().localScale - stepVector;
        }

        // Only the x scale decides direction. With a step of 0.01 starting from 1.0, it passes 1.2
        // after about 21 frames and then shrinks back below 1.
        if (GetComponent<RectTransform>().localScale.x > maxScaleX)
        {
            _direction = false;
        }
        else if (GetComponent<RectTransform>().localScale.x < 1)
        {
            _direction = true;
        }
    }

    #endregion

    #region Public methods

    public void stopEffect()
    {
        _doingEffect = false;
        GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    }

    private void _resetTransform()
    {
        GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    }

    #endregion
}
