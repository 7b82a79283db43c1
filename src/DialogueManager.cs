using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    private AudioSource audioSource;
    private LevelManager levelManager;
    
    [SerializeField] private List<AudioClip> tapTextSound = new List<AudioClip>();
    [SerializeField][Tooltip("Espace entre les bulles")] float spacing;
    [SerializeField][Tooltip("Dimensions du texte")] private int textSize = 40;
    [SerializeField][Tooltip("Boost arbitraire de taille de la bulle")] private int boostBulle = 100;
    [SerializeField][Tooltip("Temps d'affichage entre les bulles de dialogues")] float tempsInterBulle;
    [SerializeField][Tooltip("Zone où les bulles sont instanciées")]private RectTransform tchatZone;
    [SerializeField][Tooltip("Objet contenant les boutons pour repondre")]private GameObject buttons;
    [SerializeField][Tooltip("Bulle de dialogue de tchat")]private GameObject textBulle;
    [SerializeField][Tooltip("Couleur de fond de la bulle de Vlad")]private Color colorVlad;
    [SerializeField][Tooltip("Image de fond de la bulle de Vlad")]private Sprite imageVlad;
    [SerializeField][Tooltip("Couleur de fond de la bulle de la victime")]private Color colorVictime;
    [SerializeField][Tooltip("Image de fond de la bulle de la victime")]private Sprite imageVictime;
    [Header("Texte des boutons")][SerializeField] private Text R1;
    [SerializeField] private Text R2;
    [SerializeField] private Text R3;
    [SerializeField] private Text R4;
    
    TextGenerator textGen = new TextGenerator();

    [Header("")][SerializeField][Tooltip("Dialogue si aucun dialogue n'est trouvé pour le profil")] private DialogueData dialogueDeSecours;
    private DialogueData actualDialogue;
    private int indexDialogue;
    private bool dialogueIsActive;
    
    private void Awake()
    {
        if (levelManager == null)
            levelManager = FindObjectOfType<LevelManager>();
        if (audioSource == null)
            audioSource = FindObjectOfType<AudioSource>();
        // The layout spacing is set from the same value later added to the chat zone height per
        // bubble, so the two stay in step.
        tchatZone.GetComponent<VerticalLayoutGroup>().spacing = spacing;
    }
    
    /// <summary>
    /// Runs after every Awake, so levelManager.Profil must already be set by then. A non-special
    /// profile needs Job, Hobby and Carac set.
    /// </summary>
    private void Start()
    {
        //Le dialogue special se lance prioritairement
        if (levelManager.Profil.SpecialProfil)
        {
            if (levelManager.Profil.SpecialDialogue != null)
                actualDialogue = levelManager.Profil.SpecialDialogue;
            else
                actualDialogue = dialogueDeSecours;
        }
        else
        {
            List<DialogueData> dialogueList = new List<DialogueData>();
            dialogueList.AddRange(levelManager.Profil.Job.DialogueList);
            dialogueList.AddRange(levelManager.Profil.Hobby.DialogueList);
            dialogueList.AddRange(levelManager.Profil.Carac.DialogueList);
            // Dialogues from job, hobby and carac are pooled, so a trait with more dialogues is
            // picked more often; an empty pool falls back to dialogueDeSecours.
            if (dialogueList.Count != 0)
                actualDialogue = dialogueList[UnityEngine.Random.Range(0, dialogueList.Count)];
            else
                actualDialogue = dialogueDeSecours;
        }
        // Buttons are hidden while bubbles play out; DisplayDialogue shows them again after the
        // last line of a None dialogue.
        buttons.SetActive(false);
        DisplayDialogue();
    }

    //Fonction de génération de bulles de dialogues, lancée soit par le start soit par les boutons en fonction
    //de la réponse donnée par le user
    public void DisplayDialogue()
    {
        GameObject bulle = Instantiate(textBulle,tchatZone); //Je construit une bulle de dialogue dans l'emplacement
        // The bubble prefab must have a child named "BlocText", and its first Image and Text in
        // children are the ones styled here.
        var blocRect = bulle.transform.Find("BlocText").GetComponent<RectTransform>(); //Je récupère de nouveau en dur les rectTransform
        var bloc = bulle.GetComponentInChildren<Image>(); //Je récupère de nouveau en dur les images
        var blockText = bulle.GetComponentInChildren<Text>();  //Je récupère en dur la base du text

        blockText.fontSize = textSize; //gestion taille texte

        //Gestion du tour de qui parle
        if (actualDialogue.Textes[indexDialogue][0] == 'V')
        {   
            // gestion de l'emplacement pour Vlad
            bloc.sprite = imageVlad;
            bloc.color = colorVlad;
            // The two sides use mirrored pivots (0.25 vs 0.75) and mirrored anchors, which puts
            // Vlad's bubble on the right and the victim's on the left.
            bloc.rectTransform.pivot = new Vector2(0.25f,0.5f);
            bloc.rectTransform.sizeDelta = new Vector2(bloc.rectTransform.sizeDelta.x + boostBulle, bloc.rectTransform.sizeDelta.y); //ajustage de la bulle
            blockText.alignment = TextAnchor.MiddleRight;
            blocRect.pivot = blocRect.anchorMax = blocRect.anchorMin = new Vector2(1f, 0.5f);
        }
        else
        {   
            // gestion de l'emplacement pour la victime
            bloc.sprite = imageVictime;
            bloc.color = colorVictime;
            bloc.rectTransform.pivot = new Vector2(0.75f,0.5f);
            bloc.rectTransform.sizeDelta = new Vector2(bloc.rectTransform.sizeDelta.x + boostBulle, bloc.rectTransform.sizeDelta.y); //ajustage de la bulle
            blockText.alignment = TextAnchor.MiddleLeft;
            blocRect.pivot = blocRect.anchorMax = blocRect.anchorMin = new Vector2(0f, 0.5f);
        }
        
        blockText.text = CutFirstLetter(actualDialogue.Textes[indexDialogue]); //On affiche le contenu de la liste des textes en respectant la taille du rect du tchat
        // Sizing the text against the whole chat zone gives its natural size; the width is then
        // capped at the zone width.
        var generationSettings = blockText.GetGenerationSettings(tchatZone.rect.size);  //on applique comme un calque pour ajuster le texte
        var preferredHeight = textGen.GetPreferredHeight(CutFirstLetter(actualDialogue.Textes[indexDialogue]), generationSettings); //on recupère la taille total du texte en hauteur
        var preferredWidth = textGen.GetPreferredWidth(CutFirstLetter(actualDialogue.Textes[indexDialogue]), generationSettings); //on recupère la taille total du texte en largeur
        blocRect.sizeDelta = new Vector2(Mathf.Min(preferredWidth, tchatZone.rect.width), preferredHeight); //on applique avec un min de sécurité pour la largeur max du calque
        blocRect.anchoredPosition = Vector2.zero; //on l'ajuste au centre avec un décalage de 0
        
        // The content rect grows by each bubble's height plus spacing, so the scrollable area
        // keeps up with the bubbles.
        tchatZone.sizeDelta = new Vector2(tchatZone.sizeDelta.x, tchatZone.sizeDelta.y + 
            bulle.GetComponent<RectTransform>().sizeDelta.y + spacing); //j'ajoute le spacing comme taille au rect du tchat
        
        //Gestion de la boucle
        indexDialogue++;
        // Each bubble schedules the next one after tempsInterBulle and plays a tap sound.
        // dialogueIsActive blocks the buttons until the last bubble.
        if (indexDialogue < actualDialogue.Textes.Count)
        {
            dialogueIsActive = true;
            Invoke(nameof(DisplayDialogue), tempsInterBulle);
            LoadSoundTap();
        }
        else
        {
            // An end dialogue shows no buttons; the scene change waits 3 seconds so the last
            // bubble can be read.
            if (actualDialogue.TypeEnd != DialogueData.End.None)
                Invoke(nameof(LoadGoodScene), 3.0f);
            else
            {
                dialogueIsActive = false;
                // The index is reset now so that the next dialogue chosen by Button starts at its
                // first line.
                indexDialogue = 0;
                buttons.SetActive(true);
                R1.text = actualDialogue.Dialogue1.Resume; //On set le texte du bouton #1
                R2.text = actualDialogue.Dialogue2.Resume; //On set le texte du bouton #2
                R3.text = actualDialogue.Dialogue3.Resume; //On set le texte du bouton #3
                R4.text = actualDialogue.Dialogue4.Resume; //On set le texte du bouton #4
            }
        }
    }

    /// <summary>
    /// The reply is found by comparing the button text with each Resume, so two replies with the
    /// same Resume always resolve to the first one.
    /// </summary>
    public void Button(Text text)
    {
        if (!dialogueIsActive) { 
            if (text.text == actualDialogue.Dialogue1.Resume)
            {
                actualDialogue = actualDialogue.Dialogue1;
                buttons.SetActive(false);
                DisplayDialogue();
            }
            else if (text.text == actualDialogue.Dialogue2.Resume)
            {
                actualDialogue = actualDialogue.Dialogue2;
                buttons.SetActive(false);
                DisplayDialogue();
            }
            else if (text.text == actualDialogue.Dialogue3.Resume)
            {
                actualDialogue = actualDialogue.Dialogue3;
                buttons.SetActive(false);
                DisplayDialogue();
            }
            else if (text.text == actualDialogue.Dialogue4.Resume)
            {
                actualDialogue = actualDialogue.Dialogue4;
                buttons.SetActive(false);
                DisplayDialogue();
            }
            else
                Debug.Log("Bouton non fonctionnel : texte non reconnu");
        }
    }
    
    #region Sons

    public void LoadSoundTap()
    {
        // tapTextSound must hold at least one clip, or the index throws.
        audioSource.PlayOneShot(tapTextSound[UnityEngine.Random.Range(0,tapTextSound.Count)]);
    }

    #endregion
    #region Fonctions auxiliaires
    
    /// <summary>
    /// Drops the speaker letter; "VHello" gives "Hello", and a one-letter or empty string gives "".
    /// </summary>
    string CutFirstLetter(string text)
    {
        string finaltexte = "";
        for (int i = 1; i < text.Length; i++)
        {
            finaltexte += text[i];
        }
        return finaltexte;
    }
    
    //Chargement de la bonne scene.
    private void LoadGoodScene()
    {
        switch (actualDialogue.TypeEnd)
        {
            case (DialogueData.End.Win):
                levelManager.LoadScene("Win");
                break;
            case (DialogueData.End.Friendzone):
                levelManager.LoadScene("MiddleEnd");
                break;
            case (DialogueData.End.Loose):
                levelManager.LoadScene("Loose");
                break;
            // A None ending never reaches here through DisplayDialogue, so this branch is only a
            // fallback to the main menu.
            default:
                levelManager.LoadScene("MainMenu");
                break;
        }
    }
    #endregion
}
