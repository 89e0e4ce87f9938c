// Stand-in for EasyFeedback's FeedbackForm: a submitted report is written as a file into ./Feedback/ (the form's fields are not stood in, so it is empty).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace AeLa.EasyFeedback
{
    public class FeedbackForm : MonoBehaviour
    {
        public const string FeedbackFolder = "Feedback";

        /// <summary>The form's window, shown by Show and hidden by Hide.</summary>
        public RectTransform Form;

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

        /// <summary>Writes the report to a new file in ./Feedback/, then closes the form.</summary>
        public void Submit()
        {
            try
            {
                Directory.CreateDirectory(FeedbackFolder);
                string stamp = DateTime.UtcNow.ToString("yyyyMMdd_HHmmss_fff");
                string path = Path.Combine(FeedbackFolder, "feedback_" + stamp + ".txt");
                for (int n = 2; File.Exists(path); n++) path = Path.Combine(FeedbackFolder, "feedback_" + stamp + "_" + n + ".txt");
                File.WriteAllText(path, string.Empty);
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
