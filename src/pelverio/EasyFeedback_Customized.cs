/*
 * Wraps a feedback form as one kept-alive instance that opens it, blocks input behind it, enforces
 * a submission limit and raises open and close events. Open_Feedback_Window shows the form and
 * decides from three stored submission times whether the limit is reached. The limit flag then
 * gates OnClick_Submit. OnSubmissionSucceeded writes the current time over the oldest of the three
 * slots. The open and close handlers switch the raycast blocker and the player action maps in step
 * with the window.
 */
using AeLa.EasyFeedback;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace pelverio
{
	public class EasyFeedback_Customized : MonoBehaviour
	{
		[SerializeField] private FeedbackForm feedbackForm;
    	[SerializeField] private Canvas canvas;
    	[SerializeField] private GameObject fullscreen_raycast_blocker;
		[SerializeField] private GameObject textArea_error_occured_please_submit_bug_report;
		[SerializeField] private TMP_Dropdown dropdown_Feedback_Type;
		[SerializeField] private GameObject obj_Disclaimer_Information_Box;
		[SerializeField] private GameObject obj_Submission_limit_reached_warning;
		/// <summary>
		/// Set on each open and read by OnClick_Submit; an error report clears it so that report
		/// can still be sent.
		/// </summary>
		private bool has_feedback_submition_limit_been_reached;
		public static EasyFeedback_Customized easyFeedback_Customized;

		public delegate void EasyFeedback_Window_Opened();
		public static event EasyFeedback_Window_Opened OnEasyFeedback_Window_Opened;

		public delegate void EasyFeedback_Window_Closed();
		public static event EasyFeedback_Window_Closed OnEasyFeedback_Window_Closed;



		void Awake()
		{
			// The first instance becomes the shared one and survives scene loads; any later copy
			// destroys its whole GameObject.
			if (easyFeedback_Customized == null)
			{
				easyFeedback_Customized = this;
				DontDestroyOnLoad(this);
				do_on_awake();
			}
			else
			{
				Destroy(gameObject);
			}
		}



		private void do_on_awake()
		{
			textArea_error_occured_please_submit_bug_report.SetActive(false);
			feedbackForm.Form.gameObject.SetActive(false);

			// The sorting order comes from FinalSettings so this canvas layers consistently with
			// the others.
			canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_FeedbackWindow;
		}



		public void Open_Feedback_Window(bool hasErrorOccured)
		{
			feedbackForm.Show();
			// Recomputed on every open, so slots aging past 24 hours lift the limit without other
			// bookkeeping.
			this.has_feedback_submition_limit_been_reached = this.get_has_feedback_submition_limit_been_reached();
			textArea_error_occured_please_submit_bug_report.SetActive(hasErrorOccured);
			obj_Submission_limit_reached_warning.SetActive(this.has_feedback_submition_limit_been_reached);

			// With an error the warning may still show, but submitting stays allowed; only a plain
			// open with no limit auto-opens the type dropdown.
			if (hasErrorOccured)
			{
				this.has_feedback_submition_limit_been_reached = false;
			}
			else if (this.has_feedback_submition_limit_been_reached == false)
			{
				StartCoroutine(Coroutine_Open_Dropdown_Feedback_Type());
			}
		}



		private System.Collections.IEnumerator Coroutine_Open_Dropdown_Feedback_Type()
		{
			// Waits one frame after the form is shown before opening the dropdown.
			yield return null;
			dropdown_Feedback_Type.Show();
		}



		public void On_Feedback_Window_Open()
		{
			fullscreen_raycast_blocker.SetActive(true);
			// Player input stays disabled until On_Feedback_Window_Closed re-enables it.
			Player_Input_Manager.player_Input_Manager.Set_Disable_Action_Maps();

			if (OnEasyFeedback_Window_Opened != null)
			{
				OnEasyFeedback_Window_Opened();
			}
		}

		public void On_Feedback_Window_Closed()
		{
			fullscreen_raycast_blocker.SetActive(false);
			textArea_error_occured_please_submit_bug_report.SetActive(false);
			Player_Input_Manager.player_Input_Manager.Set_Enable_Action_Maps();

			if (OnEasyFeedback_Window_Closed != null)
			{
				OnEasyFeedback_Window_Closed();
			}
		}



		public void OnClick_Submit()
		{
			if (this.has_feedback_submition_limit_been_reached)
				return;

			feedbackForm.Submit();
		}



		/// <summary>
		/// Limited only when all three slots fall within the past 24 hours, i.e. three submissions
		/// in a day; a missing slot defaults to 0 and never counts.
		/// </summary>
		private bool get_has_feedback_submition_limit_been_reached()
		{
			long currentTimeStamp = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();

			long unix_time_1 = System.Convert.ToInt64(PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_1, "0"));
			long unix_time_2 = System.Convert.ToInt64(PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_2, "0"));
			long unix_time_3 = System.Convert.ToInt64(PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_3, "0"));

			if (IsWithinPast24Hours(unix_time_1, currentTimeStamp) &&
				IsWithinPast24Hours(unix_time_2, currentTimeStamp) &&
				IsWithinPast24Hours(unix_time_3, currentTimeStamp))
			{
				return true;
			} 
			else return false;
		}



    	private static bool IsWithinPast24Hours(long unixTimeVariable, long currentTimeStamp)
    	{
    		const long SECONDS_IN_24_HOURS = 24 * 60 * 60; // 24 hours converted to seconds
        	long timeStampMinus24Hrs = currentTimeStamp - SECONDS_IN_24_HOURS;
        	// Strictly greater, so a stamp exactly 24 hours old no longer counts: with now 100000,
        	// the cutoff is 13600 and a stamp of 13600 is outside.
        	return unixTimeVariable > timeStampMinus24Hrs;
    	}



		public void OnSubmissionSucceeded()
		{
			this.set_feedback_submitted_successfully_save_unix_time();
		}



		private void set_feedback_submitted_successfully_save_unix_time()
		{
			long unix_time_1 = System.Convert.ToInt64(PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_1, "0"));
			long unix_time_2 = System.Convert.ToInt64(PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_2, "0"));
			long unix_time_3 = System.Convert.ToInt64(PlayerPrefs.GetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_3, "0"));

			// save on whichever slot has the lowest time stamp
			if ((unix_time_1 <= unix_time_2) && !(unix_time_1 > unix_time_3))
			{
				PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_1, System.DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
			} 
			else if ((unix_time_2 <= unix_time_1) && !(unix_time_2 > unix_time_3))
			{
				PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_2, System.DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
			}
			else if ((unix_time_3 <= unix_time_1) && !(unix_time_3 > unix_time_2))
			{
				PlayerPrefs.SetString(FinalSettings.PlayerPrefKey_Feedback_submission_unix_time_3, System.DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
			}
		}



		public bool Get_is_FeedbackForm_Open()
		{
			return feedbackForm.IsOpen;
		}

		public void Show_Disclaimer_Information_Box(BaseEventData data)
		{
			obj_Disclaimer_Information_Box.SetActive(true);
		}

		public void Hide_Disclaimer_Information_Box(BaseEventData data)
		{
			obj_Disclaimer_Information_Box.SetActive(false);
		}
	}
}
