using I2.Loc;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// The bot-only part of a lobby player list row: shows the bot's difficulty. Human rows destroy
    /// this child, so it only exists on bot rows.
    /// </summary>
    public class MultiplayerLobby_PlayerList_PlayerObject_BOT : MonoBehaviour
    {
        [SerializeField] private Localize I2_Localize_bot_difficulty;

        /// <summary>
        /// Uses the same difficulty terms as the lobby's bot settings. A difficulty with no term
        /// keeps the label as it was.
        /// </summary>
        public void Set_bot_Difficulty_Setting(ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting)
        {
            string _string = null;
            if (bot_Difficulty_Setting == ENUM_Bot_Difficulty_Setting.Braindead) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_BRAINDEAD;
            else if (bot_Difficulty_Setting == ENUM_Bot_Difficulty_Setting.Easy) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_EASY;
            else if (bot_Difficulty_Setting == ENUM_Bot_Difficulty_Setting.Normal) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_NORMAL;
            else if (bot_Difficulty_Setting == ENUM_Bot_Difficulty_Setting.Hard) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_HARD;
            else if (bot_Difficulty_Setting == ENUM_Bot_Difficulty_Setting.Insane) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_INSANE;

            if (_string != null)
            {
                I2_Localize_bot_difficulty.SetTerm(_string);
            }
        }
    }
}
