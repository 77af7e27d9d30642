/*
 * Reads MSG_INGAME_SHARE: the money and total_bonus longs, followed by a list of CShareS entries
 * built one per element of the "shares" array; Pack returns null.
 */
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using System.Collections;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// Received when anyone (who won) has succeffuly shared money with someone else in a hand.
	/// Received by everyone.
	/// </summary>
	public class CMessageIngameShare : SerializableSFSType, IQWebGLWrapper {
		public const string COMMAND_NAME = "MSG_INGAME_SHARE";

		public long money;
		public long total_bonus;
		public ArrayList shares;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			money = p_data.GetLong( "money" );
            total_bonus = p_data.GetLong( "total_bonus" );

            // shares is reset to an empty list before parsing, so a missing or empty array leaves
            // an empty list rather than null or entries from an earlier Unpack.
            shares = new ArrayList();
            SFSArray _shares = (SFSArray) p_data.GetSFSArray("shares");
            if( _shares != null && _shares.Size() > 0) {
            for( int i = 0; i < _shares.Size(); i++ ) {
                CShareS _item = new CShareS();
                _item.Unpack( _shares.GetSFSObject( i ) );
                shares.Add( _item );
            }
        }
        }
	}
}
