/*
 * Shows a saved best score in the attached Text every frame, read from PlayerPrefs under
 * LimitRecord when mode is 0 or UnlimitRecord when mode is 1, with two decimals; other mode values
 * leave the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayRecord : MonoBehaviour
{
    public int mode;

    private Text recordText;

    // Start is called before the first frame update
    void Start () {
        recordText = GetComponent<Text> ();
    }

    // Update is called once per frame
    void Update () {
        if (mode == 0) {
            // A stored 0, which GetFloat also returns for a missing key, is shown as plain 0
            // rather than 0.00.
            if (PlayerPrefs.GetFloat ("LimitRecord") != 0) {
                recordText.text = PlayerPrefs.GetFloat ("LimitRecord").ToString ("#0.00");
            } else {
                recordText.text = "0";
            }
        } else if (mode == 1) {
            if (PlayerPrefs.GetFloat ("UnlimitRecord") != 0) {
                recordText.text = PlayerPrefs.GetFloat ("UnlimitRecord").ToString ("#0.00");
            } else {
                recordText.text = "0";
            }
        }
    }
}
