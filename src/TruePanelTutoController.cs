/*
 * Component whose Awake and Button methods are both empty.
 */
using UnityEngine;

public class TruePanelTutoController : MonoBehaviour
{
    private void Awake()
    {
    }

    public void Button()
    {
    }
}
