/*
 * Each frame, a map-maker pointer object moves to the cursor's world position and tracks which
 * selectable map objects its triggers overlap. When a drag begins, an anchor transform is detached
 * where the press happened. A box collider is then centred and stretched between that anchor and
 * the pointer. While dragging, objects that enter are selected through the map maker manager, and
 * objects whose last overlap ends are deselected. setAnchorDraggingSelectionBox(true) starts a
 * drag. Passing false reattaches the anchor and shrinks the box back to its minimum square.
 */
using System.Collections.Generic;
using UnityEngine;

public class Follow_Pointer_Object_MapMaker : MonoBehaviour
{
    

    // ░░░░░░░░░░░░ VARIABLES ░░░░░░░░░░░░

    [SerializeField]
    private Transform transform_Dragging_MapObjects_Parent = null;

    // selection box stuff
    [SerializeField]
    private Transform transform_Anchor_dragging_selection_box = null;
    [SerializeField]
    private Transform transform_selectionBoxCollider = null;

    // this pointer own transform
    private Vector3 cursorWorldPosition;

    // list hovered held object
    public List<MapMaker_WorldMapObject> list_hoveredMapOjects = null;

    private bool isDraggingSelectionBox = false;

    /// <summary>
    /// Lower bound for both box axes, so the box never collapses to zero. It is used at Start,
    /// during a drag and on reset, so a click without movement still covers a 0.2 by 0.2 area.
    /// </summary>
    private float selectionBoxCollider_minScale = 0.2f; 



    // ░░░░░░░░░░░░ AWAKE & START ░░░░░░░░░░░░

    private void Awake()
    {
        list_hoveredMapOjects = new List<MapMaker_WorldMapObject>();
    }

    private void Start()
    {
        // The box starts as the minimum square, before any drag has set its size.
        transform_selectionBoxCollider.localScale = new Vector2(selectionBoxCollider_minScale, selectionBoxCollider_minScale);
    }

    // ░░░░░░░░░░░░ UPDATE ░░░░░░░░░░░░

    void Update()
    {
        // Position is updated first, so the scale and centre computed next use this frame's
        // pointer position rather than last frame's.
        setPosition_to_follow_pointer();
        setSelectionBoxScale();
        setSelectionBoxColliderPosition();
    }

    // ░░░░░░░░░░░░ OTHER ░░░░░░░░░░░░

    public void setPosition_to_follow_pointer()
    {
        // If GameMaster.GM or its game manager is missing, the pointer keeps its previous
        // position.
        if (GameMaster.GM != null)
            if (GameMaster.GM.getGameManager() != null)
            {
                cursorWorldPosition = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(GameMaster.GM.cursorScreenPosition);

                // Only x and y follow the cursor. z is forced to 1, whatever depth
                // ScreenToWorldPoint returned.
                this.transform.position = new Vector3(cursorWorldPosition.x, cursorWorldPosition.y, 1);
            }
    }

    public void setSelectionBoxColliderPosition() {

        if (isDraggingSelectionBox)
        {
            // The collider is centred at the midpoint between anchor and pointer. For example,
            // anchor (2,4) and pointer (6,0) give a centre of (2+4/2, 4-4/2) = (4,2).
            transform_selectionBoxCollider.position = new Vector2(transform_Anchor_dragging_selection_box.position.x + (this.transform.position.x - transform_Anchor_dragging_selection_box.position.x) / 2,
                                                                  transform_Anchor_dragging_selection_box.position.y + (this.transform.position.y - transform_Anchor_dragging_selection_box.position.y) / 2);
        }
    }

    public void setSelectionBoxScale() {

        if (isDraggingSelectionBox)
        {
            // Each axis is set to the absolute distance between pointer and anchor, then raised to
            // the minimum. For example, anchor (2,4) and pointer (2.1,1) give x = 0.1, which
            // becomes 0.2, and y = 3, so the scale is (0.2, 3).
            float xSize = Mathf.Abs(this.transform.position.x - transform_Anchor_dragging_selection_box.position.x);
            float ySize = Mathf.Abs(this.transform.position.y - transform_Anchor_dragging_selection_box.position.y);

            if (xSize < selectionBoxCollider_minScale)
                xSize = selectionBoxCollider_minScale;

            if (ySize < selectionBoxCollider_minScale)
                ySize = selectionBoxCollider_minScale;

            transform_selectionBoxCollider.localScale = new Vector2(xSize, ySize);
        }
    }

    /// <summary>
    /// Returns true as soon as any hovered entry reports itself selected. It returns false for an
    /// empty list.
    /// </summary>
    public bool isHoveringMapObject_that_is_selected() {

        for (int i = 0; i < list_hoveredMapOjects.Count; i++) {

            if (list_hoveredMapOjects[i].getIsSelected())
                return true;
        }

        return false;
    }

