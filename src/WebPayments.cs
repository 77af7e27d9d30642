/*
 * IPayments implementation that hands purchases to the FacebookManager held by Overlord; Init,
 * Connect, Disconnect and Log do nothing. Instance reuses a component in the scene or adds one to
 * the Overlord object.
 */
using UnityEngine;
using com.renredex.goxlib.messages;
using UnityEngine.UI;

public class WebPayments : MonoBehaviour, IPayments
{
    private static WebPayments _instance;

    public static WebPayments Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WebPayments>();

                if (_instance == null)
                {
                    _instance = Overlord.Instance.gameObject.AddComponent<WebPayments>();
                }
            }

            return WebPayments._instance;
        }

        set
        {
            WebPayments._instance = value;
        }
    }

    void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void Init()
    {

    }

    public void Connect()
    {

    }

    public void Disconnect()
    {

    }

    public void Purchase(string iapCode)
    {
        // The item code is passed through unchanged; all purchase handling happens in
        // FacebookManager.
        Overlord.Instance.FacebookManager.Purchase(iapCode);
    }

    public void Log(object obj)
    {
    }
}
