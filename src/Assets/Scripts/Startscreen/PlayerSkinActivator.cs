/*
 * Enables only the GameObject whose list position equals the saved active skin index and disables
 * all others. With nothing saved, the index is 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkinActivator : MonoBehaviour
{
    //Require gameobjects
    [SerializeField] private List<GameObject> Skins;
    // Use this for initialization
    void Start ()
    {
        int Index = SkinShopManager.GetActiveSkinIndex();

        foreach (GameObject item in Skins)
        {
            if (Skins.IndexOf(item) == Index)
                item.SetActive(true);
            else
                item.SetActive(false);
        }
    }
}
