/// <summary>
/// A room row inside the rooms' CustomScrollArea; RoomsScreenUI keeps these as its rooms, and the
/// scroll area tweens them like the lobby's buttons.
/// </summary>
public class TweenedRoomScrollButton : RoomEntry
{
}
