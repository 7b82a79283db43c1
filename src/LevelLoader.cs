/*
 * Plays a fade animation around scene changes and quitting. Each request fires the Animator's
 * Start trigger, waits the transition time, then loads the scene or quits. Start fires End to
 * finish a fade begun in the previous scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    [SerializeField] private Animator _transistion;
    [SerializeField] private float _timeTransistion = 1;

    [SerializeField, TooltipAttribute("True si doit terminer une animation débutée à la scène précédente")]
    bool EndTransition;

    [SerializeField] private Text _text;
    private void Start()
    {
        if(EndTransition)
        {
          _transistion.SetTrigger("End");
        }
    }

    //fade puis change de scène
    public void LoadScene(string nameScene, bool textIsActive)
    {
        StartCoroutine(LoadSceneC(nameScene, textIsActive));
    }

    IEnumerator LoadSceneC(string scene, bool textIsActive)
    {
        // A false flag zeroes only the text's alpha and keeps its colour, so the text is hidden
        // during this fade.
        if(!textIsActive)
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0);

        _transistion.SetTrigger("Start");

        // Waiting lets the fade play out before the scene is replaced.
        yield return new WaitForSeconds(_timeTransistion);
        SceneManager.LoadScene(scene);
    }

    //fade puis quitte l'application
    public void Quit()
    {
        StartCoroutine(QuitC());
    }

    IEnumerator QuitC()
    {
        _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0);

        _transistion.SetTrigger("Start");

        yield return new WaitForSeconds(_timeTransistion);
        Application.Quit();
        Debug.Log("Application quittee");
    }
}
