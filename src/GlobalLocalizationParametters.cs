using UnityEngine;
using I2.Loc;

using TMPro;

// ======================================== //
// SyneVo Global Localization Parameters (GlobalLocalizationParameters.cs)
// -------------------------------------------
// Class extends I2 SDK's 'RegisterGlobalParameters'
// in order to return the player, winner and
// refuser names used in notification messages.
// ======================================== //

public class GlobalLocalizationParametters : RegisterGlobalParameters {

	public GlobalLocalizationParametters () {

	}

	public override string GetParameterValue(string ParamName)
	{
		// Names other than PLAYER, WINNER and REFUSER return null.
		string param = null;
		Util.Log ("GetParameterValue "+ParamName);
		switch (ParamName) {
		case "PLAYER":
			param = Overlord.Instance.GetCurrentPlayerName();
			break;
		case "WINNER":
			param = Overlord.Instance.GetWinnersNames();
			break;
		case "REFUSER":
			param = Overlord.Instance.GetRefuserName();
			break;
		}
		return param;
	}



}
