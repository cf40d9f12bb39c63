/*
 * In Awake, sets the sibling CharacterModelLoader's preloadKey to the player's last selected skin,
 * or to "0" when none is saved, before that loader reads it in Start.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterModelLoader))]
public class PlayerCharacterModelLoader : MonoBehaviour
{
    private void Awake()
    {
        PlayerModel.Create();
        if (string.IsNullOrEmpty(PlayerModel.instance.Data.lastSelectedSkin))
        {
            GetComponent<CharacterModelLoader>().preloadKey = "0";
        }
        else
        {
            GetComponent<CharacterModelLoader>().preloadKey = PlayerModel.instance.Data.lastSelectedSkin;
        }
    }
}
