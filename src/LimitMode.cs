/*
 * Runs a timed mode where the score is how far a single touch is dragged before the time limit
 * runs out. Update adds each frame's pointer movement to distance, starts the countdown on the
 * first touch and ends the round when the limit passes, after which the gameover page stays up.
 * Leave saves the best score and returns to the Start scene. Restart, called after a finished
 * rewarded ad, reopens play with a shorter limit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LimitMode : MonoBehaviour
{
    public GameObject gameoverPage;
    public float limitTime = 10f;

    private Text scoreText, limitTimeText;
    private Vector3 previousPosition, nowPosition;
    private bool init, gameover, countingDown, isWatchedAds;
    private float distance, timer, endTime;

    // Start is called before the first frame update
    void Start () {
        scoreText = GameObject.FindGameObjectWithTag ("LimitDistance").GetComponent<Text> ();
        limitTimeText = GameObject.FindGameObjectWithTag ("LimitTime").GetComponent<Text> ();
        endTime = limitTime;

        gameoverPage.SetActive (false);
    }

    // Update is called once per frame
    void Update () {
        if (!gameover) {
            if (Input.touchCount == 1) {
                if (!init) {
                    nowPosition = Input.mousePosition;
                    previousPosition = nowPosition;

                    // countingDown stays true while the finger is lifted, so touching again
                    // resumes the clock; only after time runs out does a touch set a new start.
                    if (!countingDown) {
                        timer = Time.time;
                        endTime = Time.time + limitTime;
                    }

                    init = true;
                    countingDown = true;
                } else {
                    nowPosition = Input.mousePosition;
                }

                // On the first touch frame both positions are equal, so nothing is added. Score is
                // distance/100 rounded to two places, e.g. 1234 px shows 12.34.
                distance += Vector3.Distance (previousPosition, nowPosition);
                scoreText.text = "分數：" + System.Math.Round (distance / 100f, 2).ToString ("#0.00");

                previousPosition = nowPosition;
            } else {
                // The next touch resets previousPosition, so the gap between lifting and touching
                // again is not counted.
                init = false;
            }
        } else {
            gameoverPage.SetActive (true);
        }

        if (countingDown) {
            // limitTime is read here, so the 3 set by Restart applies to the next countdown.
            if (Time.time - timer > limitTime) {
                gameover = true;
                countingDown = false;
            }
            // Shows whole seconds left, e.g. 4.6 left shows 5.
            limitTimeText.text = System.Math.Round (endTime - Time.time, 0).ToString ();
        }

        // Time.time stops advancing while timeScale is 0, which also freezes the countdown;
        // BackToGame resumes only if the round is not over.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Time.timeScale = 0f;
            gameoverPage.SetActive (true);
        }
    }

    public void Leave () {
        gameoverPage.SetActive (false);
        Time.timeScale = 1f;

        // Saves only a higher rounded score; a missing key reads as 0.
        if (PlayerPrefs.GetFloat ("LimitRecord") < (float) System.Math.Round (distance / 100f, 2)) {
            PlayerPrefs.SetFloat ("LimitRecord", (float) System.Math.Round (distance / 100f, 2));
        }

        SceneManager.LoadScene ("Start");
    }

    public void BackToGame () {
        if (!gameover) {
            Time.timeScale = 1f;
            gameoverPage.SetActive (false);
        }
    }

    public void Restart () {
        // countingDown was cleared when time ran out. The next touch therefore starts a fresh
        // 3-second countdown, while distance carries over.
        gameoverPage.SetActive (false);
        Time.timeScale = 1f;
        limitTime = 3f;
        init = false;
        gameover = false;
        isWatchedAds = true;
    }
}
