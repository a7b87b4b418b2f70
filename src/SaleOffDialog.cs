/*
 * The sale-offer dialog: it shows one pack from saleOffPacks at a time, picks a random pack index
 * for SaleOffController, and sends each pack's purchase click to InAppController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaleOffDialog : MonoBehaviour
{
    public Button closeButton;

    public Button saleoffPack01Button;
    public Button saleoffPack02Button;
    public Button saleoffPack03Button;

    public List<GameObject> saleOffPacks;

    void Awake ()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public int GetRandomIndex()
    {
        // Range with ints excludes the upper bound, so a list of three packs gives 0, 1 or 2.
        return Random.Range(0, saleOffPacks.Count);
    }

    public void Show(int index)
    {
        gameObject.SetActive(true);
        Debug.Log("Sale Off Index: " + index);
        // Only the pack at index is switched on. An index outside the list leaves every pack
        // hidden.
        for (int i = 0; i < saleOffPacks.Count; i++)
        {
            if (index == i)
            {
                saleOffPacks[i].SetActive(true);
            }
            else
            {
                saleOffPacks[i].SetActive(false);
            }
        }     
        
    }

    /// <summary>
    /// Each pack handler starts the matching purchase on InAppController and leaves the dialog
    /// open.
    /// </summary>
    public void OnSaleOff01Clicked()
    {
        InAppController.Instance.BuySalePack01();
    }

    public void OnSaleOff02Clicked()
    {
        InAppController.Instance.BuySalePack02();
    }

    public void OnSaleOff03Clicked()
    {
        InAppController.Instance.BuySalePack03();
    }

    private void OnCloseButtonClicked ()
    {
        gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
