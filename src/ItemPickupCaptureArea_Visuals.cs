/*
 * Drives the look of one item pickup capture area: a faint tinted circle sprite and a radial fill
 * image that shows capture progress. Awake finds the parent ItemPickupCaptureArea and the circle
 * sprite. createCaptureProgressCanvas must run before any progress or capture-circle colour call
 * has an effect: setCaptureProgress does nothing while the image is null, and
 * setCapture_circle_color needs the image to exist. After that, Update reads the area's progress
 * every frame, but only once the client is set up and the area is active.
 */
using UnityEngine;

public class ItemPickupCaptureArea_Visuals : MonoBehaviour
{
    //prefab
    public GameObject prefab_Canvas_ItemPickupCaptureArea_CaptureProgress;

    //components
    ItemPickupCaptureArea itemPickupCaptureArea;
    CircleCollider2D collider_trigger_area;
    SpriteRenderer spriteRenderer_trigger_area_circle;

    //vars
    //circle
    float spriteRenderer_trigger_area_circle_alpha = 50 / 255f;
    float spriteRenderer_capture_circle_alpha = 200 / 255f;

    //references
    Canvas canvas_captureProgress;
    UnityEngine.UI.Image image_captureProgress;
    


    void Awake()
    {
        //get components
        itemPickupCaptureArea = GetComponentInParent<ItemPickupCaptureArea>();
        // Relies on hierarchy order: the trigger collider must sit on the parent's first child.
        collider_trigger_area = transform.parent.GetChild(0).GetComponent<CircleCollider2D>();
        // The circle sprite must be this object's first child.
        spriteRenderer_trigger_area_circle= transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    void Start()
    {
    }

    public void createCaptureProgressCanvas()
    {
        // Parenting the canvas to this transform makes it move and turn with the visuals,
        // including rotateTransformToMatchCamera.
        GameObject go_captureProgress = Instantiate(prefab_Canvas_ItemPickupCaptureArea_CaptureProgress, transform.position, Quaternion.identity, this.transform);
        canvas_captureProgress = go_captureProgress.transform.GetComponent<Canvas>();

        // The fill image must be the canvas prefab's first child.
        image_captureProgress = canvas_captureProgress.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();

        // Sets the fill at once so it is correct before Update starts copying progress.
        setCaptureProgress(itemPickupCaptureArea.getCaptureProgress());
    }

    void Update()
    {
        // Both conditions must hold; an inactive area keeps whatever fill setActiveState or
        // activateNext last set.
        if(itemPickupCaptureArea.hasClientSetUp && itemPickupCaptureArea.getSyncVar_isAreaActive()){
            updateCaptureProgressVisual();
        }
    }

    public void rotateTransformToMatchCamera(){
        // Copies the camera's rotation so the visuals stay flat to the view.
        transform.rotation = CameraManager_InGame.cameraManager_InGame.getCamera().transform.rotation;
    }



    public void updateCaptureProgressVisual(){
        setCaptureProgress(itemPickupCaptureArea.getCaptureProgress());
    }

    /// <summary>
    /// fillAmount runs from 0 (empty) to 1 (full).
    /// </summary>
    public void setCaptureProgress(float progress){
        if(image_captureProgress != null){
            image_captureProgress.fillAmount = progress;
        }
    }

    public void setActiveState(bool isActive){
        // Hides the circle and empties the fill.
        if(!isActive){
            setEnableVisuals(false);
            setCaptureProgress(0);
        } else if(isActive){
            setEnableVisuals(true);
            setSpriteRenderer_trigger_area_circle_color(StaticColorVariables.color_item_pickup_capture_area_active);
        }

    }


    /// <summary>
    /// Marks an area as the next to go active: the circle is shown in the will-activate-next colour
    /// and the fill stays empty.
    /// </summary>
    public void activateNext(){
        setEnableVisuals(true);
        setSpriteRenderer_trigger_area_circle_color(StaticColorVariables.color_item_pickup_capture_area_will_activate_next);
        setCaptureProgress(0);
    }

    public void setEnableVisuals(bool isEnableVisuals){
        spriteRenderer_trigger_area_circle.enabled = isEnableVisuals;
    }

    public void setSpriteRenderer_trigger_area_circle_color(Color color){
        // Only RGB is taken from the argument; alpha is always the fixed faint value.
        spriteRenderer_trigger_area_circle.color = new Color(color.r, color.g, color.b, spriteRenderer_trigger_area_circle_alpha);
    }

    public void setCapture_circle_color(Color color){
        // Uses 200/255 ≈ 0.78 alpha, which is much more opaque than the trigger circle.
        image_captureProgress.color = new Color(color.r, color.g, color.b, spriteRenderer_capture_circle_alpha);
    }



     public void updateFriendlyEnemyColors(){
        // Friendly colour when a friendly player is capturing, otherwise the enemy colour.
        if(itemPickupCaptureArea.getIsFriendlyPlayerCapturing()){
            setCapture_circle_color(StaticColorVariables.color_item_pickup_capture_circle_friendly);
        } else {
            setCapture_circle_color(StaticColorVariables.color_item_pickup_capture_circle_enemy);
        }
     }





}
