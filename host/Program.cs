// Le demarrage : fait la part d'Unity. Il lance les methodes [RuntimeInitializeOnLoadMethod], charge
// MainMenu, puis lit une commande par ligne (click NOM, key CONTROLE, wait SECONDES) et affiche
// l'ecran apres chacune.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Main calls Demarrer, prints the first screen, then reads commands until input ends or the game
/// quits, echoing each one and printing either the new screen or the error. Demarrer invokes every
/// static method marked RuntimeInitializeOnLoadMethod in the assembly that holds LevelManager, then
/// hands Scenes.Construire to Engine.Start to build MainMenu. Commande advances the engine by
/// frames. Ecran reads Engine.Output and empties it, so each sound, trigger or log appears on
/// exactly one screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Demarrer();
        Console.Write(Ecran());
        string ligne;
        while (!Engine.HasQuit && (ligne = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + ligne);
            var erreur = Commande(ligne);
            // After an error no screen is printed and Engine.Output is not emptied, so any pending
            // events show up with the next successful command.
            Console.Write(erreur == null ? Ecran() : erreur + "\n");
        }
    }

    public static void Demarrer()
    {
        // Both public and non-public static methods are found; Invoke passes no arguments, so a
        // marked method that takes parameters throws here.
        var methodes = typeof(LevelManager).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)));
        foreach (var methode in methodes)
            methode.Invoke(null, null);
        Engine.Start(Scenes.Construire, "MainMenu");
    }

    /// <summary>
    /// Joue une commande ; rend null, ou ce qui ne va pas.
    /// </summary>
    public static string Commande(string ligne)
    {
        // Only the first space splits, so "click Mon bouton" gives the argument "Mon bouton". An
        // empty line gives the word "" and falls through to the unknown-command error.
        var mots = ligne.Trim().Split(' ', 2);
        var argument = mots.Length > 1 ? mots[1].Trim() : "";
        switch (mots[0])
        {
            case "click":
                // Only active objects of the loaded scene are searched; if several buttons share
                // the name, the first in hierarchy order wins.
                var bouton = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == argument);
                if (bouton == null)
                    return "Aucun bouton actif : " + argument;
                bouton.onClick();
                // One frame runs so that a scene change requested by the click, pending destroys
                // and the Start pass all take effect before the screen is printed.
                Engine.Frame();
                return null;
            case "key":
                InputSystem.Press("<Keyboard>/" + argument);
                Engine.Frame();
                return null;
            case "wait":
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var secondes))
                    return "Duree illisible : " + argument;
                // A frame is 0.01 s, so "wait 1.5" runs 150 frames and "wait 0.004" rounds to 0
                // and runs none. The loop stops early once the game has quit.
                for (int i = 0; i < Math.Round(secondes * 100) && !Engine.HasQuit; i++)
                    Engine.Frame();
                return null;
        }
        return "Commande inconnue : " + ligne;
    }

    /// <summary>
    /// La scene, les textes visibles, les images, les masques et les zones de tchat, puis ce qui a
    /// ete entendu, anime ou journalise depuis la derniere fois.
    /// </summary>
    public static string Ecran()
    {
        var ecran = new StringBuilder("== " + Engine.Scene + "\n");
        // Texts whose colour alpha is 0 are left out.
        foreach (var texte in Object.FindObjectsOfType<Text>().Where(t => t.color.a > 0))
        {
            ecran.Append(texte.gameObject.name + ": \"" + texte.text + "\"");
            // The alignment and size are printed only when they differ from UpperLeft and zero, so
            // a line without them means those defaults.
            if (texte.alignment != TextAnchor.UpperLeft)
                ecran.Append(" " + texte.alignment);
            if (texte.rectTransform.sizeDelta != Vector2.zero)
                ecran.Append(" " + Taille(texte.rectTransform));
            ecran.Append("\n");
        }
        foreach (var image in Object.FindObjectsOfType<Image>().Where(i => i.sprite != null))
            ecran.Append("image " + image.gameObject.name + ": " + image.sprite.name + "\n");
        foreach (var masque in Object.FindObjectsOfType<RectMask2D>())
            ecran.Append("masque " + masque.gameObject.name + ": " + masque.softness.x + "\n");
        foreach (var zone in Object.FindObjectsOfType<VerticalLayoutGroup>())
            ecran.Append("zone " + zone.gameObject.name + ": " + Taille((RectTransform)zone.transform) + "\n");
        foreach (var evenement in Engine.Output)
            ecran.Append("  " + evenement + "\n");
        Engine.Output.Clear();
        return ecran.ToString();
    }

    static string Taille(RectTransform rect)
    {
        // The invariant culture always prints decimals with a dot, for example "600x60".
        return rect.sizeDelta.x.ToString(CultureInfo.InvariantCulture) + "x" + rect.sizeDelta.y.ToString(CultureInfo.InvariantCulture);
    }
}
