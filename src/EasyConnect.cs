/*
 * Button that switches the server target. On click it logs out and disconnects the current
 * connection and clears the connector's Sfs object. It then records the host shown in the Host
 * label, plus the stored host and TCP port for this button's ConnectTo choice. Each button
 * instance carries its own choice.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class EasyConnect : MonoBehaviour
{

    public enum ConnectTo{
        Live,
        Dev,
        SynevoBox
    }
    public ConnectTo Connect;
    public TextMeshProUGUI Host;
    public TextMeshProUGUI Port;

    private Button thisButton;


    private void Awake()
    {
        thisButton = this.GetComponent<Button>();

        // Only the Live choice overwrites the Port label, setting it to 80; other choices keep the
        // label as it is.
        if(Connect == ConnectTo.Live)
        {
            Port.text = "80";
        }


        thisButton.onClick.AddListener(()=> {

            AdvancedConnector.Instance.Logout();
            AdvancedConnector.Instance.Disconnect();
            // Logout and Disconnect run on the current Sfs object before it is set to null.
            AdvancedConnector.Instance.Sfs = null;
            AdvancedConnector.CurrentHost = Host.text;
        

            switch(Connect)
            {
            
                case ConnectTo.Live:
                 MainMenuGUI.Instance.ShowLive();
                 Overlord.Instance.STORED_HOST = "wss.game-server.example";
                 AdvancedConnector.CurrentTcpPort = DataValues.PORT_TCP_LIVE;
                    break;
                
                case ConnectTo.Dev:
                 MainMenuGUI.Instance.ShowDev();
                 Overlord.Instance.STORED_HOST = DataValues.HOST_DEV;
                 AdvancedConnector.CurrentTcpPort = DataValues.PORT_TCP_DEV;
                    break;
                // Live stores a fixed host, while Dev and SynevoBox read theirs from DataValues.
                // Dev and SynevoBox also share the dev TCP port.
                case ConnectTo.SynevoBox:
                    MainMenuGUI.Instance.ShowSynevoBox();
                    Overlord.Instance.STORED_HOST = DataValues.HOST_GOXBOX;
                    AdvancedConnector.CurrentTcpPort = DataValues.PORT_TCP_DEV;
                    break;
            }
        });

        


    }



}
