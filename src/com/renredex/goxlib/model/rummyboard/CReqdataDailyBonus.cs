/*
 * Daily bonus request with no fields: Pack returns an empty SFSObject, so the command name
 * REQ_DAILY_BONUS alone carries the request, and Unpack does nothing.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CReqdataDailyBonus : SerializableSFSType, IQWebGLWrapper
    {
        public static string COMMAND_NAME = "REQ_DAILY_BONUS";

        public CReqdataDailyBonus()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
        }

    }
}
