/*
 * A popup that Show opens with a callback. The buy-gold button reports true and the view-reward
 * button reports false, and both then hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class CheckMoneyDialog : MonoBehaviour
{
    [SerializeField] private Button buyGoldButton;
    [SerializeField] private Button closeButton;
    [SerializeField] private Button viewRewardButton;
    private int Coin;
    private System.Action<bool> actionComplete;
    [SerializeField] private bool Tutorial;
    private void Awake()
    {
        buyGoldButton.onClick.AddListener(OnBuyGoldButtonClicked);
        viewRewardButton.onClick.AddListener(OnViewRewardButtonClicked);
        closeButton.onClick.AddListener(OnCloseButtonClicked);
    }

    private void OnBuyGoldButtonClicked()
    {
        // The callback runs before the dialog is hidden here. On the reward path, the dialog is
        // hidden first.
        actionComplete.Invoke(true);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Closing only hides the dialog and never invokes the callback.
    /// </summary>
    private void OnCloseButtonClicked()
    {     
         this.gameObject.SetActive(false);
          Debug.Log("Buy Canel");      
    }
    private void OnViewRewardButtonClicked()
    {     
         this.gameObject.SetActive(false);
         actionComplete.Invoke(false);
         Debug.Log("Buy Reward");      
    }
    public void Show(int coin,System.Action<bool> Complete)
    {
        this.gameObject.SetActive(true);
        Coin = coin;
        actionComplete = Complete;
    }
}
