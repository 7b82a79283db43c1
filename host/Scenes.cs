// Les scenes du jeu, construites en code comme un fichier de scene Unity les tient : les champs
// serialises des scripts sont regles par leur nom, comme le fait le chargeur d'Unity. Le contenu est
// un petit echantillon ; images et sons sont des reperes vides nommes.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Construire is the callback that Engine.Start and each scene load call to create a named scene's
/// objects. Engine.Load sets Engine.loading around this call and activates the roots afterwards, so
/// every field set here is in place before any Awake runs. The end scenes reuse Menu and add two
/// buttons. Jeu wires the level manager, the profile panel, the dialogue panel and the tutorial
/// panel, and Banque fills the data bank. Regle writes serialized fields by reflection, and Fiche
/// and Bulle are removed from the scene through Engine.Prefab so they serve only as templates to
/// copy.
/// </summary>
public static class Scenes
{
    public static void Construire(string scene)
    {
        switch (scene)
        {
            case "MainMenu":
                Menu(false, "Titre", "Rendez-vous au clair de lune");
                break;
            case "Game":
                Jeu();
                break;
            case "Win":
                Fin("Victoire : un rendez-vous sous la lune !");
                break;
            case "MiddleEnd":
                Fin("Friendzone : restons amis...");
                break;
            case "Loose":
                Fin("Defaite : la victime s'est enfuie.");
                break;
            default:
                // A misspelled name passed to SceneManager.LoadScene makes this throw at the end
                // of the next frame, inside Engine.Frame.
                throw new ArgumentException("Scene inconnue : " + scene);
        }
    }

    static void Chargeur(bool finTransition)
    {
        // "Fondu" is a separate root, so the loader reaches its Animator only through the
        // _transistion field. The field names must match the script's fields exactly, or Regle
        // fails.
        Regle(Objet("LevelLoader").AddComponent<LevelLoader>(), "_transistion", Objet("Fondu").AddComponent<Animator>(),
            "EndTransition", finTransition, "_text", Texte("Chargement", null, "Chargement..."));
    }

    static MenuManager Menu(bool finTransition, string nom, string texte)
    {
        Chargeur(finTransition);
        Objet("Son").AddComponent<AudioSource>().clip = new AudioClip { name = "clic" };
        Texte(nom, null, texte);
        var menu = Objet("MenuManager").AddComponent<MenuManager>();
        // The lambdas capture this scene's menu. Quit is bound as a method group to the same
        // instance.
        Bouton("Play", null, () => menu.LoadScene("Game"));
        Bouton("Quit", null, menu.Quit);
        return menu;
    }

    static void Fin(string message)
    {
        // An end scene gets Play and Quit from Menu, plus Replay and Menu, and passes true to
        // EndTransition where MainMenu passes false.
        var menu = Menu(true, "Message", message);
        Bouton("Replay", null, () => menu.LoadScene("Game"));
        // Only this button uses LoadSceneNoTransistion; Play and Replay go through LoadScene.
        Bouton("Menu", null, () => menu.LoadSceneNoTransistion("MainMenu"));
    }

