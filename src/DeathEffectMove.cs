/*
 * Flashes an image once. SetMove shows it at alpha 100/255, and Update ramps alpha up to 1 and
 * back down to 0 at 1.5 per deltaTime unit, then hides the image and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathEffectMove : MonoBehaviour
{
    bool isMove = false;

    public Image image;

    bool isColor = false;
    float newColorA;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            image.color = new Color(1, 1, 1, newColorA);
            if (!isColor)
            {
                // Starting from about 0.39, the rise takes about 0.41 units and the fall about
                // 0.67.
                newColorA += 1.5f * GameManager.deltaTime;
                if (newColorA >= 1)
                {
                    isColor = true;
                    newColorA = 1;
                }
            }
            else
            {
                newColorA -= 1.5f * GameManager.deltaTime;
                if (newColorA <= 0)
                {
                    isColor = false;
                    isMove = false;
                    newColorA = 0;
                    image.enabled = false;
                }
            }
        }
    }

    public void SetMove()
    {
        isMove = true;
        isColor = false;
        // Calling SetMove again restarts the flash from this start alpha.
        image.color = new Color(1, 1, 1, 100 / 255f);
        newColorA = image.color.a;
        image.enabled = true;
    }
}
