/*
 * Closes the recharge panel by destroying its whole GameObject when CloseBtn is clicked.
 */
using UnityEngine;

public class RechargeUI : MonoBehaviour
{
    public UnityEngine.UI.Button CloseBtn;
    // Use this for initialization
    void Start()
    {
        CloseBtn.onClick.AddListener(OnClose);
    }

    private void OnClose()
    {
        GameObject.Destroy(gameObject);
    }
}