    static void Jeu()
    {
        var niveau = Objet("LevelManager");
        niveau.AddComponent<AudioSource>();
        // Banque fills the DataBank's fields here and gives back through secours the dialogue that
        // is later passed to DialogueManager.
        Banque(niveau.AddComponent<DataBank>(), out var secours);
        var canvas = Objet("Canvas").transform;
        var swap = Objet("SwapPanel", canvas);
        var question = Objet("QuestionPanel", canvas);
        Regle(niveau.AddComponent<LevelManager>(), "questionPanel", question, "switchPanel", swap);

        // Le premier enfant est le fond : chaque fiche se place juste apres lui.
        Objet("Fond", swap.transform);
        Regle(swap.AddComponent<SwitchProfil>(), "swapSong", new AudioClip { name = "swap" }, "profil", Fiche());
        // The three buttons call methods of this one ProfilButtonController, which sits on
        // SwapPanel next to SwitchProfil.
        var boutons = swap.AddComponent<ProfilButtonController>();
        Bouton("Favori", swap.transform, boutons.FavoriButton);
        Bouton("Date", swap.transform, boutons.DateButton);
        Bouton("GetFavori", swap.transform, boutons.GetFavoriButton);

        var zone = Objet("TchatZone", question.transform);
        zone.AddComponent<VerticalLayoutGroup>();
        ((RectTransform)zone.transform).sizeDelta = new Vector2(600, 0);
        var reponses = Objet("Reponses", question.transform);
        var dialogues = Regle(question.AddComponent<DialogueManager>(), "spacing", 10f, "tempsInterBulle", 1f,
            "tchatZone", zone.transform, "buttons", reponses, "textBulle", Bulle(), "dialogueDeSecours", secours,
            "tapTextSound", new[] { new AudioClip { name = "tap1" }, new AudioClip { name = "tap2" } }.ToList(),
            "imageVlad", new Sprite { name = "bulleVlad" }, "imageVictime", new Sprite { name = "bulleVictime" });
        // texte is declared inside the loop body, so each button's lambda captures its own Text.
        // Clicking R3 calls dialogues.Button with the R3 text, and the same Text is stored in the
        // R3 field.
        for (int i = 1; i <= 4; i++)
        {
            var texte = Texte("R" + i, reponses.transform, "");
            texte.gameObject.AddComponent<Button>().onClick = () => dialogues.Button(texte);
            Regle(dialogues, "R" + i, texte);
        }

        var tuto = Objet("PanelTuto", canvas);
        // The RectMask2D makes this panel appear on the screen as "masque PanelTuto".
        tuto.AddComponent<RectMask2D>();
        var panneau = tuto.AddComponent<PanelTutoController>();
        Texte("Consigne", tuto.transform, "Gauche : suivant. Droite : favori. Bas : reprendre le favori. Haut : rendez-vous.");
        Bouton("TutoOk", tuto.transform, panneau.Button);

        // The loader is built last, so its root comes after the game's roots in activation order
        // and in FindObjectsOfType results.
        Chargeur(true);
    }

    /// <summary>
    /// La fiche de profil : un Animator, cinq textes (nom, sang, metier, hobby, caracteristique)
    /// et la photo.
    /// </summary>
    static GameObject Fiche()
    {
        var fiche = Objet("Fiche");
        fiche.AddComponent<Animator>();
        foreach (var nom in new[] { "Nom", "Sang", "Metier", "Hobby", "Caracteristique" })
            Texte(nom, fiche.transform, "");
        Objet("Photo", fiche.transform).AddComponent<Image>();
        // Engine.Prefab takes the root out of the scene, so this template never wakes and is never
        // found. Only copies made with Instantiate take part in the game.
        return Engine.Prefab(fiche);
    }

    static GameObject Bulle()
    {
        var bulle = Objet("Bulle");
        ((RectTransform)bulle.transform).sizeDelta = new Vector2(600, 60);
        var bloc = Objet("BlocText", bulle.transform);
        bloc.AddComponent<Image>();
        bloc.AddComponent<Text>();
        return Engine.Prefab(bulle);
    }

