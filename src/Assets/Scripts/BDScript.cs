using UnityEngine;

// La BD affichee avant le tutoriel
public class BDScript : MonoBehaviour
{
    public static bool isPlaying;

    public PanelTutoScript panelTuto;

    void OnEnable()
    {
        isPlaying = true;
    }

    void OnDisable()
    {
        isPlaying = false;
    }

    // fin de la BD : la musique reprend et les etapes du tuto commencent
    public void Close()
    {
        gameObject.SetActive(false);
        panelTuto.musicGame.Play();
        panelTuto.NextStep();
    }
}
