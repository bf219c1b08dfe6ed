/*
 * Shows one stage on the stage selection screen, lights it up once stored progress reaches it, and
 * starts that stage on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageButton : MonoBehaviour
{
    #region Fields

    public int stageIndex;
    public Text displayTxt;
    public GameObject activeIcon, focusImg, bossImg;
    public bool isBoss = false;
    private bool _available = false;

    #endregion

    #region Unity methods

    void Start()
    {
        // Shows the stage number counted from 1, so stageIndex 0 reads "1".
        displayTxt.text = (stageIndex + 1).ToString("D1");

        updateUI();
    }

    #endregion

    #region Public methods

    public void updateUI()
    {
        // A stage is open when its index is at most Config.maxLevel, and the stage at exactly
        // maxLevel is also marked current. Nothing here closes a stage again.
        int maxLevel = Config.maxLevel;
        if (stageIndex == 0)
            setAvailable();
        else if (stageIndex <= maxLevel)
            setAvailable();

        if (stageIndex == maxLevel)
            setCurrent();

        // Runs after setAvailable, so setBoss sees _available and can recolour an open boss stage.
        if (isBoss)
            setBoss();
    }

    public void ClickMe()
    {
        if (!_available)
        {
            // A locked stage plays a different sound and does nothing else.
            SoundManager.instance.playArrowHit();
            return;
        }

        SoundManager.instance.playTouch();

        // Stages from index 58 on open an external page instead of loading a level.
        if (stageIndex >= 58)
        {
            Application.OpenURL("https://survey.example/stage-form");
        }
        else
        {
            Config.loadLevel(stageIndex);
        }
    }

    public void setAvailable()
    {
        _available = true;
        activeIcon.SetActive(true);
    }

    public void setDisable()
    {
        activeIcon.SetActive(false);
    }

    public void setCurrent()
    {
        focusImg.SetActive(true);
    }

    public void setBoss()
    {
        transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        bossImg.SetActive(true);

        if (_available)
        {
            bossImg.GetComponent<Image>().color = Color.white;
            displayTxt.text = string.Empty;
        }
    }

    #endregion
}
