using UnityEngine;
using UnityEngine.UI;


public class SetText : MonoBehaviour
{
    public Text text;

    /// <summary>
    /// Shows the given string as is, with no formatting.
    /// </summary>
    public void InitText(string setText)
    {
        text.text = setText;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
