/// <summary>
/// Serializable data for one out-of-map-bounds area: a position and a rotation, plus the offset and
/// size of its box collider.
/// </summary>
[System.Serializable]
public class MapData3_OutsideMapBoundsAreaData {
    public Vector2_Serializable position;
    public float rotation;
    public Vector2_Serializable boxColliderOffset;
    public Vector2_Serializable boxCollider2DSize;


    public MapData3_OutsideMapBoundsAreaData(Vector2_Serializable position, float rotation, Vector2_Serializable boxColliderOffset, Vector2_Serializable boxCollider2DSize) {
        this.position = position;
        this.rotation = rotation;
        this.boxColliderOffset = boxColliderOffset;
        this.boxCollider2DSize = boxCollider2DSize;
    }

    /// <summary>
    /// Leaves every field at its default, for serializers that need a parameterless constructor.
    /// </summary>
    public MapData3_OutsideMapBoundsAreaData(){
        
    }
}
