/*
 * A MonoBehaviour singleton that forwards payment setup, connection and purchases to
 * MobilePayments.Instance.
 */
using SimpleJSON;
using UnityEngine;

public class Payments : MonoBehaviour, IPayments
{
    private static Payments _instance;
    
    public static Payments Instance
    {
        get
        {
            if (_instance == null)
            {
                // When no instance is cached, an existing component in the scene is reused before
                // a new GameObject is created. Adding the component runs Awake, so even a lazily
                // created instance calls Init.
                _instance = FindObjectOfType<Payments>();

                if (_instance == null)
                {
                    _instance = new GameObject().AddComponent<Payments>();
                }
            }
            return _instance;
        }
        
        set { _instance = value; }
    }
    
    
    private void Awake()
    {
        Init();
    }
    
    private void Start()
    {
    }
    
    public void Init()
    {
        MobilePayments.Instance.Init();
    }

    public void Connect()
    {
        MobilePayments.Instance.MobilePayments_Connect();
    }

    public void Disconnect()
    {
        MobilePayments.Instance.Disconnect();
    }

    public void Purchase(string iapCode)
    {
        MobilePayments.Instance.Purchase(iapCode);
    }

    public void Log(object obj)
    {
        Util.Log("Payments | " + obj);
    }
}
