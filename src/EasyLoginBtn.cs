/*
 * Button that fills the main menu's login fields. On click it logs out and disconnects, then
 * copies the ID and token texts from this button's labels into the ID and token input fields; it
 * does not start a login.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class EasyLoginBtn : MonoBehaviour
{
    public TextMeshProUGUI Login_ID_Value;
    public TextMeshProUGUI Login_TKN_Value;

    private Button thisButton;

    private void Start()
    {
        thisButton = this.gameObject.GetComponent<Button>();

        thisButton.onClick.AddListener(()=> { 

            AdvancedConnector.Instance.Logout();
            AdvancedConnector.Instance.Disconnect();

            MainMenuGUI.Instance.IdInputField.text = Login_ID_Value.text;
            MainMenuGUI.Instance.TokenInputField.text = Login_TKN_Value.text;
           
        });
    }
}