    /// <summary>
    /// Les metiers, hobbies et caracteristiques (l'un de chaque sans dialogue), les photos, les
    /// dialogues et deux profils speciaux, l'un avec son dialogue, l'autre sans.
    /// </summary>
    static void Banque(DataBank banque, out DialogueData secours)
    {
        // The four ending dialogues have no replies. suite offers victoire, ami, perdu and fuite.
        // The four openers (rencontre, curiosite, special, secours) each offer victoire, ami,
        // perdu and suite. Only the dialogues offered as replies have a non-empty resume.
        var victoire = Dialogue("Proposer un verre", DialogueData.End.Win, new[] { "VUn verre de... jus de tomate ?", "AAvec plaisir !" });
        var ami = Dialogue("Parler de la meteo", DialogueData.End.Friendzone, new[] { "VBelle nuit, non ?", "ATu es un bon copain." });
        var perdu = Dialogue("Montrer les crocs", DialogueData.End.Loose, new[] { "VRegarde mes jolies dents !", "AAu secours !" });
        var fuite = Dialogue("Filer avant l'aube", DialogueData.End.Loose, new[] { "VLe soleil se leve, je file.", "AQuel goujat !" });
        var suite = Dialogue("Poser une question", DialogueData.End.None, new[] { "VQue fais-tu de tes nuits ?", "AJe travaille tard." }, victoire, ami, perdu, fuite);
        var rencontre = Dialogue("", DialogueData.End.None, new[] { "ASalut ! Tu viens souvent ici ?", "VSeulement les soirs de pleine lune.", "ATu as l'air pale..." }, victoire, ami, perdu, suite);
        var curiosite = Dialogue("", DialogueData.End.None, new[] { "AQu'y a-t-il sous ta cape ?", "VUn vieux coeur froid." }, victoire, ami, perdu, suite);
        var special = Dialogue("", DialogueData.End.None, new[] { "CEnfin un vrai vampire !", "VEnchante, comtesse." }, victoire, ami, perdu, suite);
        secours = Dialogue("", DialogueData.End.None, new[] { "AEuh... bonsoir ?", "VBonsoir, belle nuit." }, victoire, ami, perdu, suite);

        // In each list the first trait has one dialogue and the second has an empty list, because
        // its params array is empty.
        var metiers = new[] { Trait("Boulangere", "Boulanger", rencontre), Trait("Infirmiere", "Infirmier") };
        var hobbies = new[] { Trait("Danseuse", "Danseur", rencontre), Trait("Lectrice", "Lecteur") };
        var caracs = new[] { Trait("Curieuse", "Curieux", curiosite), Trait("Jalouse", "Jaloux") };
        // Carmilla uses the first trait of each list and a special dialogue, and leaves _gender at
        // its default. Renfield sets _gender to true, uses the second traits and leaves
        // _specialDialogue at its default.
        var carmilla = Regle(ScriptableObject.CreateInstance<ProfilAsset>(), "_specialProfil", true, "_name", "Carmilla",
            "_job", metiers[0], "_hobby", hobbies[0], "_carac", caracs[0], "_groupeSanguin", DataBank.GroupeSanguin.AB,
            "_photo", new Sprite { name = "carmilla" }, "_specialDialogue", special);
        var renfield = Regle(ScriptableObject.CreateInstance<ProfilAsset>(), "_specialProfil", true, "_name", "Renfield",
            "_gender", true, "_job", metiers[1], "_hobby", hobbies[1], "_carac", caracs[1], "_groupeSanguin", DataBank.GroupeSanguin.O,
            "_photo", new Sprite { name = "renfield" });
        Regle(banque, "profilList", new[] { carmilla, renfield }.ToList(), "jobList", metiers.ToList(),
            "hobbyList", hobbies.ToList(), "caracList", caracs.ToList(),
            "photoListF", new[] { new Sprite { name = "femme1" }, new Sprite { name = "femme2" } }.ToList(),
            "photoListH", new[] { new Sprite { name = "homme1" }, new Sprite { name = "homme2" } }.ToList());
    }

    static DialogueData Dialogue(string resume, DialogueData.End fin, string[] textes, params DialogueData[] reponses)
    {
        var dialogue = Regle(ScriptableObject.CreateInstance<DialogueData>(), "resume", resume, "textes", textes.ToList(), "endDialogue", fin);
        // Replies fill dialogue1, dialogue2 and so on in order. A fifth reply would need a
        // dialogue5 field, or Regle fails.
        for (int i = 0; i < reponses.Length; i++)
            Regle(dialogue, "dialogue" + (i + 1), reponses[i]);
        return dialogue;
    }

    static CaracteristiqueAsset Trait(string feminin, string masculin, params DialogueData[] dialogues)
    {
        return Regle(ScriptableObject.CreateInstance<CaracteristiqueAsset>(), "_nameF", feminin, "_nameH", masculin, "_dialogueList", dialogues.ToList());
    }

    static GameObject Objet(string nom, Transform parent = null)
    {
        var objet = new GameObject(nom);
        // Without a parent the object stays in Engine.roots, where its constructor put it.
        // SetParent takes it out of that list.
        if (parent != null)
            objet.transform.SetParent(parent);
        return objet;
    }

    static Text Texte(string nom, Transform parent, string texte)
    {
        var composant = Objet(nom, parent).AddComponent<Text>();
        composant.text = texte;
        return composant;
    }

    static void Bouton(string nom, Transform parent, Action clic)
    {
        // This assigns onClick, replacing any earlier handler instead of adding to it.
        Objet(nom, parent).AddComponent<Button>().onClick = clic;
    }

    /// <summary>
    /// Regle des champs serialises par leur nom : nom, valeur, nom, valeur...
    /// </summary>
    static T Regle<T>(T cible, params object[] champs)
    {
        // Arguments come in name and value pairs. An odd count makes champs[i + 1] throw, an
        // unknown name makes GetField return null so SetValue throws, and a value of the wrong
        // type makes SetValue throw. GetField looks only at the runtime type, so private fields
        // declared in a base class are not found.
        for (int i = 0; i < champs.Length; i += 2)
            cible.GetType().GetField((string)champs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(cible, champs[i + 1]);
        return cible;
    }
}
