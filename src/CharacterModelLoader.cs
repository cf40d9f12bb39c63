/*
 * Instantiates the skin model picked by key from skinsConfig under a container and sets the
 * matching player's skill shot icon. The key is read in Start, so whatever preloadKey holds after
 * Awake, whether picked at random here or set by another component, is what gets loaded.
 */
using System.Linq;
using UnityEngine;

public class CharacterModelLoader : MonoBehaviour
{
    public bool RandomSkin;
    public SkinsConfig skinsConfig;
    [SerializeField] private GameObject loaded;
    [SerializeField] private Transform container;
    public string preloadKey;

    public void LoadModel(string key)
    {
        // An unknown key falls back to the first skin in the list.
        var skinData = skinsConfig.skinList.Find(x => x.key == key);
        if(skinData == null)
        {
            skinData = skinsConfig.skinList.First();
        }
        if (skinData != null)
        {
            LoadModel(skinData.modelPrefab);
        }
        else
        {
            Debug.Log("Cannot init model " + key);
        }
    }

    public void LoadSkillShotIcon(string key)
    {
        var skinData = skinsConfig.skinList.Find(x => x.key == key);
        if (skinData == null)
        {
            skinData = skinsConfig.skinList.First();
        }
        if (skinData != null)
        {
            //find input and set skill shot 
            var inputs = FindObjectsOfType<PlayerInput>();
            if(inputs != null && inputs.Length > 0)
            {
                // Uses the PlayerInput whose characterMask equals this object's mask; the icon
                // stays as it is if none matches or the skin has no sprite.
                var input = inputs.ToList().Find(x => x.characterMask == gameObject.GetComponent<CharacterIndentify>().mask);
                if(input != null)
                {
                    if(skinData.skillShotSprite != null)
                    {
                        input.SetSkinShotIcon(skinData.skillShotSprite);
                    }
                }
            }
        }
        else
        {
            Debug.Log("Cannot find " + key);
        }
    }


    /// <summary>
    /// Destroys the previously loaded model so only one is kept, parents the new one to container
    /// (or to this object when none is set), and resets its local transform so it sits at the
    /// parent's origin.
    /// </summary>
    void LoadModel(GameObject prefab)
    {
        if (loaded != null)
        {
            Destroy(loaded);
        }
        var loadedInstant = GameObject.Instantiate(prefab);
        if(container == null)
        {
            loadedInstant.transform.SetParent(transform);
        }
        else
        {
            loadedInstant.transform.SetParent(container);
        }
        loadedInstant.transform.localScale = Vector3.one;
        loadedInstant.transform.localPosition = Vector3.zero;
        loadedInstant.transform.localRotation = Quaternion.identity;
        loaded = loadedInstant;
    }

    // Start is called before the first frame update
    void Start()
    {
        LoadModel(preloadKey);
        LoadSkillShotIcon(preloadKey);
    }

    void Awake()
    {
        if (RandomSkin)
        {
            // Random.Range on ints excludes its upper bound, so any skin in the list can be
            // picked.
            var key = skinsConfig.skinList[Random.Range(0, skinsConfig.skinList.Count)];
            preloadKey = key.key;
        }
    }
}