    public void setAnchorDraggingSelectionBox(bool isAnchor)
    {

        isDraggingSelectionBox = isAnchor;

        // Starting a drag clears the previous selection before anything new is selected. It then
        // detaches the anchor; assigning Transform.parent keeps the world position, so the anchor
        // stays at the press point.
        if (isAnchor)
        {
            GameMaster.GM.getMapMakerManager().deSelectAllMapObjects();
            transform_Anchor_dragging_selection_box.parent = null;

            // inelegant fix; when pressing mouse without moving the cursor it would not select the hovered item ( which is the main overall intention
            for (int i = 0; i < list_hoveredMapOjects.Count; i++)
            {
                // Because the list can hold duplicates, the same object may be passed to
                // setSelectMapObject more than once here.
                GameMaster.GM.getMapMakerManager().setSelectMapObject(list_hoveredMapOjects[i]);
            }
        }

       else if (!isAnchor)
        {
            transform_Anchor_dragging_selection_box.parent = this.transform;
            transform_Anchor_dragging_selection_box.localPosition = new Vector3(0, 0, 0);

            transform_selectionBoxCollider.localPosition = new Vector3(0, 0, 0);
            transform_selectionBoxCollider.localScale = new Vector2(selectionBoxCollider_minScale, selectionBoxCollider_minScale);
        }
    }

    /// <summary>
    /// The object's own component is checked first. Failing that, a collider part is mapped to its
    /// main object. Anything with neither component is ignored.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // main object
        if (collision.gameObject.GetComponent<MapMaker_WorldMapObject>() != null)
        {
            doOnTriggerEnter_WorldMapObject(collision.gameObject.GetComponent<MapMaker_WorldMapObject>());
        }
        // are colliders
        else if (collision.gameObject.GetComponent<MapMaker_WorldMapObject_Collider>() != null)
        {
            doOnTriggerEnter_WorldMapObject(collision.gameObject.GetComponent<MapMaker_WorldMapObject_Collider>().get_main_MapMaker_WorldMapObject());
        }
        // object instantiated game object
        else
        {

        }
    }

    public void doOnTriggerEnter_WorldMapObject(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    {
        // Objects that cannot be selected never enter the list. Their exits are therefore skipped,
        // because OnTriggerExit2D only handles objects the list contains.
        if (mapMaker_WorldMapObject.getCanBeSelected())
        {
            list_hoveredMapOjects.Add(mapMaker_WorldMapObject);

            if (isDraggingSelectionBox)
            {
                GameMaster.GM.getMapMakerManager().setSelectMapObject(mapMaker_WorldMapObject);
            }
        }
    }



    public void doOnTriggerExit_WorldMapObject(MapMaker_WorldMapObject mapMaker_WorldMapObject)
    { 
            list_hoveredMapOjects.Remove(mapMaker_WorldMapObject);

            // Deselection waits until the last overlap of that object is gone. An object with two
            // overlapping colliders stays selected after one of them leaves, because one entry
            // remains.
            if (isDraggingSelectionBox && !list_hoveredMapOjects.Contains(mapMaker_WorldMapObject))
            {
                GameMaster.GM.getMapMakerManager().setDeselectMapObject(mapMaker_WorldMapObject);
            }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // main object
        if (collision.gameObject.GetComponent<MapMaker_WorldMapObject>() != null && list_hoveredMapOjects.Contains(collision.gameObject.GetComponent<MapMaker_WorldMapObject>()))
        {
            doOnTriggerExit_WorldMapObject(collision.gameObject.GetComponent<MapMaker_WorldMapObject>());
        }
        // are colliders
        else if (collision.gameObject.GetComponent<MapMaker_WorldMapObject_Collider>() != null && list_hoveredMapOjects.Contains(collision.gameObject.GetComponent<MapMaker_WorldMapObject_Collider>().get_main_MapMaker_WorldMapObject()))
        {
            doOnTriggerExit_WorldMapObject(collision.gameObject.GetComponent<MapMaker_WorldMapObject_Collider>().get_main_MapMaker_WorldMapObject());
        }
        // object instantiated game object
        else
        {

        }
    }



    // ░░░░░░░░░░░░ SETTERS/GETTERS ░░░░░░░░░░░░

    public List<MapMaker_WorldMapObject> getList_hoveredMapOjects()
    {
        return list_hoveredMapOjects;
    }

    /// <summary>
    /// Returned to callers only; nothing in this class reads or moves this transform.
    /// </summary>
    public Transform getTransform_Dragging_MapObjects_Parent() {
        return transform_Dragging_MapObjects_Parent;
    }
}
