/*
 * On Start, calls StartGame on the GamePlayManager instance; DoSwitch loads the "GamePlay" scene,
 * or "GamePlay 3D" when is3D is true.
 */
using GameBase;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneSwitcher : MonoBehaviour
{
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        GamePlayManager.instance.StartGame();
    }

    public void DoSwitch(bool is3D)
    {
        string val = "GamePlay";

        if (is3D)
        {
            val += " 3D";
        }

        // Loading by name only works if a scene with that exact name is in the build settings.
        SceneManager.LoadScene(val);
    }
}
