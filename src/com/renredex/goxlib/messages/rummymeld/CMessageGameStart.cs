/*
 * Marks the start of a game with a seconds count and a list of per-player money updates. Unpack
 * reads seconds, then converts each element of money_updates into a CPlayerMoneyUpdateS, keeping
 * array order.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageGameStart : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_GAME_START";

    public int						seconds;
	public ArrayList				money_updates;

	public				CMessageGameStart() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		seconds = p_data.GetInt( "seconds" );

		// The list is recreated on each call, so updates from an earlier message never remain.
		money_updates = new ArrayList();
		
		// If "money_updates" is missing the loop throws, so the server must always send it, even empty.
		SFSArray moneyData = (SFSArray)p_data.GetSFSArray( "money_updates" );
		for ( int t = 0 ; t < moneyData.Size() ; ++t ) {
			CPlayerMoneyUpdateS playermoneyupdateS = new CPlayerMoneyUpdateS();
			playermoneyupdateS.Unpack( moneyData.GetSFSObject( t ) );
		
			money_updates.Add( playermoneyupdateS );
		}
    }
}
}
