/*
 * Tells which build is running by comparing the app ID from the Heathen Steamworks integration
 * with three fixed IDs. Each Is method queries the ID anew. At most one of them can be true, and
 * an ID matching none of the constants makes all three false.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;
using I2.Loc;
using TMPro;
using HeathenEngineering.SteamworksIntegration;
using HeathenEngineering.SteamworksIntegration.API;

namespace pelverio {
    public class Static_SteamMethods {

        public const uint APP_ID_FULL = 100001u;

        public const uint APP_ID_DEMO = 100002u;

        public const uint APP_ID_PLAYTEST = 100003u;

        public static uint GetRunningAppId() {
            return HeathenEngineering.SteamworksIntegration.API.App.Client.Id.m_AppId;
        }

        public static bool IsDemo() {
            uint currentAppId = GetRunningAppId();
            return currentAppId == APP_ID_DEMO;
        }

        public static bool IsFullGame() {
            uint currentAppId = GetRunningAppId();
            return currentAppId == APP_ID_FULL;
        }

        public static bool IsPlaytest() {
            uint currentAppId = GetRunningAppId();
            return currentAppId == APP_ID_PLAYTEST;
        }

        /// <summary>
        /// Public and not readonly, so any code can change this value at runtime for every reader.
        /// It starts as INSTANTLY_HOST_GAME.
        /// </summary>
        public static ENUM_DEMO_APP_ServerList_Action DEMO_APP_Do_When_Entering_ServerListScene_Action = ENUM_DEMO_APP_ServerList_Action.INSTANTLY_HOST_GAME;
    }

}
