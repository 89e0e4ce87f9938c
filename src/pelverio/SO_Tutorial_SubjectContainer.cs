/*
 * Holds the ordered list of tutorial subjects; TutorialManager uses each subject's position in
 * this list as its selection index, and one subject button is created per entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    [CreateAssetMenu(fileName = "SO_Tutorial_SubjectContainer", menuName = "ScriptableObjects/Tutorial/SO_Tutorial_SubjectContainer")]
    public class SO_Tutorial_SubjectContainer : ScriptableObject
    {
        [SerializeField]
        private List<SO_Tutorial_Subject> list_SO_Tutorial_Subject;

        public List<SO_Tutorial_Subject> Get_list_SO_Tutorial_Subject()
        {
            return list_SO_Tutorial_Subject;
        }
    }
}
