using UnityEngine;

public class SchemeTag : MonoBehaviour 
{

    /// <summary>
    /// Actions a deep-link tag can request; NONE means no action.
    /// </summary>
    public enum TagActions
    {
        NONE,
        REWARD,
        FB_INVITE_INSTALL,
        ADS_INSTALL,
        FB_INVITE    
    }
    
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
