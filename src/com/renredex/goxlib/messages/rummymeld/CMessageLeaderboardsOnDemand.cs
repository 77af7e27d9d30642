/*
 * Refreshes the four leaderboard lists (general, monthly and the two _me lists), filling each with
 * CLeaderS entries in array order. It mirrors the leaderboard part of CMessageSessionStart, but
 * here every array is checked for null and emptiness, so a null array leaves an empty ArrayList
 * instead of throwing.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummymeld;
using com.renredex.goxlib.model.api;


namespace com.renredex.goxlib.messages.rummymeld {

public class CMessageLeaderboardsOnDemand : SerializableSFSType, IQWebGLWrapper {

    public const	string			COMMAND_NAME		= "MSG_LOBBYONDEMAND";
    
    public ArrayList				leaderboards_general;
	public ArrayList				leaderboards_monthly;
	public ArrayList				leaderboards_monthly_me;
	public ArrayList				leaderboards_general_me;

	public					CMessageLeaderboardsOnDemand() {
	}

	public SFSObject Pack() {
		return new SFSObject();
	}

    public void					Unpack (ISFSObject p_data) {
		// One variable is reused for all four arrays. Each list is reassigned before its own read,
		// so a null array for one key does not affect the others.
		SFSArray _entriesData = null;
		
		leaderboards_general = new ArrayList();
		_entriesData = (SFSArray)p_data.GetSFSArray( "leaderboards_general" );
		if (_entriesData != null && _entriesData.Size () > 0) {
			// foreach casts each element to ISFSObject, so an element of any other type would
			// throw InvalidCastException.
			foreach ( ISFSObject itemData in _entriesData ) {
				CLeaderS lEntryS = new CLeaderS();
				lEntryS.Unpack( itemData );
				
				leaderboards_general.Add( lEntryS );
			}
		}
		
        // Here the array is read before the list is created. The order makes no difference, since
        // the list is always replaced and the guard only tests _entriesData.
        _entriesData = (SFSArray)p_data.GetSFSArray( "leaderboards_monthly" );
		leaderboards_monthly = new ArrayList();
        if (_entriesData != null && _entriesData.Size () > 0) {

        	foreach ( ISFSObject itemData in _entriesData ) {
				CLeaderS lEntryS = new CLeaderS();
				lEntryS.Unpack( itemData );
				
				leaderboards_monthly.Add( lEntryS );
			}
        
        }

		
		leaderboards_monthly_me = new ArrayList();
		_entriesData = (SFSArray)p_data.GetSFSArray( "leaderboards_monthly_me" );
		if (_entriesData != null && _entriesData.Size () > 0) {
			foreach ( ISFSObject itemData in _entriesData ) {
				CLeaderS lEntryS = new CLeaderS();
				lEntryS.Unpack( itemData );
				
				leaderboards_monthly_me.Add( lEntryS );
			}
		}
		
		
		leaderboards_general_me = new ArrayList();
		_entriesData = (SFSArray)p_data.GetSFSArray( "leaderboards_general_me" );
		if (_entriesData != null && _entriesData.Size () > 0) {
			foreach ( ISFSObject itemData in _entriesData ) {
				CLeaderS lEntryS = new CLeaderS();
				lEntryS.Unpack( itemData );
				
				leaderboards_general_me.Add( lEntryS );
			}
		}
    }
}
}
