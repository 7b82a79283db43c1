// Une partie par ce que fait le jeu, jouee par le demarrage comme un joueur : commandes, puis
// l'ecran, les objets actifs et la scene.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using InputSamples.Drawing;
using InputSamples.Gestures;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives the same static game through Program and Engine, so the assembly attribute
/// above keeps the tests from running in parallel.
/// </summary>
public class Parties
{
    /// <summary>
    /// Demarre le jeu avec un hasard fixe, joue les commandes et rend les ecrans affiches.
    /// </summary>
    public static string Jouer(params string[] commandes)
    {
        // Seeding before Demarrer makes every draw from startup on repeat, so each restart yields
        // the same profiles.
        Random.InitState(7);
        Program.Demarrer();
        return Suite(commandes);
    }

    /// <summary>
    /// Continues the running game; the result joins the screens printed after each command, in
    /// order.
    /// </summary>
    public static string Suite(params string[] commandes)
    {
        var sortie = new StringBuilder();
        foreach (var commande in commandes)
        {
            // A non-null result fails the test; Regles calls Commande directly where it expects
            // one.
            Assert.Null(Program.Commande(commande));
            sortie.Append(Program.Ecran());
        }
        return sortie.ToString();
    }

    /// <summary>
    /// Looked up on each use, so after a restart it gives the current LevelManager.
    /// </summary>
    public static LevelManager Niveau => Object.FindObjectOfType<LevelManager>();

