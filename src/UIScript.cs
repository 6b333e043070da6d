/*
 * In-level UI controller for a driving game. On scene start it picks a reward and a countdown time
 * from the active build index, shows the objective panel and freezes time until BtnOk resumes
 * play. Update counts the timer down and opens the failed dialog once it drops below zero, while
 * Dia_Success saves unlock progress and adds the reward to the stored total. Menu buttons restore
 * Time.timeScale and call LoadTheLevel, which shows a loading screen filled from an async scene
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour
{


    /// <summary>
    /// Set in Awake, so other scripts reach the most recently woken UIScript through it.
    /// </summary>
    public static UIScript instance;

    public GameObject btn_pause;
    public GameObject objective;
    public GameObject dia_pause;
    public GameObject dia_success;
    public GameObject dia_failed;
    public Text objText;

    public Text timeText;
    float time;
    int score;
    AsyncOperation ao;
    public GameObject loadingScreenBG;
    public Image fillImage;

    void Awake()
    {


        instance = this;
        // GetInt returns 0 when ToggleSounds was never saved, so sound starts muted by default;
        // nothing in this class turns the volume back up.
        if (PlayerPrefs.GetInt("ToggleSounds") == 0)
        {
            AudioListener.volume = 0;
        }
    }


    void Start()
    {
        loadingScreenBG.SetActive(false);

        // Build indices 4 to 13 map to levels 1 to 10. Any other index leaves score and time at 0,
        // so the timer drops below zero as soon as play resumes and the failed dialog opens.
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            score = 200;
            time = 70;
            objText.text = "Level-1 (Reward: $200) Collect all the points to Park The Car";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            score = 250;
            time = 60;
            objText.text = "Level-2 (Reward: $250) Collect all the points to Park The Car";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            score = 300;
            time = 50;
            objText.text = "Level-3 (Reward: $300) Collect all the points to Park The Car";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            score = 300;
            time = 45;
            objText.text = "Level-4 (Reward: $300) Collect all the points to Park The Car";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 8)
        {
            score = 350;
            time = 45;
            objText.text = "Level-5 (Reward: $350) Collect all the points to Park The Car";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 9)
        {//hit
            score = 250;
            time = 60;
            objText.text = "Level-6 (Reward: $250) Chase the Enemy Car hitting it 4 times";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 10)
        {
            score = 300;
            time = 70;
            objText.text = "Level-7 (Reward: $300) Chase the Enemy Car hitting it 5 times";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 11)
        {
            score = 350;
            time = 65;
            objText.text = "Level-8 (Reward: $350) Chase the Enemy Car hitting it 6 times";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 12)
        {
            score = 400;
            time = 60;
            objText.text = "Level-9 (Reward: $400) Hit the Enemy Car 6 times";
        }
        else if (SceneManager.GetActiveScene().buildIndex == 13)
        {
            score = 400;
            time = 60;
            objText.text = "Level-10 (Reward: $400) Hit the Enemy Car 5 times";
        }



        ShowObjective();

    }

    void Update()
    {
        // The activeSelf guard stops Dia_Failed from running again every frame. Time.deltaTime is
        // 0 while timeScale is 0, so the objective, pause and result dialogs all halt the
        // countdown.
        if (time < 0 && !dia_failed.activeSelf)
        {
            Dia_Failed();
        }
        time -= Time.deltaTime;
        // The cast truncates toward zero, so the display reads 0 for any time between -1 and 1,
        // e.g. 0.7 and -0.4.
        timeText.text = ((int)time).ToString();
    }

    void ShowObjective()
    {

        objective.SetActive(true);

        // Gameplay stays frozen until BtnOk sets timeScale back to 1.
        Time.timeScale = 0f;
    }


    public void Dia_Success()
    {

        // The level number is buildIndex minus 3, e.g. build index 6 stores 3. LockLevels only
        // ever rises, so replaying an earlier level keeps later progress.
        if (PlayerPrefs.GetInt("LockLevels") < (SceneManager.GetActiveScene().buildIndex - 3))
        {
            PlayerPrefs.SetInt("LockLevels", (SceneManager.GetActiveScene().buildIndex - 3));
        }
        btn_pause.SetActive(false);
        dia_success.SetActive(true);
        // The reward is added to the saved total on every call.
        PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + score);
        Time.timeScale = 0;
    }

    public void Dia_Failed()
    {

        Time.timeScale = 0;
        dia_failed.SetActive(true);

    }

    public void Dia_Paused()
    {
        Time.timeScale = 0;
        dia_pause.SetActive(true);
    }



    public void Btn_MainMenu()
    {
        // Time.timeScale is global and survives scene loads, so it is reset before loading or the
        // next scene would start frozen.
        Time.timeScale = 1f;
        LoadTheLevel(2);
    }

    public void Btn_Paused()
    {
        Dia_Paused();
    }

    public void Btn_Restart()
    {
        Time.timeScale = 1f;
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex);
    }
    public void Btn_Resume()
    {
        Time.timeScale = 1f;
        dia_pause.SetActive(false);
    }

    public void Btn_Next()
    {
        Time.timeScale = 1;
        // Loads fixed build index 3, the same target as BtnLevels, rather than the following
        // level.
        LoadTheLevel(3);
    }

    public void BtnOk()
    {

        Time.timeScale = 1f;
        objective.SetActive(false);
    }


    public void BtnLevels()
    {
        Time.timeScale = 1f;
        LoadTheLevel(3);
    }

    public void OnSteer()
    {

        // Switches RCC steering to the on-screen wheel. OnButtons clears both flags, and the
        // accelerometer stays off in both modes.
        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = true;
    }
    public void OnButtons()
    {

        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
    }


    public void LoadTheLevel(int buildIndex)
    {
        loadingScreenBG.SetActive(true);
        fillImage.gameObject.SetActive(true);
        StartCoroutine(LoadLevelWithRealProgressBar(buildIndex));
    }
    IEnumerator LoadLevelWithRealProgressBar(int buildIndex)
    {
        ao = SceneManager.LoadSceneAsync(buildIndex);
        ao.allowSceneActivation = true;

        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            // Unity's load progress stops at 0.9 before scene activation, so the bar snaps to full
            // when that exact value is reported.
            if (ao.progress == 0.9f)
            {
                fillImage.fillAmount = 1;
            }
            yield return null;
        }
    }
}
