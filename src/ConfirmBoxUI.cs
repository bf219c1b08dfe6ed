/*
 * A dialog that shows either Yes/No buttons or a single OK button, and hides its own GameObject
 * when dismissed. Start applies the bType set in the Inspector, and callers set the text and the
 * Yes action before the dialog is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmBoxUI : MonoBehaviour
{
	public enum YesAction
	{
		QUITBOX,
		SHOP
	}

	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;

    public Text infoTxt;

	public enum BoxType
	{
		YESNO,
		OK
	}
	public BoxType bType;

	/// <summary>
	/// Defaults to QUITBOX, the first enum value, so Yes quits unless setYesAction picks otherwise.
	/// </summary>
	private YesAction _yAction;

	void Start()
	{
		updateBoxType (bType);
	}

	public void setInfo(string t)
	{
		infoTxt.text = t;
	}

	public void setYesAction(YesAction y)
	{
		_yAction = y;
	}

	public void updateBoxType( BoxType btypeRef = BoxType.YESNO)
	{
		bType = btypeRef;
		if (btypeRef == BoxType.YESNO) {
			yesButton.SetActive (true);
			noButton.SetActive (true);
			okButton.SetActive (false);
		}
		else if (btypeRef == BoxType.OK) {
			yesButton.SetActive (false);
			noButton.SetActive (false);
			okButton.SetActive (true);
		}
	}

	public void ClickOK()
	{
		SoundManager.instance.playTouch ();
		this._closeMe ();
	}

	public void ClickNo()
	{
		SoundManager.instance.playTouch ();
		_closeMe ();
	}

	public void ClickYes()
	{
		switch (this._yAction) {
		case YesAction.QUITBOX:
			this._closeMe ();
			Application.Quit ();
			break;
		case YesAction.SHOP:
			break;
		}
	}

	private void _closeMe()
	{
		this.gameObject.SetActive (false);
	}
}
