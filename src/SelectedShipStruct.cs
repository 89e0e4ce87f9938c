/// <summary>
/// Pairs a player ID with a ship ID; both are fixed after construction.
/// </summary>
public readonly struct SelectedShipStruct {

	public readonly ulong playerID;
	public readonly ulong shipID;


	public SelectedShipStruct (ulong playerID, ulong shipID) {
		this.playerID = playerID;
		this.shipID = shipID;
	}


}
