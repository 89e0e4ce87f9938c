/// <summary>
/// Pairs a player ID with a ship ID; both are fixed after construction.
/// </summary>
public struct SelectedShipStruct {

	public ulong playerID;
	public ulong shipID;


	public SelectedShipStruct (ulong playerID, ulong shipID) {
		this.playerID = playerID;
		this.shipID = shipID;
	}


}
