/// <summary>
/// Plain data for one room: id, name, player count (zero until set), bet and minimum cost.
/// RoomEntry reads these fields to fill its display texts.
/// </summary>
public class RoomData
{
	private int _id;
	private string _name;
	private int _players = 0;
	private int _bet;
    private int _minimumCost;

	public RoomData()
	{
		
	}

    public int MinimumCost
    {
        get { return _minimumCost; }
        set { _minimumCost = value; }
    }

    public int Bet
    {
        get { return _bet; }
        set { _bet = value; }
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public int ID
    {
        get { return _id; }
        set { _id = value; }
    }

    public int Players
    {
        get { return _players; }
        set { _players = value; }
    }
}
