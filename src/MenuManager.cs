/*
 * Menu button handlers play an AudioSource found in the scene, if there is one, and hand scene
 * loads and quitting to the LevelLoader found at Awake. One handler loads a scene directly with no
 * fade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    AudioSource audioSource;
    LevelLoader levelLoader;

    [SerializeField] bool textTransition = false;

    private void Awake()
    {
        if (audioSource == null)
        {
            audioSource = FindObjectOfType<AudioSource>();
        }

        if (levelLoader == null)
        {
            levelLoader = FindObjectOfType<LevelLoader>();
        }
    }

    public void LoadScene(string scene)
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }

        // A LevelLoader must exist in the scene for this call and for Quit.
        levelLoader.LoadScene(scene, textTransition);   

    }

    public void LoadSceneNoTransistion(string nameScene)
    {
        SceneManager.LoadScene(nameScene);
    }

    public void Quit()
    {
        levelLoader.Quit(); 
    }    

}
