using Sfs2X.Entities.Data;

namespace com.renredex.goxlib.model.api
{
    /// <summary>
    /// A message or model class that also converts itself to and from SFSObject data by hand
    /// (the WebGL path), besides travelling by PutClass/GetClass.
    /// </summary>
    public interface IQWebGLWrapper
    {
        SFSObject Pack();

        void Unpack(ISFSObject p_data);
    }
}
