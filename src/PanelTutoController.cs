/*
 * Animates a tutorial panel's RectMask2D softness. On enable it eases from 2500 to 0 in steps of
 * 10 every 0.01 s, and Button reverses this back to 2500, then destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTutoController : MonoBehaviour
{
    RectMask2D mask;
    Vector2Int vector;
    int softness = 3000;

    private void Awake()
    {
        vector.x = vector.y = softness;
        mask = GetComponent<RectMask2D>();
    }

    private void OnEnable()
    {
        mask.softness = vector;
        softness = 2500;
        Smoothing();
    }


    void Smoothing()
    {
        softness -= 10;

        vector.x = vector.y = softness;
        mask.softness = vector;

        if (softness > 0)
            Invoke("Smoothing", 0.01f);
    }

    public void Button()
    {
        // Stops the ease-in so the two Invoke loops do not fight.
        CancelInvoke("Smoothing");
        softness += 10;

        vector.x = vector.y = softness;
        mask.softness = vector;

        if (softness < 2500)
        {
            Invoke("Button", 0.01f);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }


}
