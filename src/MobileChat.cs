using com.renredex.rummyroyale;
using UnityEngine;

/// <summary>
/// Chat window whose Show and Hide do nothing.
/// </summary>
public class MobileChat : ChatWindow
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Empty, so the window keeps whatever visibility it has in the scene.
    /// </summary>
    public override void Hide()
    {
    }

    public override void Show()
    {
    }
}
