/*
 * Stores a chosen level index in Constants.SelectedLevel, which LevelManager reads when gameplay
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;
using MoreMountains.Tools;


public class levelSelection : MonoBehaviour
{


    public levelSelection()
    {


    }
    public void LeveL(int nbr)
    {
        Constants.SelectedLevel = nbr;
        
              
    }

}
