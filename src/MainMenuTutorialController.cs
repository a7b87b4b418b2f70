/*
 * At wake, each menu pointer is shown only if its tutorial is not yet marked done in
 * TutorialController. Other code can hide either pointer through the static Instance once the
 * player acts on it.
 */
using UnityEngine;

/// <summary>
/// Points at the adventure and shop buttons while those tutorials are not done.
/// </summary>
public class MainMenuTutorialController : MonoBehaviour
{
    public static MainMenuTutorialController Instance;

    [SerializeField] private GameObject adventurePointer;
    [SerializeField] private GameObject shopPointer;

    private void Awake()
    {
        Instance = this;
        adventurePointer.SetActive(!TutorialController.Instance.IsTutorialed(TutorialController.TutorialBuyInGame));
        shopPointer.SetActive(!TutorialController.Instance.IsTutorialed(TutorialController.FirstShopButton));
    }

    public void HideAdventureTutorial()
    {
        adventurePointer.SetActive(false);
    }

    public void HideShopButtonTutorial()
    {
        shopPointer.SetActive(false);
    }
}
