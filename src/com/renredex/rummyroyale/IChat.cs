namespace com.renredex.rummyroyale {
    /// <summary>
    /// A chat window of the table: the mobile and the WebGL one.
    /// </summary>
    public interface IChat {
    }
}
