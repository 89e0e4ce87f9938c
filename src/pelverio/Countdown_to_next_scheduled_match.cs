/*
 * Once per second a coroutine recomputes the seconds until the next daily target instant, adding
 * an hour when that instant falls outside the summer-time window. It stores the count and its
 * display string in static fields and raises a static event. Each enabled instance's handler
 * writes the string into its own text field. OnEnable subscribes before starting the coroutine, so
 * the first tick already updates the text, and OnDisable unsubscribes and stops that same
 * coroutine. The target only moves forward in whole days and stays in the instance between enable
 * cycles.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace pelverio
{
    public class Countdown_to_next_scheduled_match : MonoBehaviour
    {
        public delegate void Countdown_to_next_scheduled_match_changed(); 
        /// <summary>
        /// Static, so a tick from any enabled instance runs the handlers of all enabled instances.
        /// </summary>
        public static event Countdown_to_next_scheduled_match_changed On_Countdown_to_next_scheduled_match_changed;

        public static long STATIC_time_until_next_scheduled_match_in_seconds = 0;
        public static string STATIC_countdown_string_to_display;

        /// <summary>
        /// Kept so OnDisable stops exactly the coroutine OnEnable started.
        /// </summary>
        IEnumerator coroutine_count_down_until_next_scheduled_match;
        long current_unix_time;

        //hardcoded as 9PM Danish time
        long target_time_of_day_unix_time       = 1718046000;
        long number_of_seconds_in_24_hours      = 60 * 60 * 24;
        public static long time_to_display_countdown_as_active_in_seconds = 60 * 30;

        [SerializeField] TMP_Text tmp_MainMenu_countdown;
        

        private void OnEnable()
        {   
            On_Countdown_to_next_scheduled_match_changed += do_On_Countdown_to_next_scheduled_match_changed;

            _update_current_unix_time();

            coroutine_count_down_until_next_scheduled_match = Coroutine_count_down_until_next_scheduled_match();
            StartCoroutine(coroutine_count_down_until_next_scheduled_match);
        }

        private void OnDisable()
        {
            On_Countdown_to_next_scheduled_match_changed -= do_On_Countdown_to_next_scheduled_match_changed;

            StopCoroutine(coroutine_count_down_until_next_scheduled_match);
        }

        IEnumerator Coroutine_count_down_until_next_scheduled_match()
        {
            while (true)
            {  
                _update_current_unix_time();

                // Steps the target forward by whole days until its corrected value is not before
                // now; e.g. a corrected target 100 s in the past moves one day ahead, leaving
                // about 86300 s.
                while (target_time_of_day_unix_time + _danish_winter_time_correction(target_time_of_day_unix_time) < current_unix_time)
                {
                    target_time_of_day_unix_time += number_of_seconds_in_24_hours;
                }

                STATIC_time_until_next_scheduled_match_in_seconds = target_time_of_day_unix_time
                    + _danish_winter_time_correction(target_time_of_day_unix_time) - current_unix_time;
                STATIC_countdown_string_to_display = get_time_until_next_scheduled_match_string();

                if (On_Countdown_to_next_scheduled_match_changed != null)
                {
                    On_Countdown_to_next_scheduled_match_changed();
                }
                
                // The count is recomputed from the clock on every tick, so waiting slightly longer
                // than a second does not build up drift.
                yield return new WaitForSeconds(1);
            }
        }

        string get_time_until_next_scheduled_match_string( )
        {
            // Above 84600 s (one day minus 1800 s), the previous target passed under about 30
            // minutes ago, so "Now!" is shown; e.g. 600 s after the target the count is 85800.
            if(STATIC_time_until_next_scheduled_match_in_seconds
                > number_of_seconds_in_24_hours - time_to_display_countdown_as_active_in_seconds)
            {
                return "Now!";
            }

            System.TimeSpan t = System.TimeSpan.FromSeconds(STATIC_time_until_next_scheduled_match_in_seconds); 
            // Larger counts returned above, so the span is under a day and hh drops no day part.
            string answer = t.ToString(@"hh\:mm\:ss");
            return answer;
        }

        void _update_current_unix_time()
        {
            current_unix_time = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        // The base target is a summer-time instant; in standard time 9 PM local is one hour later in UTC.
        long _danish_winter_time_correction(long unix_time)
        {
            System.DateTime utc = System.DateTimeOffset.FromUnixTimeSeconds(unix_time).UtcDateTime;
            bool is_summer_time = utc >= _last_sunday_at_one_utc(utc.Year, 3) && utc < _last_sunday_at_one_utc(utc.Year, 10);
            return is_summer_time ? 0 : 60 * 60;
        }

        System.DateTime _last_sunday_at_one_utc(int year, int month)
        {
            System.DateTime last_day = new System.DateTime(year, month, System.DateTime.DaysInMonth(year, month), 1, 0, 0, System.DateTimeKind.Utc);
            // DayOfWeek counts Sunday as 0, so stepping back that many days lands on the month's
            // last Sunday, still at 01:00 UTC.
            return last_day.AddDays(-(int)last_day.DayOfWeek);
        }

        void do_On_Countdown_to_next_scheduled_match_changed()
        { 
            tmp_MainMenu_countdown.text = "Next scheduled match: " + STATIC_countdown_string_to_display;
        }
    }
}
