/*
 * Shows a quit-confirmation popup whenever Escape is pressed, and CloseAppli quits the
 * application.
 */
using UnityEngine;

public class PanelQuitScript : MonoBehaviour
{
    public GameObject mainGO;
    private Animator myAnimator;

    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
    }

    void Start()
    {
        
    }

    public void Show()
    {
        // Playing on layer 0 at normalized time 0 restarts the popup clip from its beginning on
        // each Show.
        myAnimator.Play("popUpPanelUpgrade", 0, 0);
        mainGO.SetActive(true);
    }

    public void Close()
    {
        mainGO.SetActive(false);
    }

    public void CloseAppli()
    {
        Application.Quit();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Show();
        }
    }
}
