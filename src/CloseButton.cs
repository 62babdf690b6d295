using UnityEngine;
using UnityEngine.UI;

public class CloseButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Destroys the parent, so the button must be a direct child of the window.
    /// </summary>
    public void LogCloseTap()
    {
        Destroy(transform.parent.gameObject);
    }
}
