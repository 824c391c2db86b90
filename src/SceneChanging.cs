using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Button handlers. Each loads a scene by name, so these names must match scenes in the build.
/// </summary>
public class SceneChanging : MonoBehaviour
{
    // Start is called before the first frame update
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {
        
    }

    public void LimitMode () {
        SceneManager.LoadScene ("LimitMode");
    }

    public void UnlimitMode () {
        SceneManager.LoadScene ("UnlimitMode");
    }

    public void StartButton () {
        SceneManager.LoadScene ("Menu");
    }
}
