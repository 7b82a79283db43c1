/*
 * UI button handlers that forward to the SwitchProfil found at Awake. They give buttons the same
 * save, date and recall actions as the swipes.
 */
using UnityEngine;

public class ProfilButtonController : MonoBehaviour
{
    private SwitchProfil switchProfil;

    private void Awake()
    {
        if(switchProfil == null)
        {
            switchProfil = FindObjectOfType<SwitchProfil>();
        }
    }

    public void FavoriButton()
    {
        switchProfil.SwipeSave();
    }

    public void DateButton()
    {
        switchProfil.SwipeDate();
    }

    public void GetFavoriButton()
    {
        switchProfil.SwipeGetSavedProfil();
    }
}
