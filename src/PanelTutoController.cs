using UnityEngine;
using UnityEngine.UI;

public class PanelTutoController : MonoBehaviour
{
    RectMask2D mask;
    Vector2Int vector;
    /// <summary>
    /// Softness starts at 3000. OnEnable restarts the fade from 2500.
    /// </summary>
    int i = 3000;

    private void Awake()
    {
        vector.x = vector.y = i;
        mask = GetComponent<RectMask2D>();
    }

    private void OnEnable()
    {
        mask.softness = vector;
        i = 2500;
        // Steps of 10 every 0.01 s take 250 steps from 2500 to 0, at least 2.5 s. Button runs it
        // back up and destroys the panel at 2500.
        Smoothing();
    }


    void Smoothing()
    {
        i -= 10;

        vector.x = vector.y = i;
        mask.softness = vector;

        if (i > 0)
            Invoke("Smoothing", 0.01f);
    }

    public void Button()
    {
        CancelInvoke("Smoothing");
        i += 10;

        vector.x = vector.y = i;
        mask.softness = vector;

        if (i < 2500)
        {
            Invoke("Button", 0.01f);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }


}
