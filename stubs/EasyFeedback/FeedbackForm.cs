// Stand-in for EasyFeedback's FeedbackForm and Report: a submitted report is written as a text file into ./Feedback/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

namespace AeLa.EasyFeedback
{
    /// <summary>One feedback report: a title and named sections of text.</summary>
    public class Report
    {
        public string Title = "";
        public readonly List<KeyValuePair<string, string>> Sections = new List<KeyValuePair<string, string>>();

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(Title);
            foreach (KeyValuePair<string, string> section in Sections)
            {
                text.AppendLine();
                text.AppendLine("## " + section.Key);
                text.AppendLine(section.Value);
            }
            return text.ToString();
        }
    }

    public class FeedbackForm : MonoBehaviour
    {
        public const string FeedbackFolder = "Feedback";

        /// <summary>The form's window, shown by Show and hidden by Hide.</summary>
        public RectTransform Form;

        public Report CurrentReport = new Report();

        public UnityEvent OnFormOpened = new UnityEvent();
        public UnityEvent OnFormClosed = new UnityEvent();
        public UnityEvent OnFormSubmitted = new UnityEvent();
        public UnityEvent OnSubmissionSucceeded = new UnityEvent();
        public UnityEvent<string> OnSubmissionError = new UnityEvent<string>();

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

        /// <summary>Writes the current report to a new file in ./Feedback/, then starts a fresh report and closes the form.</summary>
        public void Submit()
        {
            OnFormSubmitted.Invoke();
            try
            {
                Directory.CreateDirectory(FeedbackFolder);
                string stamp = DateTime.UtcNow.ToString("yyyyMMdd_HHmmss_fff");
                string path = Path.Combine(FeedbackFolder, "feedback_" + stamp + ".txt");
                for (int n = 2; File.Exists(path); n++) path = Path.Combine(FeedbackFolder, "feedback_" + stamp + "_" + n + ".txt");
                File.WriteAllText(path, CurrentReport.ToString());
                Debug.Log("[FeedbackForm] report written: " + path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogError("[FeedbackForm] report not written: " + e.Message);
                OnSubmissionError.Invoke(e.Message);
                return;
            }
            CurrentReport = new Report();
            OnSubmissionSucceeded.Invoke();
            Hide();
        }
    }
}
