using UnityEngine;

public class PanelStartScript : MonoBehaviour
{
    public Animator goPanel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ClosePanel()
    {
        goPanel.Play("PanelStartGoOut");
    }
}
