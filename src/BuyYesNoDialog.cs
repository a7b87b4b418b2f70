/*
 * A purchase confirmation popup: Show opens it with a price and a callback, the buy button deducts
 * that price from GameInfo.COIN and reports true, and the cancel button hides it and reports
 * false.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyYesNoDialog : MonoBehaviour
{
    [SerializeField] private Button buyButton;
    [SerializeField] private Button cancelButton;
    [SerializeField] private Text coinText;
    private int Coin;
    private System.Action<bool> actionComplete;
    [SerializeField] private bool Tutorial;
    private void Awake()
    {
         buyButton.onClick.AddListener(OnBuyButtonClicked);
         // In tutorial mode the cancel button gets no listener, so buying is the only way to close
         // the dialog.
         if(!Tutorial)
         {
            cancelButton.onClick.AddListener(OnCancelButtonClicked);
         }
    }

    private void OnBuyButtonClicked()
    {
        Debug.Log("Buy Clicked: " + GameInfo.COIN.Value);
        // If the balance is too low, nothing happens: the dialog stays open and the callback is
        // not invoked.
        if (Coin <= GameInfo.COIN.Value)
        {
            GameInfo.COIN.Value -= Coin;
            actionComplete.Invoke(true);
            this.gameObject.SetActive(false);
            Debug.Log("Buy Succcesss");
             if(Tutorial)
            {
                TutorialController.Instance.SetTutorial("Tutorial_FirstShopButton");
            }
        }
    }   
    private void OnCancelButtonClicked()
    {     
         this.gameObject.SetActive(false);
          actionComplete.Invoke(false);
          Debug.Log("Buy Canel");      
    }
    public void Show(int coin,System.Action<bool> Complete)
    {
        this.gameObject.SetActive(true);
        Coin = coin;
        coinText.text = coin.ToString();
        actionComplete = Complete;
    }
}
