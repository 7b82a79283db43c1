/*
 * Editor-created data asset for one characteristic: its feminine and masculine wording plus a
 * dialogue list, all read-only. SwitchProfil picks NameH or NameF from a profile's gender.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New caracteristique")]
public class CaracteristiqueAsset : ScriptableObject
{

    [SerializeField, TooltipAttribute("Caracteristique accordee au feminin")] string _nameF;
    [SerializeField, TooltipAttribute("Caracteristique accordee au masculin")] string _nameH;

    [SerializeField] List<DialogueData> _dialogueList;

    public string NameF { get => _nameF; }
    public string NameH { get => _nameH; }
    public List<DialogueData> DialogueList { get => _dialogueList; }

}
