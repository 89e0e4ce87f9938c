/*
 * Server list actions for DEMO_APP: none set, go to the main menu, or host a game instantly.
 */
using UnityEngine;

namespace pelverio
{
    public enum ENUM_DEMO_APP_ServerList_Action
    {
        NOT_SET,
        GO_TO_MAIN_MENU,
        INSTANTLY_HOST_GAME,
    }
}
