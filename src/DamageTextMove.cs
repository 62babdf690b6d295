/*
 * Animates a floating damage number. Init must be called first to set the text, size and launch
 * velocity. Update then moves it by that velocity, fades text and outline together, and destroys
 * the object once it is fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageTextMove : MonoBehaviour
{
    //テキストコンポーネント
    public Text textComponent;
    public Outline outLinrComponent;

    public Color criticalTextColor;
    public Color criticalOutLineColor;

    Vector3 movePower = Vector3.zero;
    float moveSpeed = 150;

    bool isCritical = true;

    // Use this for initialization
    void Start()
    {

    }

    public void Init(bool setCritical, decimal damageNum)
    {
        isCritical = setCritical;
        if (!isCritical)
        {
            // Normal hits launch upward at 350 to 450 and sideways at 50 to 150, flipped to the
            // left half the time.
            movePower.y = Random.Range(350f, 450f);
            movePower.x = Random.Range(50f, 150f);

            if (Random.Range(0f, 100f) < 50)
            {
                movePower.x *= -1;
            }

            textComponent.fontSize = 40;
        }
        else
        {
            // Critical hits rise straight up, larger and recoloured.
            movePower.y = 550;
            textComponent.color = criticalTextColor;
            outLinrComponent.effectColor = criticalOutLineColor;

            textComponent.fontSize = 60;
        }

        // N0 rounds to a whole number with group separators.
        textComponent.text = damageNum.ToString("N0");
    }

    // Update is called once per frame
    void Update()
    {
        Color newTextColor = textComponent.color;
        Vector3 newPosition = transform.localPosition;

        if (!isCritical)
        {
            // From full opacity this fade takes about 0.56 seconds; the fade uses Time.deltaTime
            // while the motion uses GameManager.deltaTime.
            newTextColor.a -= 1.8f  * Time.deltaTime;
            textComponent.color = newTextColor;
            outLinrComponent.effectColor = new Color
            (
                outLinrComponent.effectColor.r,
                outLinrComponent.effectColor.g,
                outLinrComponent.effectColor.b,
                newTextColor.a
            );

            // Gravity pulls normal numbers down, and x loses 1% per frame.
            movePower.x *= 0.99f;
            movePower.y -= 950 * GameManager.deltaTime;
        }
        else
        {
            newTextColor.a -= 1.3f * Time.deltaTime;
            textComponent.color = newTextColor;
            outLinrComponent.effectColor = new Color
            (
                outLinrComponent.effectColor.r,
                outLinrComponent.effectColor.g,
                outLinrComponent.effectColor.b,
                newTextColor.a
            );

            // Critical numbers slow by 5% per frame instead of falling.
            movePower.y *= 0.95f;
        }

        newPosition += movePower * GameManager.deltaTime;

        transform.localPosition = newPosition;

        if (newTextColor.a <= 0)
        {
            Destroy(gameObject);
        }
    }
}
