/*
 * Holds the profile for the current scene and finds the scene's DataBank. It also switches between
 * a swipe hint panel and a question panel: Awake shows the hint and hides the question, and
 * LoadQuestionCoroutine reverses this two seconds after it is started as a coroutine. The same
 * file declares DialogueData, a dialogue tree node. Each node has lines of text, a resume label
 * used as reply button text, up to four child nodes and an end type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

//------------------Level Manager------------------------>

//Le Level Manager fait le lien entre ce qui est en data et les scripts du jeu
public class LevelManager : MonoBehaviour {
    [SerializeField][Tooltip("Format d'une question")] private GameObject questionPanel;
    [SerializeField][Tooltip("Objet d'indic du swap")] private GameObject switchPanel;
    private DataBank dataBank;
    [SerializeField] private ProfilAsset _profilData;

    public DataBank DataBank { get => dataBank; }
    /// <summary>
    /// The setter lets other scripts replace the current profile; DialogueManager reads Profil in
    /// its Start to choose a dialogue.
    /// </summary>
    public ProfilAsset Profil { get => _profilData; set => _profilData = value; }

    private void Awake()
    {
        if(dataBank == null)
            dataBank = FindObjectOfType<DataBank>();
        
        // Both panels must be assigned in the Inspector, or Awake throws here.
        questionPanel.SetActive(false);
        switchPanel.SetActive(true);
    }

    public IEnumerator LoadQuestionCoroutine()
    {
        yield return new WaitForSeconds(2.0f);
        questionPanel.SetActive(true);
        switchPanel.SetActive(false);
    }

    //Fonction de chargement de scène
    public void LoadScene(string scene) { SceneManager.LoadScene(scene); }
}

//Le CreateAssetMenu permet de pouvoir créer un dialogue directement depuis le menu de la fenêtre Project
[CreateAssetMenu(fileName = "New Dialogue")]
public class DialogueData : ScriptableObject
{
    public enum End { None, Win, Friendzone, Loose }
    [SerializeField] private string resume;
    [SerializeField] private DialogueData dialogue1;
    [SerializeField] private DialogueData dialogue2;
    [SerializeField] private DialogueData dialogue3;
    [SerializeField] private DialogueData dialogue4;
    /// <summary>
    /// The first character of each line marks the speaker; DialogueManager treats 'V' as Vlad and
    /// removes that character before display.
    /// </summary>
    [SerializeField] private List<string> textes;
    /// <summary>
    /// None opens the reply buttons after the last line, while Win, Friendzone or Loose loads the
    /// matching scene instead.
    /// </summary>
    [SerializeField] private DialogueData.End endDialogue;

    public string Resume { get => resume; }
    public DialogueData Dialogue1 { get => dialogue1; }
    public DialogueData Dialogue2 { get => dialogue2; }
    public DialogueData Dialogue3 { get => dialogue3; }
    public DialogueData Dialogue4 { get => dialogue4; }
    public List<string> Textes { get => textes; }
    public DialogueData.End TypeEnd { get => endDialogue; }
}
