/*
 * Runs the stage selection screen. It keeps the stage list's horizontal scroll position in
 * SecurePlayerPrefs and returns to the Title scene on Escape or the back button.
 */
using UnityEngine;
using UnityEngine.UI;
public class StageCanvasHandler : MonoBehaviour {

    #region Fields

    public ScrollRect stageScrollRect;

    #endregion

    #region Unity methods

    void Awake()
    {
        // Prefs must be ready before Start reads the saved scroll position.
        if (!SecurePlayerPrefs.isInitialized())
            SecurePlayerPrefs.Init();
    }

    void Start()
    {
        scrollRestorePos();
    }

    void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.instance.playTouch();

            Config.loadScene("Title");
        }
	}

    #endregion

    #region Public methods

    public void scrollSavePos()
    {
        SecurePlayerPrefs.SetFloat("stage_pos_selection", stageScrollRect.horizontalNormalizedPosition);
    }

    public void scrollRestorePos()
    {
        // Normalized position, where 0 is the left end; with nothing saved, the list opens at the
        // left.
        float posVal = SecurePlayerPrefs.GetFloat("stage_pos_selection", 0);
        stageScrollRect.horizontalNormalizedPosition = posVal;
    }

    public void ClickBack()
    {
        Config.loadScene("Title");
    }

    #endregion
}
