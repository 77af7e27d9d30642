using UnityEngine;
using UnityEngine.UI;
using TMPro;
using com.renredex.rummyroyale;

/// <summary>
/// Adds nothing to ChatWindow. Show and Hide are the base ones that switch the object.
/// </summary>
public class WebGlChat : ChatWindow
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
