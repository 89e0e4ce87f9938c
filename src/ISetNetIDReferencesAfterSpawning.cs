/*
 * Contract for resolving Mirror net ID references after spawning: a coroutine form, a direct
 * attempt, and a check of whether it finished.
 */
using System.Collections;
using Mirror;

public interface ISetNetIDReferencesAfterSpawning
{
    IEnumerator Coroutine_trySettingUp_NetID_references_afterSpawning();
    void trySettingUp_NetID_references_afterSpawning();
    bool getHasSetUp_NetID_references_afterSpawning();
}
