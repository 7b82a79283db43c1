/*
 * Runs the profile-browsing screen. Each sheet is a copy of the profil template under this object
 * and shows the LevelManager's current profile. A left swipe shows a new sheet, right stores the
 * current profile in a single save slot, down brings that profile back onto the current sheet, and
 * up starts the date. The switchProfil flag gates every action and is cleared by the date, so the
 * screen stops reacting once a date begins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using InputSamples.Gestures;
using UnityEngine.SceneManagement;

public class SwitchProfil : MonoBehaviour
{
    AudioSource audioSource;
    [SerializeField] AudioClip swapSong;
    /// <summary>
    /// Cleared by SwipeDate; nothing in this class sets it back to true.
    /// </summary>
    private bool switchProfil = true;
    LevelManager levelManager;
    [SerializeField,TooltipAttribute("Format d'une fiche de profil")] GameObject profil;
    /// <summary>
    /// Drawn as Random.Range(1, p+1), which returns 1 to p and matches p once in p draws, so 10
    /// gives a 10% chance.
    /// </summary>
    [SerializeField, TooltipAttribute("Chance sur X qu'un profil special soit choisi")] int specialProfilProba = 10;

    private GameObject _actualSheet;
    private ProfilAsset _savedProfilAsset;

    GameInput _inputsInstance;

    /// <summary>
    /// Active current sheet
    /// </summary>
    #region droite, gauche, haut, bas

    private void Awake()
    {
        _inputsInstance = new GameInput();

        if (levelManager == null)
        {
            levelManager = FindObjectOfType<LevelManager>();
        }
        if (audioSource == null)
        {
            audioSource = FindObjectOfType<AudioSource>();
        }
    }

    private void OnEnable()
    {
        _inputsInstance.Player.Enable();
        _inputsInstance.Player.SwipeLeft.performed += SwipeNextProfil;
        _inputsInstance.Player.SwipeRight.performed += SwipeSave;
        _inputsInstance.Player.SwipeUp.performed += SwipeDate;
        _inputsInstance.Player.SwipeDown.performed += SwipeGetSavedProfil;
    }

    /// <summary>
    /// Handlers are removed before the map is disabled, mirroring OnEnable, so a later re-enable
    /// does not subscribe them twice.
    /// </summary>
    private void OnDisable()
    {
        _inputsInstance.Player.SwipeLeft.performed -= SwipeNextProfil;
        _inputsInstance.Player.SwipeRight.performed -= SwipeSave;
        _inputsInstance.Player.SwipeUp.performed -= SwipeDate;
        _inputsInstance.Player.SwipeDown.performed -= SwipeGetSavedProfil;
        _inputsInstance.Player.Disable();
    }

    // Start is called before the first frame update
    void Start()
    {
        levelManager.Profil = levelManager.DataBank.CreateProfil();
        CreateSheet();
    }

    void SwipeNextProfil(InputAction.CallbackContext context)
    {
        if (switchProfil == true)
        {
            audioSource.PlayOneShot(swapSong);
            // The SwipeRight trigger plays on the left swipe. Destroying after 2 seconds lets the
            // outgoing animation finish while the new sheet is already created.
            _actualSheet.GetComponent<Animator>().SetTrigger("SwipeRight");
            Destroy(_actualSheet, 2);

            CreateSheet();
        }

    }
    public void SwipeNextProfil()
    {
        if (switchProfil == true)
        {
            audioSource.PlayOneShot(swapSong);
            _actualSheet.GetComponent<Animator>().SetTrigger("SwipeRight");
            Destroy(_actualSheet, 2);

            CreateSheet();
        }
    }

    void SwipeSave(InputAction.CallbackContext context)
    {
        if (switchProfil == true)
        {
            // Stores a reference, not a copy, and saving again overwrites the single slot.
            _savedProfilAsset = levelManager.Profil;
        }
    }
    public void SwipeSave()
    {
        if (switchProfil == true)
        {
            _savedProfilAsset = levelManager.Profil;
        }
    }

    void SwipeGetSavedProfil(InputAction.CallbackContext context)
    {
        if (switchProfil == true && _savedProfilAsset != null)
        {
            levelManager.Profil = _savedProfilAsset;
            // Redraws the existing sheet in place instead of creating a new one.
            UpdateDisplayProfil(_actualSheet);
        }
    }
    public void SwipeGetSavedProfil()
    {
        if (switchProfil == true && _savedProfilAsset != null)
        {
            levelManager.Profil = _savedProfilAsset;
            UpdateDisplayProfil(_actualSheet);
        }
    }


    void SwipeDate(InputAction.CallbackContext context)
    {
        if (switchProfil == true)
        {
            _actualSheet.GetComponent<Animator>().SetTrigger("SwipeLeft");
            Destroy(_actualSheet, 2);

            // The coroutine runs on this component, so it stops if this object is disabled or
            // destroyed.
            StartCoroutine(levelManager.LoadQuestionCoroutine());

            switchProfil = false;
        }
    }
    public void SwipeDate()
    {
        if (switchProfil == true)
        {
            _actualSheet.GetComponent<Animator>().SetTrigger("SwipeLeft");
            Destroy(_actualSheet, 2);

            StartCoroutine(levelManager.LoadQuestionCoroutine());

            switchProfil = false;
        }
    }
    #endregion


    /// <summary>
    /// Create sheet
    /// </summary>
    #region profil info and initialisation

    void CreateSheet()
    {
        GameObject tempSheet = Instantiate(profil, transform);
        // Index 1 puts the new sheet behind the previous one, which shifts to index 2 and is drawn
        // on top while it animates out.
        tempSheet.transform.SetSiblingIndex(1);

        _actualSheet = tempSheet;

        if (Random.Range(1, specialProfilProba+1) == specialProfilProba)
        {
            // Special profiles come from the bank's ProfilList, which must be non-empty here;
            // otherwise a fresh profile is generated.
            levelManager.Profil = levelManager.DataBank.ProfilList[Random.Range(0, levelManager.DataBank.ProfilList.Count)];
        }
        else
        {
            levelManager.Profil = levelManager.DataBank.CreateProfil();
        }

        UpdateDisplayProfil(tempSheet);
    }


    void UpdateDisplayProfil(GameObject sheet)
    {
        // Text components come in hierarchy order: 0 name, 1 blood group, 2 job, 3 hobby, 4
        // characteristic. The sheet therefore needs at least five.
        Text[] t = sheet.GetComponentsInChildren<Text>();

        t[0].text = levelManager.Profil.Name;    //NOM
        t[1].text = levelManager.Profil.Sang.ToString(); //SANG

        // D accord avec genre de personnage

        if (levelManager.Profil.Gender)
        {
            // Job, Hobby and Carac must all be set, since each is read for its gendered wording.
            t[2].text = levelManager.Profil.Job.NameH;    //METIER
        }
        else
        {
            t[2].text = levelManager.Profil.Job.NameF;    //METIER
        }
    
        
        if (levelManager.Profil.Gender)
        {
            t[3].text = levelManager.Profil.Hobby.NameH;  //PASSE TEMPS
        }
        else
        {
            t[3].text = levelManager.Profil.Hobby.NameF;  //PASSE TEMPS
        }
        
        if(levelManager.Profil.Gender)
        {
            t[4].text = levelManager.Profil.Carac.NameH;  //CARACTERITIQUE
        }
        else
        {
            t[4].text = levelManager.Profil.Carac.NameF;  //CARACTERITIQUE
        }

        // Needs a child named Photo that carries an Image component.
        sheet.transform.Find("Photo").gameObject.GetComponent<Image>().sprite = levelManager.Profil.Photo; //PHOTO
    }

    #endregion
}