    /// <summary>
    /// Texts of every Text on a GameObject with that name; the length tells how many cards or
    /// bubbles are shown, and it is zero when none is.
    /// </summary>
    public static string[] Textes(string nom)
    {
        return Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == nom).Select(t => t.text).ToArray();
    }

    [Fact]
    public void LeMenuLanceLeJeuRevientAuMenuEtQuitte()
    {
        // The click starts only the sound and the fade; the scene stays MainMenu until one second
        // has passed.
        var sortie = Jouer("click Play");
        Assert.Contains("son clic\n  animation Fondu Start", sortie);
        Assert.DoesNotContain("Chargement:", sortie);
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Contains("scene Game\n  animation Fondu End", Suite("wait 1"));

        // Reaches the ending scene without playing a game; the short wait lets it settle before
        // Menu is clicked.
        SceneManager.LoadScene("Win");
        Suite("wait 0.01", "click Menu");
        Assert.Equal("MainMenu", Engine.Scene);
        // Quitting is delayed: it has not happened 0.98 s after the click and has by 0.99 s.
        sortie = Suite("click Quit", "wait 0.98");
        Assert.False(Engine.HasQuit);
        sortie += Suite("wait 0.01");
        Assert.True(Engine.HasQuit);
        Assert.Contains("quitte\n  log Application quittee", sortie);
    }

    [Fact]
    public void LaFlecheGaucheMontreUneNouvelleFiche()
    {
        Jouer("click Play", "wait 1");
        Assert.Equal(Niveau.Profil.Name, Textes("Nom").Single());
        var premier = Niveau.Profil;
        var sortie = Suite("key leftArrow");
        Assert.Contains("son swap\n  animation Fiche(Clone) SwipeRight", sortie);
        Assert.NotSame(premier, Niveau.Profil);
        // Both cards are listed, the new one first, until the old one is removed between 1.98 s
        // and 1.99 s.
        Assert.Equal(new[] { Niveau.Profil.Name, premier.Name }, Textes("Nom"));
        Suite("wait 1.98");
        Assert.Equal(2, Textes("Nom").Length);
        Suite("wait 0.01");
        Assert.Equal(Niveau.Profil.Name, Textes("Nom").Single());
    }

    [Fact]
    public void LeFavoriRevientSurLaFicheAffichee()
    {
        // The right arrow stores the shown profile as favourite, and the down arrow brings it back
        // after other swipes.
        Jouer("click Play", "wait 1", "key rightArrow");
        var favori = Niveau.Profil;
        Suite("key leftArrow", "key leftArrow", "wait 2", "key downArrow");
        Assert.Same(favori, Niveau.Profil);
        Assert.Equal(favori.Name, Textes("Nom").Single());

        // The Favori and GetFavori buttons must act as the right and down arrows do.
        Suite("key leftArrow", "click Favori");
        favori = Niveau.Profil;
        Suite("key leftArrow", "wait 2", "click GetFavori");
        Assert.Equal(favori.Name, Textes("Nom").Single());
    }

    [Fact]
    public void LeRendezVousRemplaceLePanneauDeSwapParLesQuestions()
    {
        // The dialogue replaces the swap panel between 1.9 s and 2 s after the date.
        Assert.Contains("animation Fiche(Clone) SwipeLeft", Jouer("click Play", "wait 1", "key upArrow"));
        Suite("wait 1.9");
        Assert.NotNull(Object.FindObjectOfType<SwitchProfil>());
        Assert.Null(Object.FindObjectOfType<DialogueManager>());
        Suite("wait 0.1");
        Assert.Null(Object.FindObjectOfType<SwitchProfil>());
        Assert.NotNull(Object.FindObjectOfType<DialogueManager>());
    }

    [Fact]
    public void LeTchatJoueLesBullesPuisLaReponseChoisieJusquALaFin()
    {
        Jouer("click Play", "wait 1");
        Niveau.Profil = Niveau.DataBank.ProfilList[0];
        var sortie = Suite("key upArrow", "wait 2");
        // 460x40 matches the stub TextGenerator at a font size of 40: 23 characters × 20 = 460 on
        // one 40-high line; the reply below gives 19 × 20 = 380.
        Assert.Contains("BlocText: \"Enfin un vrai vampire !\" MiddleLeft 460x40\n", sortie);
        Assert.Contains("zone TchatZone: 600x70\n  son tap", sortie);
        Assert.DoesNotContain("Enchante", sortie);
        // Answers appear only after the last opening line has been shown.
        Assert.Empty(Textes("R1"));

        sortie = Suite("wait 1");
        Assert.Contains("BlocText: \"Enchante, comtesse.\" MiddleRight 380x40\n", sortie);
        Assert.Contains("zone TchatZone: 600x140\n", sortie);
        Assert.Equal("Poser une question", Textes("R4").Single());

        Suite("click R4", "wait 1");
        Assert.Equal("Filer avant l'aube", Textes("R4").Single());
        Suite("click R1", "wait 3.98");
        Assert.Equal("Game", Engine.Scene);
        Suite("wait 0.01");
        Assert.Equal("Win", Engine.Scene);

        // Un dialogue d'ouverture d'une seule ligne montre aussitot les reponses.
        Jouer("click Play", "wait 1");
        Niveau.Profil = Niveau.DataBank.ProfilList[0];
        // With one opening line the answers must be up at 2 s, without the extra second needed
        // above.
        Niveau.Profil.SpecialDialogue.Textes.RemoveAt(1);
        Suite("key upArrow", "wait 2");
        Assert.Equal("Poser une question", Textes("R4").Single());
    }

    [Fact]
    public void LePanneauTutorielSOuvrePuisSeRetireAuBouton()
    {
        Jouer("click Play", "wait 1");
        var masque = Object.FindObjectOfType<RectMask2D>();
        // The panel is followed through its mask softness: x is 2480 at 1 s and 0 by 3.5 s; after
        // TutoOk, y reaches 2420 at 2.4 s and the panel goes 0.1 s later.
        Assert.Equal(2480, masque.softness.x);
        Suite("wait 2.5");
        Assert.Equal(0, masque.softness.x);
        Suite("click TutoOk", "wait 2.4");
        Assert.Equal(2420, masque.softness.y);
        Assert.NotNull(Object.FindObjectOfType<PanelTutoController>());
        Suite("wait 0.1");
        Assert.Null(Object.FindObjectOfType<PanelTutoController>());
        Assert.DoesNotContain("Consigne", Program.Ecran());

        // Le bouton pendant l'ouverture remonte aussi jusqu'a 2500 et retire le panneau.
        Jouer("click Play", "wait 2", "click TutoOk", "wait 1");
        Assert.Null(Object.FindObjectOfType<PanelTutoController>());
    }

    [Fact]
    public void LeCompositePointeurEstEnregistreEtCombineSesParties()
    {
        Program.Demarrer();
        Assert.Equal(typeof(PointerInputComposite), InputSystem.TryGetBindingComposite("PointerInput"));
        // Each field is a part number; the context maps each number to the values of the controls
        // bound to that part.
        var composite = new PointerInputComposite { contact = 1, position = 2, tilt = 3, radius = 4, pressure = 5, twist = 6, inputId = 7 };
        var contexte = new InputBindingCompositeContext(new Dictionary<int, object[]>
        {
            [1] = new object[] { 1f },
            [2] = new object[] { new Vector2(1, 1), new Vector2(3, 4), new Vector2(-2, 0) },
            [3] = new object[] { new Vector2(0.5f, 0) },
            [4] = new object[] { new Vector2(2, 2) },
            [5] = new object[] { 0.8f },
            [6] = new object[] { 90f },
            [7] = new object[] { 3 },
        });
        var lecture = composite.ReadValue(ref contexte);
        Assert.True(lecture.Contact);
        Assert.Equal(3, lecture.InputId);
        // Of the three position values, the one of greatest magnitude is expected: (3, 4) has
        // length 5, above √2 and 2.
        Assert.Equal(new Vector2(3, 4), lecture.Position);
        Assert.Equal(new Vector2(0.5f, 0), lecture.Tilt);
        Assert.Equal(new Vector2(2, 2), lecture.Radius);
        Assert.Equal(0.8f, lecture.Pressure);
        Assert.Equal(90f, lecture.Twist);
    }

    [Fact]
    public void UnTapDonneSesPositionsSaDureeSaDeriveEtSonInstant()
    {
        // Released at the last submitted point, (3, 0) at 0.25, so the duration is 0.25 − 0.10 =
        // 0.15 and the timestamp is 0.25.
        var geste = new ActiveGesture(new Vector2(0, 0), 0.10);
        geste.SubmitPoint(new Vector2(3, 4), 0.20);
        geste.SubmitPoint(new Vector2(3, 0), 0.25);
        var tap = new TapInput(geste);
        Assert.Equal(new Vector2(0, 0), tap.PressPosition);
        Assert.Equal(new Vector2(3, 0), tap.ReleasePosition);
        Assert.Equal(0.15, tap.TapDuration, 9);
        Assert.Equal(9f, tap.TapDrift, 4);
        Assert.Equal(0.25, tap.TimeStamp);
    }
}
