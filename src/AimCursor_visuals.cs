/*
 * Draws an aim cursor with the Drawing library's in-game XY drawing each time update_visuals is
 * called. A translucent black shadow pass draws an outer circle, scaled by the given x scale, and
 * a small fixed inner circle. The same two circles are then redrawn thinner in a color picked from
 * the state last passed to Set_Color_State.
 */
using UnityEngine;
using Drawing;

public class AimCursor_visuals : MonoBehaviour
{
    /// <summary>
    /// Outer circle radius at scale 1; update_visuals multiplies it by localScale.x only, so a
    /// scale of (2, 1) gives radius 7.4 and the y scale is ignored.
    /// </summary>
    float base_Size = 3.7f;

    Vector3 currentScale;
    UnityEngine.Color current_color;
    UnityEngine.Color color_green_ish = new(57f / 255f, 255f / 255f, 20f / 255f, 255f / 255f);
    UnityEngine.Color color_green_ish2 = new(76f / 255f, 187f / 255f, 23f / 255f, 255f / 255f);

    public static float aim_cursor_cross_size = 1f;
    public static float aim_cursor_cross_line_width = 1f;
    public static float aim_cursor_cross_line_width_shadow = 2f;
    public static float aim_cursor_circle_line_width = 1.2f;
    public static float aim_cursor_circle_line_width_shadow = 2f;
    public static float aim_cursor_color_alpha = 1f;
    public static float aim_cursor_color_alpha_shadow = 200f/255; // alpha = 0-1

    ENUM_AIM_CURSOR_COLOR_STATE enum_AIM_CURSOR_COLOR_STATE;


    private void Awake()
    {
        current_color = new();
    }

    public void update_visuals(UnityEngine.Vector3 position, Vector3 localScale)
    {
        currentScale = localScale;

        current_color = UnityEngine.Color.black;
        // 200/255 is about 0.78, so the shadow is a slightly see-through black.
        current_color.a = aim_cursor_color_alpha_shadow;


        using (Draw.ingame.xy.WithLineWidth(aim_cursor_circle_line_width_shadow))
        {
            Draw.ingame.xy.Circle(
                position,
                base_Size * (currentScale.x),
                current_color
            );
        }

        // The shadow inner ring is drawn at width 2 while the foreground one uses width 1, so a
        // dark rim shows around the colored ring.
        using (Draw.ingame.xy.WithLineWidth(2f))
        {
            Draw.ingame.xy.Circle(
                position,
                .5f,
                current_color
            );
        }


        // A state matching neither branch leaves current_color black from the shadow pass, so the
        // foreground circles are drawn black at full alpha.
        if (enum_AIM_CURSOR_COLOR_STATE == ENUM_AIM_CURSOR_COLOR_STATE.NEUTRAL)
        {
            current_color = UnityEngine.Color.white;
        }
        else if (enum_AIM_CURSOR_COLOR_STATE == ENUM_AIM_CURSOR_COLOR_STATE.WEAPON_CAN_FIRE_AT_CURSOR)
        {
          current_color = UnityEngine.Color.green;
        }


        // Set after the color choice because the black fallback would otherwise keep the shadow
        // alpha.
        current_color.a = aim_cursor_color_alpha;

        using (Draw.ingame.xy.WithLineWidth(aim_cursor_circle_line_width))
        {
            Draw.ingame.xy.Circle(
                position,
                base_Size * (currentScale.x),
                current_color
            );
        }

        using (Draw.ingame.xy.WithLineWidth(1f))
        {
            Draw.ingame.xy.Circle(
                position,
                .5f,
                current_color
            );
        }
    }


    public void Set_Color_State(ENUM_AIM_CURSOR_COLOR_STATE enum_AIM_CURSOR_COLOR_STATE)
    {
        this.enum_AIM_CURSOR_COLOR_STATE = enum_AIM_CURSOR_COLOR_STATE;
    }
}
