/*
 * Carries a money amount, a total bonus and a list of shares. Unpack reads the two longs, then
 * turns each element of the shares array into a CShareS, in array order.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageIngameShare : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_INGAME_SHARE";
    
    public long						money;
	public long						total_bonus;
	public ArrayList				shares;

	public					CMessageIngameShare() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

	public void					Unpack (ISFSObject p_data) {
		money = p_data.GetLong( "money" );
		total_bonus = p_data.GetLong( "total_bonus" );

		// The list is reset first and only filled from a non-null, non-empty array, so shares is
		// an empty list, never null, when no entries arrive.
		shares = new ArrayList();
		SFSArray sharesData = (SFSArray)p_data.GetSFSArray( "shares" );
		if (sharesData != null && sharesData.Size () > 0) {
			for ( int t = 0 ; t < sharesData.Size() ; ++t ) {
				CShareS shareS = new CShareS();
				shareS.Unpack( sharesData.GetSFSObject( t ) );
				
				shares.Add( shareS );
			}
		}
    }
}
}
