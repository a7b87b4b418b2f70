/*
 * Keeps a single TutorialController alive across scenes and records finished tutorial steps as
 * PlayerPrefs flags under TutorialSaveKey plus a step id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class TutorialController : MonoBehaviour
{
    public const string TutorialSaveKey = "TutorialSaveKey";
    public const string FirstShopButton = "Tutorial_FirstShopButton";
    public const string TutorialBuyInShop = "Tutorial_TutorialBuyInShop";
    public const string TutorialBuyInGame = "Tutorial_InGameTuroial";

    public static TutorialController Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            //NEU day la lan dau tien vao game trong ngay
            if (DevOne.LocalAnalytic.LocalAnalytic.Instance.logAppNumberInDay == 1)
            {
                // This runs only for the first instance, so a duplicate created on a later scene
                // load cannot set CanSpin again.
                GameInfo.CanSpin.Value = true;
            }
            
           
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }

        else if (Instance != this)
        {
            // Any later copy is destroyed, so Instance always refers to the first object created.
            Destroy(gameObject);
        }
    }


    public bool IsTutorialed(string id)
    {
        return PlayerPrefs.GetInt(TutorialSaveKey + id, 0) == 1;
    }

    /// <summary>
    /// The flag is only ever set to 1 and nothing here clears it.
    /// </summary>
    public void SetTutorial(string id)
    {
        PlayerPrefs.SetInt(TutorialSaveKey + id, 1); 
    }
}
