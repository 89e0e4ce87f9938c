using System;
using System.IO;

/// <summary>
/// What the test classes share: each test works in its own temporary working directory (where the game keeps its
/// ships, maps, lists and PlayerPrefs), and at its end the run is stopped and the directory removed.
/// </summary>
public abstract class InOwnDirectory : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory;

    protected InOwnDirectory()
    {
        workDirectory = Directory.CreateTempSubdirectory(GetType().Name + "-").FullName;
        Directory.SetCurrentDirectory(workDirectory);
    }

    public virtual void Dispose()
    {
        Boot.Stop();
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }
}
