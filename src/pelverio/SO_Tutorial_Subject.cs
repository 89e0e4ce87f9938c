/*
 * Groups an ordered list of step assets under one subject, with the subject's enum value and a
 * localization key for its title. The list order is the step order: TutorialManager walks it by
 * index and Tutorial_UI_Manager creates one progress dot per entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    [CreateAssetMenu(fileName = "SO_Tutorial_Subject", menuName = "ScriptableObjects/Tutorial/SO_Tutorial_Subject")]
    public class SO_Tutorial_Subject : ScriptableObject
    {
        [SerializeField]
        private Enum_Tutorial_Subject tutorial_Subject;
        [SerializeField]
        private string text_localization_key;

        [SerializeField]
        private List<SO_Tutorial_Step> list_SO_Tutorial_Step;

        public Enum_Tutorial_Subject Get_Tutorial_Subject()
        {
            return tutorial_Subject;
        }

        public string Get_text_localization_key()
        {
            return text_localization_key;
        }

        public List<SO_Tutorial_Step> Get_list_SO_Tutorial_Steps()
        {
            return list_SO_Tutorial_Step;
        }
    }
}
