/*
 * Acts as one entry in the map selector that stands for a folder. It shows the folder name and a
 * count of the folder's subfolders plus its saved-map files, and forwards clicks and scroll-wheel
 * input to the map storage manager.
 */
using UnityEngine;
using TMPro;
using System.IO;

public class MapSelecter_FolderObject : MonoBehaviour
{
    [SerializeField] private string folderPath;
    [SerializeField] private string folderName;
    private int numberOfFilesInFolder;

    [SerializeField] private TMP_Text tmp_folderName;
    [SerializeField] private TMP_Text tmp_numberOfFilesInFolder;

    public void setFolderPath(string folderPath) {
        this.folderPath = folderPath;
        // The last path segment becomes the displayed name.
        folderName = Path.GetFileName(folderPath);
        tmp_folderName.text = folderName;
        setNumberOfFilesInFolder();
    }

    public void setNumberOfFilesInFolder()
    {
        // The count is reset first, so repeated calls recount instead of adding to the old total.
        numberOfFilesInFolder = 0;
        numberOfFilesInFolder += Directory.GetDirectories(folderPath).Length;

        DirectoryInfo currentDirectoryInfo = new DirectoryInfo(folderPath);
        // The pattern puts wildcards on both sides of the extension, so file names that merely
        // contain it are also counted.
        numberOfFilesInFolder += currentDirectoryInfo.GetFiles("*" + FinalSettings.fileExtension_SavedMap_v4 + "*").Length;

        if (numberOfFilesInFolder > 0) {
            // A zero count shows no text at all instead of "(0)".
            tmp_numberOfFilesInFolder.text = "(" + numberOfFilesInFolder + ")";
        } else {
            tmp_numberOfFilesInFolder.text = "";
        }
    }

    public void OnPointerClick(UnityEngine.EventSystems.BaseEventData baseEventData) {
        GameMaster.GM.GetMapStorageManager().OnClick_FolderObject(folderPath);
    }

    public void OnScroll(UnityEngine.EventSystems.BaseEventData baseEventData) {
        // Only the vertical wheel delta is passed on.
        GameMaster.GM.GetMapStorageManager().OnScroll_when_pointer_is_over_map_or_folder_object(baseEventData.currentInputModule.input.mouseScrollDelta.y);
    }
}
