/// <summary>
/// A server message waiting in Overlord's queue: its command and the "data" class it carried.
/// </summary>
public class SFSCustomEvent {
    public string CommandName;
    public object ClassObject;
}
