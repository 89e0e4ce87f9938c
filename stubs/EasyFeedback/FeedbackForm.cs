// Stand-in for EasyFeedback's FeedbackForm: a submitted report, the type, title and text a player filled in the form's window, is written as a file into ./Feedback/.
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace AeLa.EasyFeedback
{
    public class FeedbackForm : MonoBehaviour
    {
        public const string FeedbackFolder = "Feedback";

        /// <summary>The form's window, shown by Show and hidden by Hide.</summary>
        public RectTransform Form;

        /// <summary>The fields of the form's window a player fills: the report's type, its title and its text.</summary>
        public TMP_Dropdown TypeField;
        public TMP_InputField TitleField;
        public TMP_InputField TextField;

        public UnityEvent OnFormOpened = new UnityEvent();
        public UnityEvent OnFormClosed = new UnityEvent();
        public UnityEvent OnSubmissionSucceeded = new UnityEvent();

        public bool IsOpen { get; private set; }

        public void Show()
        {
            if (Form != null) Form.gameObject.SetActive(true);
            IsOpen = true;
            OnFormOpened.Invoke();
        }

        public void Hide()
        {
            if (Form != null) Form.gameObject.SetActive(false);
            IsOpen = false;
            OnFormClosed.Invoke();
        }

        /// <summary>Writes the report, as the fields hold it, to a new file in ./Feedback/, then closes the form.</summary>
        public void Submit()
        {
            try
            {
                Directory.CreateDirectory(FeedbackFolder);
                string stamp = DateTime.UtcNow.ToString("yyyyMMdd_HHmmss_fff");
                string path = Path.Combine(FeedbackFolder, "feedback_" + stamp + ".txt");
                for (int n = 2; File.Exists(path); n++) path = Path.Combine(FeedbackFolder, "feedback_" + stamp + "_" + n + ".txt");
                File.WriteAllText(path, "Type: " + TypeField.options[TypeField.value].text + "\nTitle: " + TitleField.text + "\n\n" + TextField.text + "\n");
                Debug.Log("[FeedbackForm] report written: " + path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogError("[FeedbackForm] report not written: " + e.Message);
                return;
            }
            OnSubmissionSucceeded.Invoke();
            Hide();
        }
    }
}
