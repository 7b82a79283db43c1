/*
 * Builds random profiles from pools filled in the Inspector. CreateProfil makes a fresh
 * ProfilAsset each call and flips a coin for gender. That gender then chooses both the name pool
 * and the photo pool, so a profile's name and photo always come from the same set. Blood type,
 * job, hobby and trait are drawn independently of each other. ProfilList only exposes the
 * hand-made special profiles, and CreateProfil never reads or adds to it.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class DataBank : MonoBehaviour
{
    public enum GroupeSanguin {A,B,AB,O}
    
    [SerializeField][Tooltip("Datas des profils speciaux")] private List<ProfilAsset> profilList = new List<ProfilAsset>();
    [SerializeField][Tooltip("Liste des noms feminins possibles pour les profils")]
    private List<string> nameListF = (new []{"Jeanne", "Anna", "Eloise", "Irene", "Aloysia", "Reign", "Fiona","Anais","Cynthia",
                                            "Alice", "Jennifer", "Nolwenn", "Cecile", "Naomie"}).ToList<string>();
    [SerializeField][Tooltip("Liste des noms masculins possibles pour les profils")] 
    private List<string> nameListH = (new []{"Antoine", "Eric","Igor","Gregoire","Morgan","Maxime"}).ToList<string>();
    [SerializeField][Tooltip("Datas de chaques metiers possibles")] private List<CaracteristiqueAsset> jobList = new List<CaracteristiqueAsset>();
    [SerializeField][Tooltip("Datas de chaques hobby possibles")] private List<CaracteristiqueAsset> hobbyList = new List<CaracteristiqueAsset>();
    [SerializeField][Tooltip("Datas de chaques caracteristique possibles")] private List<CaracteristiqueAsset> caracList = new List<CaracteristiqueAsset>();
    [SerializeField][Tooltip("Photos de waifu possibles")]private List<Sprite> photoListF = new List<Sprite>();
    [SerializeField][Tooltip("Photos de usbando possibles")]private List<Sprite> photoListH = new List<Sprite>();

    public List<ProfilAsset> ProfilList { get => profilList; }

    public ProfilAsset CreateProfil()
    {
        // Each call makes a new in-memory instance, so two calls never share one profile object.
        ProfilAsset profil = ScriptableObject.CreateInstance<ProfilAsset>();
        // Integer Random.Range excludes its upper bound, so Range(0,2) gives 0 or 1, an even
        // split; 1 sets Gender true, which picks nameListH and photoListH below.
        if (UnityEngine.Random.Range(0,2) == 1)
            profil.Gender = true;
        else
            profil.Gender = false;
        
        if (profil.Gender) 
            profil.Name = nameListH[UnityEngine.Random.Range(0, nameListH.Count)];
        else
            profil.Name = nameListF[UnityEngine.Random.Range(0, nameListF.Count)];
        // Range(0,4) gives 0 to 3, matching the four members in declaration order; for example 2
        // casts to AB.
        profil.Sang = (GroupeSanguin) UnityEngine.Random.Range(0, 4);
        // jobList, hobbyList and caracList must each hold at least one entry; on an empty list
        // Range(0,0) returns 0 and indexing it throws.
        profil.Job = jobList[UnityEngine.Random.Range(0, jobList.Count)];
        profil.Hobby = hobbyList[UnityEngine.Random.Range(0, hobbyList.Count)];
        profil.Carac = caracList[UnityEngine.Random.Range(0, caracList.Count)];
        if (profil.Gender) 
            profil.Photo = photoListH[UnityEngine.Random.Range(0, photoListH.Count)];
        else
            profil.Photo = photoListF[UnityEngine.Random.Range(0, photoListF.Count)];
        
        return profil;
    }
}
