/*
 * Runs an endless mode where the score is the seconds a single touch is held plus the distance it
 * is dragged. Update tracks time and movement while one touch is down, and once play has started
 * any frame without exactly one touch ends the round. The first end shows the warn object;
 * Restart, called after a finished rewarded ad, allows play to continue, and an end after that
 * saves the best score and loads the Start scene, as Leave also does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnlimitMode : MonoBehaviour
{
    public GameObject warn;

    private Text scoreText;
    private Vector3 previousPosition, nowPosition;
    private bool isStart, init, gameover, isWatchedAds;
    private float distance, totalTime, startTime;

    // Start is called before the first frame update
    void Start () {
        scoreText = GameObject.FindGameObjectWithTag ("UnlimitDistance").GetComponent<Text> ();

        Advertisement.Initialize ("YOUR_GAME_ID");

        warn.SetActive (false);
    }

    // Update is called once per frame
    void Update () {
        if (!gameover) {
            if (Input.touchCount == 1) {
                isStart = true;

                if (!init) {
                    // startTime is set back by the time already held, so totalTime continues; e.g.
                    // 5 s held earlier and a touch at Time.time 20 gives startTime 15.
                    startTime = Time.time - totalTime;

                    nowPosition = Input.mousePosition;
                    previousPosition = nowPosition;
                    init = true;
                } else {
                    totalTime = Time.time - startTime;

                    nowPosition = Input.mousePosition;
                }

                distance += Vector3.Distance (previousPosition, nowPosition);
                // Seconds held plus distance/10000 rounded to two places, e.g. 5 s and 23456 px
                // gives 7.35.
                scoreText.text = "分數：" + (totalTime + (float) System.Math.Round (distance / 10000f, 2)).ToString ("#0.00");

                previousPosition = nowPosition;
            }
        } else {
            // isWatchedAds is set only by Restart, so the warn object appears only on the first
            // game over.
            if (!isWatchedAds) {
                warn.SetActive (true);
            } else {
                if (PlayerPrefs.GetFloat ("UnlimitRecord") < totalTime + (float) System.Math.Round (distance / 10000f, 2)) {
                    PlayerPrefs.SetFloat ("UnlimitRecord", totalTime + (float) System.Math.Round (distance / 10000f, 2));
                }

                SceneManager.LoadScene ("Start");
            }
        }

        // Lifting the finger or adding a second one after play began ends the round.
        if (isStart) {
            if (Input.touchCount != 1) {
                gameover = true;
            }
        }
    }

    /// <summary>
    /// The next touch sets startTime back by totalTime, so the seconds held count on from there and
    /// distance is kept.
    /// </summary>
    public void Restart () {
        warn.SetActive (false);
        isStart = false;
        init = false;
        gameover = false;
        isWatchedAds = true;
    }

    public void Leave () {
        // Same record rule as in Update: saved only when higher than the stored value, with a
        // missing key read as 0.
        if (PlayerPrefs.GetFloat ("UnlimitRecord") < totalTime + (float) System.Math.Round (distance / 10000f, 2)) {
            PlayerPrefs.SetFloat ("UnlimitRecord", totalTime + (float) System.Math.Round (distance / 10000f, 2));
        }

        SceneManager.LoadScene ("Start");
    }
}
