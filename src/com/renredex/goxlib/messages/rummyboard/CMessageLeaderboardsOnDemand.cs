using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.rummyboard;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.messages.rummyboard {
	/// <summary>
	/// A message that is sent to the client detailing all the leader boards data on demand (Request) for the leader board screen shown to the player.
    /// This message is unique to the player that requested it.
	/// </summary>
	public class CMessageLeaderboardsOnDemand : SerializableSFSType, IQWebGLWrapper {
		/// <summary>
		/// Reply to a leaderboard request, sent only to the player who asked. All four lists hold
		/// CLeaderS entries.
		/// </summary>
		public const string COMMAND_NAME = "MSG_LOBBYONDEMAND";
		public ArrayList leaderboards_general;
		public ArrayList leaderboards_monthly;
		public ArrayList leaderboards_monthly_me;
		public ArrayList leaderboards_general_me;

		public SFSObject Pack() {
			return null;
		}

		public void Unpack( ISFSObject p_data ) {
			leaderboards_general = new ArrayList();
			// Each array is enumerated in order, so the rank order from the server is kept. A
			// missing array is not expected here.
			foreach( ISFSObject _item in p_data.GetSFSArray( "leaderboards_general" ) ) {
                CLeaderS _itemCLeaderS = new CLeaderS();
                _itemCLeaderS.Unpack( _item );
				leaderboards_general.Add( _itemCLeaderS );
			}
			leaderboards_monthly = new ArrayList();
			foreach( ISFSObject _item in p_data.GetSFSArray( "leaderboards_monthly" ) ) {
                CLeaderS _itemCLeaderS = new CLeaderS();
                _itemCLeaderS.Unpack( _item );
				leaderboards_monthly.Add( _itemCLeaderS );
			}
			leaderboards_monthly_me = new ArrayList();
			// The "_me" lists hold the requesting player's own entries, kept apart from the
			// general boards.
			foreach( ISFSObject _item in p_data.GetSFSArray( "leaderboards_monthly_me" ) ) {
                CLeaderS _itemCLeaderS = new CLeaderS();
                _itemCLeaderS.Unpack( _item );
				leaderboards_monthly_me.Add( _itemCLeaderS );
			}
			leaderboards_general_me = new ArrayList();
			foreach( ISFSObject _item in p_data.GetSFSArray( "leaderboards_general_me" ) ) {
                CLeaderS _itemCLeaderS = new CLeaderS();
                _itemCLeaderS.Unpack( _item );
				leaderboards_general_me.Add( _itemCLeaderS );
			}
		}
	}
}
