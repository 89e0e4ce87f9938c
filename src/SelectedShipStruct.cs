/// <summary>
/// Pairs a player ID with a ship ID; both are set by the constructor.
/// </summary>
public struct SelectedShipStruct {

	public ulong playerID;
	public ulong shipID;


	public SelectedShipStruct (ulong playerID, ulong shipID) {
		this.playerID = playerID;
		this.shipID = shipID;
	}


}
