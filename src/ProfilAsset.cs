/*
 * Editor-created data asset describing one dating profile: gender, name, three characteristics,
 * blood group, photo, and an optional special flag with its dialogue. SwitchProfil reads these
 * properties to fill a profile sheet.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Profile")]
public class ProfilAsset : ScriptableObject
{
    /// <summary>
    /// True selects the NameH wording of each characteristic when a sheet is filled, and false
    /// selects NameF.
    /// </summary>
    [SerializeField, TooltipAttribute("Sexe du personnage (true = homme, false = femme")] bool _gender;  // true = male, false = female
    [SerializeField, TooltipAttribute("Nom du personnage")] string _name = "Sans nom";
    [SerializeField, TooltipAttribute("Caractéristique Metier du personnage")] CaracteristiqueAsset _job;
    [SerializeField, TooltipAttribute("Caracteristique Hobby du personnage")] CaracteristiqueAsset _hobby;
    [SerializeField, TooltipAttribute("Caracteristique speciale du personnage")] CaracteristiqueAsset _carac;
    [SerializeField, TooltipAttribute("Groupe sanguin du personnage")] DataBank.GroupeSanguin _groupeSanguin;
    [SerializeField, TooltipAttribute("Sprite pour la photo de profil de la personne")] Sprite _photo;
    [SerializeField, TooltipAttribute("Cocher si c'est un personnage spécial")] bool _specialProfil = false;
    [SerializeField,TooltipAttribute("Dialogue à lancer si c'est un personnage spécial")] DialogueData _specialDialogue;

    /// <summary>
    /// The special flag and dialogue have no setters.
    /// </summary>
    public bool SpecialProfil { get => _specialProfil; }
    public DialogueData SpecialDialogue { get => _specialDialogue; }
    /// <summary>
    /// Setters write into this asset instance, so every holder of the same reference sees the
    /// change.
    /// </summary>
    public bool Gender { set => _gender = value; get => _gender; }
    public string Name { set => _name = value; get => _name; }
    public Sprite Photo { set => _photo = value; get => _photo; }

    public DataBank.GroupeSanguin Sang { set => _groupeSanguin = value; get => _groupeSanguin; }
    public CaracteristiqueAsset Job { set => _job = value; get => _job; }
    public CaracteristiqueAsset Hobby { set => _hobby = value; get => _hobby; }
    public CaracteristiqueAsset Carac { set => _carac = value; get => _carac; }
}
