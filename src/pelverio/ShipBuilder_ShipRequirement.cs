/*
 * Shows one ship requirement line with a status icon: the text turns green with the circle image
 * when met, red with the cross image when not. Hiding turns off the text and both images; while
 * hidden, Set_is_requirement_met still recolors the text but leaves the images off, and showing
 * again restores the text only, so the icons return on the next requirement update.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class ShipBuilder_ShipRequirement : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text tmp_text;
        [SerializeField]
        private LocalizationParamsManager localizationParamsManager;

        [SerializeField]
        private Image
            img_cross,
            img_circle
            ;

        private bool isShow = true;

        public void Set_is_requirement_met(bool is_requirement_met)
        {
            if (is_requirement_met)
            {
                tmp_text.color = Color.green;
            }
            else
            {
                tmp_text.color = Color.red;
            }


            if (isShow)
            {
                img_circle.enabled = is_requirement_met;
                img_cross.enabled = !is_requirement_met;
            }
        }

        public void Set_is_show(bool isShow)
        {
            this.isShow = isShow;

            tmp_text.enabled = isShow;

            if( ! isShow)
            {
                img_circle.enabled = false;
                img_cross.enabled = false;
            }
        }

        public TMP_Text Get_Text()
        {
            return tmp_text;
        }

        public LocalizationParamsManager Get_LocalizationParamsManager()
        {
            return localizationParamsManager;
        }
    }

}
