/// <summary>
/// Moves a mirror line over the building grid in half-cell steps, along x for vertical mirroring
/// and along y otherwise. createMirroringSteps sizes cells from the step container, places a marker
/// for each inner column, sets the step count and centers the line; setIsMirroring_Vertical must
/// come first, since size and layout depend on the axis. A press, accepted only while mirroring is
/// active, makes Update map the cursor to a step each frame until release, moving the line and
/// refreshing the manager's hovered cells. The on/off state goes to PlayerPrefs, and the Engine
/// inventory group disables mirroring.
/// </summary>
public class GridMirroringTool : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject prefab_ShipBuilder_MirroringTool_step;

    private ShipBuilder_BuildingGridManager buildingGridManager;

    /// <summary>
    /// True moves the line along x over the columns; false moves it along y.
    /// </summary>
    private bool isMirroring_Vertical = true;

    /// <summary>
    /// Set by OnPointerDown and cleared by OnPointerUp. While it is true, Update tracks the cursor
    /// every frame.
    /// </summary>
    private bool isListeningForPointerUp;

    private int grid_columns;

    /// <summary>
    /// False until Start. Before then, setMirroringActivated only stores and saves the flag, and
    /// Start applies it to the line images once.
    /// </summary>
    private bool hasFinishedSettingUp = false;

    /// <summary>
    /// Length of one grid cell along the mirror axis. It stays zero until createMirroringSteps
    /// computes it.
    /// </summary>
    private float cellSize;

    private UnityEngine.Canvas canvas_buildingGrid;

    private UnityEngine.RectTransform rt_mirroringTool;
    private UnityEngine.RectTransform rt_stepsContainer;

    private UnityEngine.RectTransform rt_mirroringLine;
    private UnityEngine.UI.Image image_mirroringLine_arrow;
    private UnityEngine.UI.Image image_mirroringLine_line;

    /// <summary>
    /// Equals (columns - 2) * 2, and positions run from 0 to this value inclusive. Step 0 lies one
    /// cell in from the start, and the last step lies one cell before the far end.
    /// </summary>
    private int numberOfSteps;

    private int selectedStepNumber;

    private bool isMirroringActivated;

    private void Awake()
    {
        // Expects to sit two levels below the object that carries both the grid manager and its
        // canvas.
        buildingGridManager = transform.parent.parent.GetComponent<ShipBuilder_BuildingGridManager>();
        canvas_buildingGrid = transform.parent.parent.GetComponent<UnityEngine.Canvas>();

        rt_mirroringTool = transform.GetComponent<UnityEngine.RectTransform>();

        rt_stepsContainer = transform.GetChild(0).GetComponent<UnityEngine.RectTransform>();

        rt_mirroringLine = transform.GetChild(1).GetComponent<UnityEngine.RectTransform>();
        // The line image is a child of the arrow, which is a child of the line holder.
        image_mirroringLine_arrow = rt_mirroringLine.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
        image_mirroringLine_line = image_mirroringLine_arrow.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
    }

    private void Start()
    {
        hasFinishedSettingUp = true;
        updateShouldMirroringLineShow();
    }

    public void setIsMirroring_Vertical(bool isMirroring_Vertical)
    {
        this.isMirroring_Vertical = isMirroring_Vertical;
    }

    private void Update()
    {
        updateListeningForPointerUp();
    }

    public void updateListeningForPointerUp()
    {
        if (!isListeningForPointerUp)
            return;

        UnityEngine.Vector2 localCursor;
        // Converts the mouse position into the tool's local space through the grid canvas's
        // camera.
        UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(rt_mirroringTool, UnityEngine.Input.mousePosition, canvas_buildingGrid.worldCamera, out localCursor);

        int selectedStepNumber;

        if (isMirroring_Vertical)
        {
            // Maps the cursor to a half-cell step, measured one cell in from the tool's left edge;
            // adding a quarter cell rounds to the nearest step. With cellSize 40, width 400 and
            // the cursor at x = 0: (0 - 40 + 10 + 200) / 20 = 8.5, truncated to 8, the middle step
            // of a 10-column grid.
            selectedStepNumber = (int)((localCursor.x - cellSize + (cellSize / 4) + (rt_mirroringTool.rect.width / 2)) / (cellSize / 2));
        }
        else
        {
            // Y is negated because steps run downward from the top, matching the negative
            // positions in setSelectedStepNumber.
            selectedStepNumber = (int)((-localCursor.y - cellSize + (cellSize / 4) + (rt_mirroringTool.rect.height / 2)) / (cellSize / 2));
        }

        // Clamping pins the line at the first or last step when the cursor goes past either end.
        if (selectedStepNumber < 0)
            selectedStepNumber = 0;
        else if (selectedStepNumber > numberOfSteps)
            selectedStepNumber = numberOfSteps;

        // Only a changed step moves the line and refreshes the hovered cells, so holding still
        // does not refresh every frame.
        if (getSelectedStepNumber() != selectedStepNumber)
        {
            setSelectedStepNumber(selectedStepNumber);
            buildingGridManager.refreshHoveredBuildingGridCells();
        }
    }

    public void setSelectedStepNumber(int selectedStepNumber)
    {
        this.selectedStepNumber = selectedStepNumber;

        if (isMirroring_Vertical)
        {
            // Each step adds half a cell to a one-cell start. With cellSize 40 and step 8: 40 + 8
            // * 20 = 200.
            rt_mirroringLine.anchoredPosition = new UnityEngine.Vector2(cellSize + (selectedStepNumber * (cellSize / 2)), 0);
        }
        else
        {
            rt_mirroringLine.anchoredPosition = new UnityEngine.Vector2(0, -cellSize - (selectedStepNumber * (cellSize / 2)));
        }
    }

    public void createMirroringSteps(int grid_columns)
    {
        this.grid_columns = grid_columns;

        // Cells are spread evenly over the container's extent on the mirror axis.
        if (isMirroring_Vertical)
            cellSize = rt_stepsContainer.rect.width / (grid_columns);
        else
            cellSize = rt_stepsContainer.rect.height / (grid_columns);


        numberOfSteps = ((this.grid_columns - 2) * 2);
        // Starts at the middle step; for example, 10 columns give 16 steps and start at step 8.
        setSelectedStepNumber(numberOfSteps / 2);

        for (int gridColumn = 0; gridColumn < grid_columns; gridColumn++)
        {
            if (gridColumn == 0 || gridColumn == (grid_columns - 1))
            {
                //Skip the first and last column
                continue;
            }
            else
            {
                if (isMirroring_Vertical)
                {
                    UnityEngine.GameObject gridCell_Instantiated = UnityEngine.GameObject.Instantiate(prefab_ShipBuilder_MirroringTool_step, rt_stepsContainer);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(cellSize, cellSize);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(.5f, 0);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(.5f, 0);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(.5f, 0);
                    // Centers the marker on its column, measured from the container's middle. With
                    // width 400 and cellSize 40, column 1 lands at 40 - 200 + 20 = -140.
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2((gridColumn * cellSize) - (rt_stepsContainer.rect.width / 2) + (cellSize / 2), 0);
                }
                else
                {
                    UnityEngine.GameObject gridCell_Instantiated = UnityEngine.GameObject.Instantiate(prefab_ShipBuilder_MirroringTool_step, rt_stepsContainer);
                    // A quarter turn for the horizontal layout, keeping the tool's own x and y
                    // angles.
                    gridCell_Instantiated.transform.eulerAngles = new UnityEngine.Vector3(this.transform.eulerAngles.x,
                                                                                          this.transform.eulerAngles.y,
                                                                                          90);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(cellSize, cellSize);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(1, .5f);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(1, .5f);
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(.5f, 0);
                    // Columns run top to bottom. With height 400 and cellSize 40, column 1 lands
                    // at -40 + 200 - 20 = 140.
                    gridCell_Instantiated.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0, -(gridColumn * cellSize) + (rt_stepsContainer.rect.height / 2) - (cellSize / 2));
                }
            }
        }
    }

    public void OnPointerDown()
    {
        // Presses are ignored while mirroring is off or unavailable, so tracking never starts.
        if (!getIsMirroringActivated())
            return;

        setIsListeningForPointerUp(true);
    }

    public void OnPointerUp()
    {
        if (isListeningForPointerUp)
        {
            setIsListeningForPointerUp(false);
        }
    }

    public void setIsListeningForPointerUp(bool isListeningForPointerUp)
    {
        this.isListeningForPointerUp = isListeningForPointerUp;
    }

    public bool getIsMirroringActivated()
    {
        // While the Engine inventory group is selected, mirroring reports off whatever the stored
        // flag says. A null anywhere in the chain falls back to the stored flag.
        if (buildingGridManager != null
        && buildingGridManager.getShipBuilderManager() != null
        && buildingGridManager.getShipBuilderManager().getShipBuilderInventory() != null
        && buildingGridManager.getShipBuilderManager().getShipBuilderInventory().getSelected_ShipBuilder_InventoryGroup() != null
        && buildingGridManager.getShipBuilderManager().getShipBuilderInventory().getSelected_ShipBuilder_InventoryGroup().inventoryGroupNumber == InventoryGroupType.Engine)
        {
            return false;
        }

        return isMirroringActivated;
    }

    public void setMirroringActivated(bool isActivate)
    {
        this.isMirroringActivated = isActivate;

        if (isMirroring_Vertical)
        {
            // Each axis saves to its own PlayerPrefs key, 1 for on and 0 for off.
            UnityEngine.PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_IsVerticalMirror_Toggled, isActivate ? 1 : 0);
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_ShipBuilder_IsHorizontalMirror_Toggled, isActivate ? 1 : 0);
        }

        if (hasFinishedSettingUp)
        {
            updateShouldMirroringLineShow();
        }
    }

    public void updateShouldMirroringLineShow()
    {
        // Same Engine check as getIsMirroringActivated: the arrow and line are hidden then, and
        // otherwise they follow the stored flag.
        if (buildingGridManager != null
        && buildingGridManager.getShipBuilderManager() != null
        && buildingGridManager.getShipBuilderManager().getShipBuilderInventory() != null
        && buildingGridManager.getShipBuilderManager().getShipBuilderInventory().getSelected_ShipBuilder_InventoryGroup() != null
        && buildingGridManager.getShipBuilderManager().getShipBuilderInventory().getSelected_ShipBuilder_InventoryGroup().inventoryGroupNumber == InventoryGroupType.Engine)
        {
            image_mirroringLine_arrow.enabled = false;
            image_mirroringLine_line.enabled = false;
        }
        else
        {
            image_mirroringLine_arrow.enabled = isMirroringActivated;
            image_mirroringLine_line.enabled = isMirroringActivated;
        }
    }


    public int getSelectedStepNumber()
    {
        return selectedStepNumber;
    }
}
