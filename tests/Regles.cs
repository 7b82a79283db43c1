// Les regles sur lesquelles les parties reposent : genre, tirage des profils speciaux, favori vide,
// verrou apres le rendez-vous, choix du dialogue, reponse inconnue, scene de chaque fin, lectures
// nulles du composite.
using System;
using System.Collections.Generic;
using System.Linq;
using InputSamples.Drawing;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using static Parties;
using Object = UnityEngine.Object;

public class Regles
{
    [Fact]
    public void LaFicheSuitLeGenreEtUnProfilSurDixEstSpecial()
    {
        Jouer("click Play", "wait 1");
        int speciaux = 0;
        // At one in ten, 300 swipes give about 30 special profiles; the 18 to 42 range below
        // leaves room around that.
        for (int i = 0; i < 300; i++)
        {
            Suite("key leftArrow");
            var profil = Niveau.Profil;
            // Index 0 is the new card, listed before the old one that is still leaving; a true
            // Gender uses the NameH forms, false the NameF forms.
            Assert.Equal(profil.Gender ? profil.Job.NameH : profil.Job.NameF, Textes("Metier")[0]);
            Assert.Equal(profil.Gender ? profil.Hobby.NameH : profil.Hobby.NameF, Textes("Hobby")[0]);
            Assert.Equal(profil.Gender ? profil.Carac.NameH : profil.Carac.NameF, Textes("Caracteristique")[0]);
            var photo = Object.FindObjectsOfType<Image>().First(p => p.gameObject.name == "Photo").sprite.name;
            // Ordinary profiles must show a photo named for their gender; special ones are only
            // counted.
            if (profil.SpecialProfil)
                speciaux++;
            else
                Assert.StartsWith(profil.Gender ? "homme" : "femme", photo);
        }
        Assert.InRange(speciaux, 18, 42);
    }

    [Fact]
    public void SansFavoriLaFlecheBasEtLeBoutonNeChangentRien()
    {
        Jouer("click Play", "wait 1");
        var profil = Niveau.Profil;
        // Without a favourite, both ways of recalling one leave the shown profile in place.
        Suite("key downArrow", "click GetFavori");
        Assert.Same(profil, Niveau.Profil);
        Assert.Equal(profil.Name, Textes("Nom").Single());
    }

    [Fact]
    public void ApresLeRendezVousGlissementsEtBoutonsNeFontRien()
    {
        Jouer("click Play", "wait 1", "key rightArrow", "key leftArrow", "click Date");
        var profil = Niveau.Profil;
        // Once the date is clicked, swipes, favourite buttons and a second date do nothing.
        var sortie = Suite("key leftArrow", "key downArrow", "click GetFavori", "key upArrow", "click Date");
        Assert.DoesNotContain("son swap", sortie);
        Assert.DoesNotContain("SwipeLeft", sortie);
        Assert.Same(profil, Niveau.Profil);
        Suite("wait 2");
        // Once the swap panel is gone the Favori click gives a non-null result, so it is sent
        // outside Suite, which would fail on it.
        Assert.NotNull(Program.Commande("click Favori"));
        Assert.DoesNotContain("son swap", Suite("key leftArrow"));
    }

    static string PremiereBulle(Func<DataBank, ProfilAsset> choix)
    {
        Jouer("click Play", "wait 1");
        // The profile is swapped before the up arrow, so the date's dialogue comes from the chosen
        // one; after 2 s only the first bubble is shown.
        Niveau.Profil = choix(Niveau.DataBank);
        Suite("key upArrow", "wait 2");
        return Textes("BlocText").Single();
    }

    [Fact]
    public void LeDialogueVientDuProfilSpecialSinonDesTraitsSinonDuSecours()
    {
        // Renfield est special sans dialogue ; ses metier, hobby et caracteristique n'en ont pas.
        Assert.Equal("Euh... bonsoir ?", PremiereBulle(b => b.ProfilList[1]));
        // An ordinary profile whose traits carry no dialogue gets the fallback line, while the
        // first profile's caracteristique brings its own line, so traits are used when no special
        // dialogue exists.
        Assert.Equal("Euh... bonsoir ?", PremiereBulle(b => Ordinaire(b, b.ProfilList[1].Carac)));
        Assert.Equal("Qu'y a-t-il sous ta cape ?", PremiereBulle(b => Ordinaire(b, b.ProfilList[0].Carac)));
    }

    static ProfilAsset Ordinaire(DataBank banque, CaracteristiqueAsset carac)
    {
        // Starts from a newly created profile and overwrites its three traits, so only the
        // caracteristique differs between the two calls above.
        var profil = banque.CreateProfil();
        profil.Job = banque.ProfilList[1].Job;
        profil.Hobby = banque.ProfilList[1].Hobby;
        profil.Carac = carac;
        return profil;
    }

    [Fact]
    public void UnTexteDeBoutonInconnuEstSignaleEtNeJoueRien()
    {
        PremiereBulle(b => b.ProfilList[0]);
        Suite("wait 1");
        // Called directly with a Text of unknown wording; the log line is the only effect, and the
        // two bubbles and four answers stay as they were.
        Object.FindObjectOfType<DialogueManager>().Button(new Text { text = "Danser la valse" });
        var sortie = Program.Ecran();
        Assert.Contains("log Bouton non fonctionnel : texte non reconnu", sortie);
        Assert.Equal(2, Textes("BlocText").Length);
        Assert.Equal(4, Textes("R1").Length + Textes("R2").Length + Textes("R3").Length + Textes("R4").Length);
    }

    [Theory]
    [InlineData("R1", "Win")]
    [InlineData("R2", "MiddleEnd")]
    [InlineData("R3", "Loose")]
    public void ChaqueFinChargeSaScene(string reponse, string scene)
    {
        PremiereBulle(b => b.ProfilList[0]);
        // Each of the first three answers loads its ending scene within 4 s of the click.
        Suite("wait 1", "click " + reponse, "wait 4");
        Assert.Equal(scene, Engine.Scene);
    }

    [Fact]
    public void LesLecturesNullesOuNegativesDuCompositeDeviennentNull()
    {
        // Radius has no values in the context and must read as null; contact 0.2 reads as not
        // touching, and zero tilt, negative pressure and zero twist also give null.
        var composite = new PointerInputComposite { contact = 1, tilt = 3, radius = 4, pressure = 5, twist = 6 };
        var contexte = new InputBindingCompositeContext(new Dictionary<int, object[]>
        {
            [1] = new object[] { 0.2f },
            [3] = new object[] { Vector2.zero },
            [5] = new object[] { -0.5f },
            [6] = new object[] { 0f },
        });
        var lecture = composite.ReadValue(ref contexte);
        Assert.False(lecture.Contact);
        Assert.Null(lecture.Tilt);
        Assert.Null(lecture.Radius);
        Assert.Null(lecture.Pressure);
        Assert.Null(lecture.Twist);
    }
}
