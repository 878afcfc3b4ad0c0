/*
 * Shows the out-of-lives panel; GoMenu restores normal time, clears the shield flag and loads
 * scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// Panneau plus de vie : retour au menu
public class PanelNoLifeScript : MonoBehaviour
{
    public GameObject mainGO;

    public void Open()
    {
        mainGO.SetActive(true);
    }

    public void GoMenu()
    {
        Time.timeScale = 1f;
        ShieldPlayerScript.active = false;

        SceneManager.LoadScene(0);
    }
}
