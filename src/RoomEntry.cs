/*
 * Shows one room in a list and turns a click on it into a join request. Assigning Data fills the
 * cost, bet, id, localized name and player texts in one go. SetPlayers later refreshes only the
 * player count. A click dispatches a JoinRoom event that carries this entry, so listeners can read
 * its id and minimum cost.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;


	/// <summary>
	/// Holds information about a single room.
	/// </summary>
	public class RoomEntry : MonoBehaviour , IPointerClickHandler
	{
				//UI elements
				public TMPro.TextMeshProUGUI IDDisplay;
				public TMPro.TextMeshProUGUI NameDisplay;
				public TMPro.TextMeshProUGUI PlayersDisplay;
                public TMPro.TextMeshProUGUI BetDisplay;
                public TMPro.TextMeshProUGUI MinimumCostDisplay;
				/// <summary>
				/// Created empty on first read through Data, so the getters never return null.
				/// </summary>
				private RoomData _roomData;

				/// <summary>
				/// Initializes a new instance of the <see cref="RoomEntry"/> class.
				/// </summary>
				public RoomEntry()
				{

				}

				/// <summary>
				/// Gets or sets the room data.
				/// </summary>
				/// <value>The data.</value>
				public RoomData Data
				{
					get
					{
						if (_roomData == null)
						{
							_roomData = new RoomData();
						}
						return _roomData;
					}
					// The value must not be null: the setter reads its fields right away to fill
					// every display.
					set
					{
						_roomData = value;

                        // Amounts are shown with the dollar symbol and passed through
                        // Util.NumeralCommaSplit.
                        MinimumCostDisplay.text = DataValues.DOLLAR_SYMBOL + Util.NumeralCommaSplit(_roomData.MinimumCost);
                        BetDisplay.text = DataValues.DOLLAR_SYMBOL + Util.NumeralCommaSplit(_roomData.Bet);
						IDDisplay.text = string.Empty + Data.ID;
						// The name comes from localization under the room-name key plus the id, so
						// rooms with the same id share a name.
						NameDisplay.text = ScriptLocalization.Get(DataValues.STR_ROOM_NAME + Data.ID);

						SetPlayersTexts(Data.Players);
					}
				}

			private void SetPlayersTexts(int players)
			{
				//Use different colors and strings for the PlayersDisplay.
				if (players <= 20)
				{
					// Three tiers: 20 or fewer uses the free colour, 21 up to one below the
					// maximum the filling-up colour, the maximum or above the full colour. Only
					// the count sits inside the colour tag, so with 25 players the text reads
					// "25/max" with 25 in the filling-up colour.
					PlayersDisplay.text = string.Format("<color="  +DataValues.ROOM_FREE_COLOR_HEX + ">{0}</color>/{1}", players, DataValues.ROOMS_MAX_PLAYERS);
				}
				else if (players > 20 && players < DataValues.ROOMS_MAX_PLAYERS)
				{
                    PlayersDisplay.text = string.Format("<color=" + DataValues.ROOM_FILLING_UP_COLOR_HEX + ">{0}</color>/{1}", players, DataValues.ROOMS_MAX_PLAYERS);
				}
				else
				{
                    PlayersDisplay.text = string.Format("<color=" + DataValues.ROOM_FULL_COLOR_HEX + ">{0}</color>/{1}", players, DataValues.ROOMS_MAX_PLAYERS);
				}
			}

            public virtual void OnPointerClick(PointerEventData eventData)
            {
                // Any click on the entry joins the room; CallClick lets code trigger the same path
                // without a pointer event.
                CallClick();
            }

            /// <summary>
            /// Clicks the room.
            /// </summary>
            public void CallClick()
            {
                Util.Log("|| ROOM CLICKED! : " + Data.ID + " ||"); 

                LocalEventDispatcher.DispatchEvent_JoinRoom(this);
            }

			public void SetPlayers(int roomPlayers)
			{
				// Updates only the player count and its text; the other displays keep what the
				// last Data assignment wrote.
				Log(" SetPlayers: " + roomPlayers);
				Data.Players = roomPlayers;
				SetPlayersTexts(Data.Players);
			}

			private void Log(string s)
			{
				if(Data != null)
				{
					Util.Log("Room " + Data.ID + " " + s);
				}
				else
				{
					Util.Log("Room " + this.name + " "  + s + " | ROOM DATA NULL |");
				}

			}

			public int GetID()
			{
				return Data.ID;
			}

			public int GetMinimumCost()
			{
				return Data.MinimumCost;
			}
	}
