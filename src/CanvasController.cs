/*
 * Runs the menu panels and the three life icons, and keeps money, life, level and volume in
 * PlayerPrefs. When the "Money" key is absent, Start writes default values. It then shows the
 * stored values and keeps the ball locked until GameStart. UseLife hides one icon per throw, and
 * FullLife shows all three again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CanvasController : MonoBehaviour
{
    public GameObject settingPanel;
    public GameObject shopPanel;
    public GameObject bottomButtons;
    /// <summary>
    /// UseLife and FullLife index 0 to 2, so three icons are expected.
    /// </summary>
    public GameObject[] Lifes = new GameObject[3];
    public BallControlScript ballControl;
    public Text lifeText;
    public Text moneyText;
    [HideInInspector]
    public int leftBall = 3;
    void Start()
    {
        if (!PlayerPrefs.HasKey("Money"))
        {
            PlayerPrefs.SetInt("Money", 10);
            PlayerPrefs.SetInt("Life", 5);
            PlayerPrefs.SetInt("CurrentLevel", 0);
            PlayerPrefs.SetFloat("MyAudio", 1);
            AudioListener.volume = 1;
        }
        AudioListener.volume = PlayerPrefs.GetFloat("MyAudio");

        UpdateLifeText();
        UpdateMoneyText();
        ballControl.isUse = false;


    }
    public void UpdateMoneyText()
    {
        moneyText.text = PlayerPrefs.GetInt("Money").ToString();
    }
    public void UpdateLifeText()
    {
        lifeText.text = PlayerPrefs.GetInt("Life").ToString();
    }
    public void OpenSettingPanel()
    {
        shopPanel.SetActive(false);
        // Opening one panel closes the other, and a second press closes this one.
        settingPanel.SetActive(!settingPanel.activeInHierarchy);

    }
    public void OpenShopPanel()
    {
        settingPanel.SetActive(false);
        shopPanel.SetActive(!shopPanel.activeInHierarchy);

    }
    public void GameStart()
    {
        bottomButtons.SetActive(false);
        ballControl.isUse = true;
        Time.timeScale = 1;
    }
    /// <summary>
    /// Hides the highest visible icon and returns its index. leftBall is set to the count visible
    /// before the hide: hiding Lifes[1] gives leftBall 2 and returns 1. With no icon visible,
    /// nothing changes and it returns 0.
    /// </summary>
    public int UseLife()
    {
        if (Lifes[2].activeInHierarchy)
        {
            Lifes[2].SetActive(false);
            leftBall = 3;
            return 2;
        }
        else if (Lifes[1].activeInHierarchy)
        {
            Lifes[1].SetActive(false);
            leftBall = 2;
            return 1;

        }
        else if (Lifes[0].activeInHierarchy)
        {
            Lifes[0].SetActive(false);
            leftBall = 1;
            return 0;
        }
        return 0;



    }
    public void FullLife()
    {
        for (int i = 0; i < 3; i++)
        {
            Lifes[i].SetActive(true);
        }
        leftBall = 3;

    }
    public void OpenMyBallsPanel(GameObject myBallsPanel)
    {
        myBallsPanel.SetActive(!myBallsPanel.activeInHierarchy);
    }
    public void HomeButton()
    {
        // Reloading the active scene resets scene state, while PlayerPrefs values remain.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void AudioButton(Slider slider)
    {
        AudioListener.volume = slider.value;
        PlayerPrefs.SetFloat("MyAudio", slider.value);
    }
    public void BallShopPanel(GameObject ballShop)
    {
        ballShop.SetActive(!ballShop.activeInHierarchy);
    }




}
